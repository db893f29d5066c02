// Stand-in for Android (Mono.Android): only the members that the app, the example and the tests
// call. It lays out the app's layout files and prints what the web view is asked; no page is
// fetched or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        // Kept for the process, as the system keeps an app's grants.
        static readonly HashSet<string> granted = new HashSet<string>();
        Dictionary<int, View> views;
        string[] prompt;
        int promptCode;

        public Window Window { get; } = new Window();

        // The host's launch.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public static void FreshInstall() => granted.Clear();

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>
        /// Every key gives false here, whereas Android's Activity returns true for the back key.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        public Permission CheckSelfPermission(string permission) => granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Console.WriteLine("prompt: " + string.Join(", ", permissions));
            prompt = permissions;
            promptCode = requestCode;
        }

        // The user's answer to the open prompt.
        public void AnswerPrompt(bool grant)
        {
            if (grant)
                granted.UnionWith(prompt);
            OnRequestPermissionsResult(promptCode, prompt, prompt.Select(p => grant ? Permission.Granted : Permission.Denied).ToArray());
        }

        // Lays out Resources/layout/NAME.xml, NAME being the Resource.Layout field with that value.
        public void SetContentView(int layoutResID)
        {
            var resource = GetType().Assembly.GetType(GetType().Namespace + ".Resource");
            var name = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            views = new Dictionary<int, View>();
            foreach (var element in XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources/layout", name + ".xml")).Descendants())
            {
                // Each element becomes an empty view of the stub type with its class name, and
                // only its id is read, unlike Android, which inflates compiled layouts with all
                // their attributes.
                var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName.Split('.').Last()));
                var id = (string)element.Attribute(XName.Get("id", "http://schemas.android.com/apk/res/android"));
                if (id != null)
                    views[(int)resource.GetNestedType("Id").GetField(id.Replace("@+id/", "")).GetValue(null)] = view;
            }
        }

        public T FindViewById<T>(int id) where T : View => views?.GetValueOrDefault(id) as T;
    }

    /// <summary>
    /// Show does nothing here, where on Android it puts the dialog on screen.
    /// </summary>
    public class Dialog { public void Show() { } }

    public class AlertDialog : Dialog
    {
        public class Builder
        {
            public Builder(Context context) { }
            /// <summary>
            /// Here the builder's setters ignore their arguments and return nothing; on Android
            /// each stores its value and returns the builder.
            /// </summary>
            public void SetTitle(string title) { }
            public void SetMessage(string message) { }
            public void SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { }
            public AlertDialog Create() => new AlertDialog();
            public void Dispose() { }
        }
    }
}

namespace Android.Content
{
    public class Context { }
    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Net
{
    public class Uri
    {
        string text;
        public static Uri Parse(string uriString) => new Uri { text = uriString };
        public override string ToString() => text;
    }
}

namespace Android.Views
{
    public enum Keycode { Back = 4, Menu = 82 }

    public class KeyEvent { }

    [Flags]
    public enum SystemUiFlags { HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, ImmersiveSticky = 4096 }

    public enum StatusBarVisibility { Visible = 0 }

    public class View
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class Window
    {
        public View DecorView { get; } = new View();
    }
}

namespace Android.Webkit
{
    public interface IValueCallback { }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool EnableSmoothTransition() => false;  // a no-op on Android since API 17
    }

    public class WebView : View
    {
        WebViewClient client;
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        static void Print(string line) => Console.WriteLine("webView: " + line);

        public void SetWebViewClient(WebViewClient client) => Print("links go to " + (this.client = client).GetType().Name);

        public void LoadUrl(string url) => Print($"load {Url = url} (JavaScript {(Settings.JavaScriptEnabled ? "on" : "off")})");

        public void Reload() => Print("reload " + Url);

        public void ClearCache(bool includeDiskFiles) => Print("clear cache" + (includeDiskFiles ? " and disk files" : ""));

        /// <summary>
        /// Here the script is only printed and the callback never called; Android runs it in the
        /// page and passes its result to the callback.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback) => Print("run " + script);

        // The user follows a link; unless the client takes it, the view goes on to it.
        public void FollowLink(string url)
        {
            if (client?.ShouldOverrideUrlLoading(this, new Request { Url = Android.Net.Uri.Parse(url) }) != true)
                LoadUrl(url);
        }

        class Request : IWebResourceRequest
        {
            public Android.Net.Uri Url { get; set; }
        }
    }
}
