// A plain stand-in for the WebView2 runtime, which runs only on Windows: it renders no HTML and
// never reaches the network, but loads an address from a mapped folder and shows that address.
using System.IO;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2HostResourceAccessKind { DenyCors }

    public class CoreWebView2Environment
    {
        public static Task<CoreWebView2Environment> CreateAsync(string userDataFolder) => Task.FromResult(new CoreWebView2Environment());
    }

    public class CoreWebView2Settings
    {
        public bool AreDevToolsEnabled { get; set; }
        public bool IsStatusBarEnabled { get; set; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2
    {
        private readonly Control view;
        private readonly Dictionary<string, string> folders = new();
        private string source;

        internal CoreWebView2(Control view) => this.view = view;

        public CoreWebView2Settings Settings { get; } = new();
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind kind) =>
            folders[hostName] = folderPath;

        /// <summary>
        /// The stub raises NavigationStarting and loads synchronously inside Navigate, while
        /// WebView2 starts navigation asynchronously; an unmapped host throws KeyNotFoundException
        /// here rather than reaching the network.
        /// </summary>
        public void Navigate(string uri)
        {
            var args = new CoreWebView2NavigationStartingEventArgs { Uri = uri };
            NavigationStarting?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }
            source = uri;
            var address = new Uri(uri);
            string file = Path.Combine(folders[address.Host], address.AbsolutePath.TrimStart('/'));
            view.Text = File.Exists(file) ? uri : "Cannot load " + uri;
            view.Invalidate();
        }

        public void Reload() => Navigate(source);
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public Core.CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async(Core.CoreWebView2Environment environment)
        {
            CoreWebView2 ??= new(this);
            return Task.CompletedTask;
        }

        protected override void OnPaint(PaintEventArgs e) => e.Graphics.DrawString(Text, Font, Brushes.Black, 8, 8);
    }
}
