using System;

public class BGenericConfirmOverlay : BBaseOverlay
{
    /// <summary>
    /// Opens a yes/no overlay; either action may be null.
    /// </summary>
    public static void SpawnConfirm(string _title, string _body, string _confirmLabel, Action _onConfirm, Action _onCancel)
    {
    }
}
