/*
 * Entry point: configures WinForms, then runs the game window until closed.
 */
namespace TheWay;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        Application.Run(new GameForm());
    }
}
