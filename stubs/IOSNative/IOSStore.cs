// Stand-in for the iOS-native plug-in's store (a billing service, not to be had here): a purchase
// is printed and answered unpaid; only a test's own call may make it pay. Restoring gives back
// only the products it has been paid for.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IOSStore
{
    public static event Action<string, bool> OnPurchaseComplete;   // product id, paid
    public static bool paying;                                      // Set by tests only
    static List<string> paid = new List<string>();

    public static void Buy(string productId)
    {
        Debug.Log("Store: " + productId + (paying ? " paid" : " not paid"));
        if (paying) paid.Add(productId);
        if (OnPurchaseComplete != null) OnPurchaseComplete(productId, paying);
    }

    public static void Restore()
    {
        Debug.Log("Store: restoring " + paid.Count + " purchases");
        foreach (string productId in paid.ToArray())
        {
            if (OnPurchaseComplete != null) OnPurchaseComplete(productId, true);
        }
    }

    // Forgets every payment, for a test that begins anew.
    public static void Clear()
    {
        paying = false;
        paid.Clear();
    }
}
