/*
 * Checks that a shown GameForm's WebView2 loads the game page, keeps it when asked for another
 * host, and that the restart button starts exactly one navigation to that page; xUnit builds a new
 * form for each test and disposes it afterwards.
 */
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace TheWay.Tests;

public class GameFormTests : IDisposable
{
    private const string Page = "https://theway.local/player.html";
    private readonly GameForm form = new();

    public void Dispose() => form.Dispose();

    private WebView2 Show()
    {
        form.Show();
        Application.DoEvents();
        return form.Controls.OfType<WebView2>().Single();
    }

    [Fact]
    public void ShownFormLoadsThePageFromTheGameFolderAndNoOtherAddress()
    {
        var view = Show();
        Assert.Equal(Page, view.Text);
        Assert.Equal("The Way v0.8 • Running offline", form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
        // This host only begins with the mapped name, so Text staying at Page means the form
        // cancelled the navigation.
        view.CoreWebView2.Navigate("https://theway.local.example.com/");
        Assert.Equal(Page, view.Text);
    }

    [Fact]
    public void RestartNavigatesToThePageAgain()
    {
        var view = Show();
        var started = new List<string>();
        view.CoreWebView2.NavigationStarting += (_, e) => started.Add(e.Uri);
        form.Controls.OfType<ToolStrip>().Last().Items[0].PerformClick();
        Assert.Equal(new[] { Page }, started);
    }
}
