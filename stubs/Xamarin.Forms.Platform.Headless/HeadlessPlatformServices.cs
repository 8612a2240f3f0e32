// Stand-in for a Xamarin.Forms platform's services (Device.PlatformServices) on the headless platform:
// main thread and timers on the MainLoop, RuntimePlatform GTK, named sizes of a phone, and native sizes
// estimated from a view's text, as there is no native control to measure.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class HeadlessPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly MainLoop loop;

        public HeadlessPlatformServices(MainLoop loop) => this.loop = loop;

        public bool IsInvokeRequired => !loop.IsLoopThread;

        public string RuntimePlatform => Device.GTK;

        /// <summary>
        /// Always Light, whereas a phone reports its current light or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

        public Ticker CreateTicker() => new HeadlessTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        /// <summary>
        /// Always Color.Default, whereas the phone platforms resolve names to their system colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new HeadlessIsolatedStorage();

        public void OpenUriAction(Uri uri) => HeadlessPlatform.Screen.Print($"[open] would open {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            loop.PostAfter(interval, () =>
            {
                if (callback())
                    StartTimer(interval, callback);
            });
        }

        public void QuitApplication() => HeadlessPlatform.Screen.Quit();

        // Text takes about half its font size in width per character and 1.3 times it in height per line.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var font = view is IFontElement fontElement ? fontElement.FontSize : 14;
            string text;
            double minHeight = 0, padding = 0;
            switch (view)
            {
                case Label label: text = label.FormattedText?.ToString() ?? label.Text; break;
                case Button button: text = button.Text; minHeight = 44; padding = 16; break;
                case Entry entry: text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text; minHeight = 40; padding = 8; break;
                case Editor editor: text = string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text; minHeight = 40; padding = 8; break;
                case Picker picker: text = picker.SelectedItem?.ToString() ?? picker.Title; minHeight = 40; padding = 8; break;
                case Switch _: return new SizeRequest(new Size(51, 31));
                case Slider _: return new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 200 : widthConstraint, 40));
                default: return new SizeRequest(new Size(0, 0));
            }
            // Rather than a native measurement: 40 characters at font 14 in a Label limited to 100
            // wide give lineWidth 280, ceil(2.8) = 3 lines, a size of 100 by 54.6 and a minimum
            // width of 28.
            var lineWidth = (text ?? string.Empty).Length * font * 0.5;
            var maxWidth = double.IsInfinity(widthConstraint) ? lineWidth : Math.Max(0, widthConstraint - padding);
            var lines = maxWidth > 0 && lineWidth > maxWidth ? Math.Ceiling(lineWidth / maxWidth) : 1;
            var size = new Size(Math.Min(lineWidth, maxWidth) + padding, Math.Max(minHeight, lines * font * 1.3));
            return new SizeRequest(size, new Size(Math.Min(size.Width, font * 2), size.Height));
        }
    }
}
