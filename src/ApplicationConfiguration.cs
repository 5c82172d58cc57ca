internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        // Visual styles and text rendering must be set before any form or control is created, so
        // this runs first in Main.
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
#if NET
        System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
#endif
    }
}
