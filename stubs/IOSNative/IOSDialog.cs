// Stand-in for the iOS-native plug-in's confirm popup (a device dialog, not to be had here): it
// prints the question, and the host answers the popup on screen.
using System;
using UnityEngine;

public enum IOSDialogResult
{
    YES,
    NO
}

public class IOSDialog
{
    public static IOSDialog current;    // The popup on screen, null when none
    public event Action<IOSDialogResult> OnComplete;

    public static IOSDialog Create(string title, string message)
    {
        Debug.Log("Popup: " + title + " - " + message + " (yes/no)");
        current = new IOSDialog();
        return current;
    }

    public void Answer(IOSDialogResult result)
    {
        current = null;
        if (OnComplete != null) OnComplete(result);
    }
}
