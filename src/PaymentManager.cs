/// <summary>
/// Hands purchases to the store and delivers the products that the store reports paid.
/// </summary>
public static class PaymentManager
{
    static bool initialized;

    public static void init()
    {
        if (initialized) return;
        initialized = true;
        IOSStore.OnPurchaseComplete += OnPurchaseComplete;
    }

    public static void buyItem(string productId)
    {
        IOSStore.Buy(productId);
    }

    public static void restorePurchases()
    {
        IOSStore.Restore();
    }

    static void OnPurchaseComplete(string productId, bool paid)
    {
        if (!paid) return;

        if (productId.EndsWith("unlockcar"))
        {
            GUIController.instance.UnlockAllCars();
            return;
        }
        if (productId.EndsWith("threeprotections"))
        {
            if (GameManager.instance.CrashProtections != -1)
                GameManager.instance.CrashProtections += 3;
        }
        else if (productId.EndsWith("unlimitedprotection"))
            GameManager.instance.CrashProtections = -1;
        else
            return;

        // A protection delivered during the crash offer closes it and is spent on a respawn
        if (GUIController.instance.panelBuyCrashProtections.activeSelf)
        {
            GUIController.instance.HideBuyCrashProtectionsNoGameOver();
            GUIController.instance.GameOver();
        }
    }
}
