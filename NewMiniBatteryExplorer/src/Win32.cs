namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Windows message numbers the controls filter in their WndProc.
    /// </summary>
    public static class Win32
    {
        public const int WM_ERASEBKGND = 0x14;
    }
}
