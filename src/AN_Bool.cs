/// <summary>
/// Two-valued yes/no choice, declared as an enum instead of a bool.
/// </summary>
public enum AN_Bool {
	Yes,
	No
}
