/*
 * Hosts a full-screen WebView that loads the service URL from settings, after first asking for
 * storage read permission. OnCreate waits for the permission check before it inflates the layout,
 * then wires the pull-to-refresh gesture to a cache-clearing reload and configures the WebView.
 * The back key is redirected to a script call in the page, and the immersive window flags are
 * reapplied each time the window gains focus. Permission results are forwarded to
 * Xamarin.Essentials so that its pending requests complete.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.SwipeRefreshLayout.Widget;
using System;
using System.Threading.Tasks;
using WebScanner.Utils;
using Android.Webkit;
using Android.Views;
using Xamarin.Essentials;

namespace WebScanner
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", MainLauncher = true)]
    public class MainActivity : AppCompatActivity
    {
        private WebView _webView;
        private SwipeRefreshLayout _refresher;
        private AppSettings _settings;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Platform.Init has to run before the Essentials permission and main-thread calls
                // below.
                Platform.Init(this, savedInstanceState);

                // The returned status is not inspected, so the page loads whether permission is
                // granted or denied.
                await CheckAndRequestPermissionStorageRead();

                SetContentView(Resource.Layout.activity_main);

                _settings = SettingsReader.GetSettings();

                _refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
                if (_refresher != null)
                {
                    // The Refresh handler marshals the reload onto the main thread so that the
                    // WebView calls run on the UI thread.
                    _refresher.Refresh += async (sender, args) => await MainThread.InvokeOnMainThreadAsync(ReloadWebViewContent);
                }

                _webView = FindViewById<WebView>(Resource.Id.webView);
                if (_webView != null)
                {
                    _webView.Settings.EnableSmoothTransition();
                    _webView.Settings.JavaScriptEnabled = true;
                    _webView.SetWebViewClient(new PaperlessScannerClient());
                    // When no URL is configured, the WebView stays blank.
                    if (_settings.UrlExists)
                    {
                        _webView.LoadUrl(_settings.ServiceUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: " + ex.Message);
                Console.WriteLine($"{ex}");
                throw;
            }
        }

        
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwarding the result lets Xamarin.Essentials complete the task awaited in
            // RequestAsync.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                // The back key is always consumed here, so it never closes the activity; the
                // page's own simulateEscape function decides what it does.
                _webView.EvaluateJavascript("simulateEscape()", null);
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            // The system bars can reappear while focus is away, so the flags are set again on
            // every focus change.
            ChangeWindowVisibility();
        }


        async Task<PermissionStatus> CheckAndRequestPermissionStorageRead()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            // Returning early when permission is already granted means the system prompt appears
            // only when it is needed.
            if (status == PermissionStatus.Granted)
                return status;

            Permissions.ShouldShowRationale<Permissions.StorageRead>();

            status = await Permissions.RequestAsync<Permissions.StorageRead>();
            return status;
        }
 

        private void ChangeWindowVisibility()
        {
            if (Window != null)
            {
                // ImmersiveSticky combined with Fullscreen and HideNavigation hides both system
                // bars, and a swipe shows them only for a moment.
                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(
                    SystemUiFlags.ImmersiveSticky |
                    SystemUiFlags.LayoutFullscreen |
                    SystemUiFlags.LayoutHideNavigation |
                    SystemUiFlags.LayoutStable |
                    SystemUiFlags.Fullscreen |
                    SystemUiFlags.HideNavigation
                    );
            }
        }

        private void ReloadWebViewContent()
        {
            // ClearCache(true) also drops disk-cached files, so the reload fetches fresh content.
            _webView?.ClearCache(true);
            _webView?.Reload();
            // The spinner is stopped as soon as Reload is requested, not when the page finishes
            // loading.
            if (_refresher != null)
                _refresher.Refreshing = false;
        }

        private void ShowMessageDialog(string title, string message)
        {
            var alertDialog = new Android.App.AlertDialog.Builder(this);
            alertDialog.SetTitle(title);
            alertDialog.SetMessage(message);
            alertDialog.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                // The builder is disposed once the user taps Ok.
                alertDialog.Dispose();
            });
            Dialog dialog = alertDialog.Create();
            if (dialog != null)
            {
                dialog.Show();
            }

        }
    }
}
