// Stand-in for the mobile native-dialog plugin (MobileNativeDialog, MNDialogResult, MNAndroidNative): the yes/no dialog is printed and answered by the host.
using System;

public enum MNDialogResult
{
    YES,
    NO
}

/// <summary>A native yes/no dialog: prints its title and message and waits for Answer.</summary>
public class MobileNativeDialog
{
    static MobileNativeDialog open;

    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message)
    {
        open = this;
        Console.WriteLine("Dialog: " + title + " - " + message + " [yes/no]");
    }

    /// <summary>Host hook (the start's `dialog yes|no`): answers the open dialog; false if none is open.</summary>
    public static bool Answer(bool yes)
    {
        MobileNativeDialog dialog = open;
        if (dialog == null) return false;
        open = null;
        Console.WriteLine("Dialog: answered " + (yes ? "yes" : "no"));
        if (dialog.OnComplete != null) dialog.OnComplete(yes ? MNDialogResult.YES : MNDialogResult.NO);
        return true;
    }

    internal static void Close()
    {
        open = null;
    }
}

public static class MNAndroidNative
{
    /// <summary>Closes the open native dialog, if any.</summary>
    public static void dismissDialog()
    {
        MobileNativeDialog.Close();
    }
}
