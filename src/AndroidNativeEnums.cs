/// <summary>
/// Enumerations for in-app product kinds, license check results, plus-button options, camera
/// capture type and permission state.
/// </summary>
public enum AN_InAppType
{
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

public enum AN_LicenseRequestResult
{
	RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN
}

public enum AN_PlusBtnAnnotation
{ 
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}

public enum AN_PlusBtnSize
{
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}

public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}

public enum AN_PermissionState {
	/// <summary>
	/// Granted is zero and denied is minus one, both set explicitly.
	/// </summary>
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
