/*
 * Hosts a bundled HTML game in a WebView2 control, inside a window with a toolbar and a status
 * bar. The constructor only builds the layout and leaves startup to the Shown event.
 * StartGameAsync then checks that the game's entry page exists, creates a WebView2 environment
 * with a per-user data folder, serves the local Game folder under a virtual host name and opens
 * the player page. Navigations outside that host are cancelled, and any startup failure is shown
 * in a message box.
 */
using System.IO;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace TheWay;

public sealed class GameForm : Form
{
    private readonly WebView2 view = new() { Dock = DockStyle.Fill };
    private readonly ToolStripStatusLabel status = new("Offline edition • Veltarel.com");

    public GameForm()
    {
        Text = "The Way: A Journey of Faith — Veltarel";
        MinimumSize = new(760, 540);
        Size = new(1120, 850);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(245, 236, 213);

        var tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        var restart = new ToolStripButton("Restart adventure");
        // CoreWebView2 stays null until startup succeeds, so before that the click does nothing;
        // afterwards a reload restarts the game page.
        restart.Click += (_, _) => view.CoreWebView2?.Reload();
        var help = new ToolStripButton("How to play");
        help.Click += (_, _) => MessageBox.Show(this,
            "Enter your character's name at the > prompt, then select an occupation from 1 to 6.\n\nUse commands such as LOOK, NORTH, EAST, TALK TO [PERSON], INVENTORY and HELP.\n\nYour story runs entirely on this computer; an internet connection is not needed.",
            "How to play The Way", MessageBoxButtons.OK, MessageBoxIcon.Information);
        tools.Items.Add(restart);
        tools.Items.Add(help);

        var statusBar = new StatusStrip();
        statusBar.Items.Add(status);
        // WinForms docks the last-added control first, so the fill view is added first and then
        // takes only the space the two strips leave.
        Controls.Add(view);
        Controls.Add(statusBar);
        Controls.Add(tools);
        // Starting in Shown means the form is already visible. The async lambda gives callers
        // nothing to catch, so StartGameAsync catches every failure itself.
        Shown += async (_, _) => await StartGameAsync();
    }

    private async Task StartGameAsync()
    {
        try
        {
            string gameFolder = Path.Combine(AppContext.BaseDirectory, "Game");
            // Checking the entry page first turns a missing Game folder into a readable message
            // through the catch below.
            if (!File.Exists(Path.Combine(gameFolder, "player.html")))
            {
                throw new FileNotFoundException("Game files are missing. Keep the Game folder next to TheWay.exe.");
            }
            string userData = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Veltarel", "TheWay", "WebView2");
            // WebView2 keeps its profile and cache in this per-user folder, which is created
            // before the environment is built.
            Directory.CreateDirectory(userData);
            var environment = await CoreWebView2Environment.CreateAsync(userDataFolder: userData);
            await view.EnsureCoreWebView2Async(environment);
            view.CoreWebView2.Settings.AreDevToolsEnabled = false;
            view.CoreWebView2.Settings.IsStatusBarEnabled = false;
            // Files in the Game folder are served as https pages under this host name; DenyCors
            // stops other origins from reading them.
            view.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "theway.local", gameFolder, CoreWebView2HostResourceAccessKind.DenyCors);
            view.CoreWebView2.NavigationStarting += (_, e) =>
            {
                // Any navigation, including in-game links, whose address does not begin with the
                // virtual host prefix is cancelled.
                if (!e.Uri.StartsWith("https://theway.local/", StringComparison.OrdinalIgnoreCase))
                {
                    e.Cancel = true;
                }
            };
            view.CoreWebView2.Navigate("https://theway.local/player.html");
            status.Text = "The Way v0.8 • Running offline";
        }
        catch (Exception exception)
        {
            // The runtime hint is added whatever the cause, including missing game files.
            MessageBox.Show(
                this,
                exception.Message + "\n\nThe Microsoft Edge WebView2 Runtime must be installed.",
                "Unable to start The Way",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
