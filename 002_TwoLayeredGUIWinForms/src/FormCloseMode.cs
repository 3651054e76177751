namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// What is done to a form when it is to close: close it, only hide it, or nothing.
    /// </summary>
    public enum FormCloseMode
    {
        None,

        Close,

        Hide,
    }
}
