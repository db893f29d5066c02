/*
 * Runs MainActivity against the stub Android classes and checks it through the stubs' state and
 * the lines they print, which the constructor captures for each test. Start only creates the
 * activity; Launch first clears the process-wide grants, then starts and answers the storage
 * prompt with a grant.
 */
using System;
using System.IO;
using Android.App;
using Android.Views;
using Android.Webkit;
using AndroidX.SwipeRefreshLayout.Widget;
using WebScanner;
using WebScanner.Utils;
using Xunit;

public class ActivityTests
{
    const string ServiceUrl = "http://warehouse.scanner-host.example//PaperlessScanner";
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes one instance per test, so each test's writer holds only what was printed after
    /// it began.
    /// </summary>
    public ActivityTests() => Console.SetOut(output);

    static MainActivity Start()
    {
        var activity = new MainActivity();
        activity.PerformCreate(null);
        return activity;
    }

    static MainActivity Launch()
    {
        Activity.FreshInstall();
        var activity = Start();
        activity.AnswerPrompt(true);
        return activity;
    }

    static WebView WebViewOf(MainActivity activity) => activity.FindViewById<WebView>(Resource.Id.webView);

    [Fact]
    public void LaunchLaysOutAndLoadsOnlyAfterTheAnswer()
    {
        Activity.FreshInstall();
        var activity = Start();
        // No layout is set before the answer, so FindViewById gives null.
        Assert.Null(WebViewOf(activity));
        Assert.Contains("prompt: android.permission.READ_EXTERNAL_STORAGE", output.ToString());

        activity.AnswerPrompt(false);
        Assert.True(WebViewOf(activity).Settings.JavaScriptEnabled);
        Assert.Equal(ServiceUrl, WebViewOf(activity).Url);
        Assert.Contains("links go to PaperlessScannerClient", output.ToString());
    }

    [Fact]
    public void RelaunchAfterAGrantAsksNothingAndLoadsAtOnce()
    {
        Launch();
        // Leaves only the second start's output to check; the grant from Launch survives in the
        // stub's static set.
        output.GetStringBuilder().Clear();
        var activity = Start();
        Assert.DoesNotContain("prompt", output.ToString());
        Assert.Equal(ServiceUrl, WebViewOf(activity).Url);
    }

    [Fact]
    public void PullClearsTheCacheReloadsAndStopsTheSpinner()
    {
        var refresher = Launch().FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
        refresher.Pull();
        // The expected text fixes the order: the cache with disk files is cleared first and the
        // reload printed right after it.
        Assert.Contains($"clear cache and disk files\nwebView: reload {ServiceUrl}\n", output.ToString());
        Assert.False(refresher.Refreshing);
    }

    [Fact]
    public void BackRunsSimulateEscapeAndOtherKeysGoToTheBase()
    {
        var activity = Launch();
        Assert.True(activity.OnKeyDown(Keycode.Back, null));
        Assert.Contains("run simulateEscape()", output.ToString());
        Assert.False(activity.OnKeyDown(Keycode.Menu, null));
    }

    [Fact]
    public void FocusMakesTheWindowImmersiveFullScreen()
    {
        var activity = Launch();
        activity.OnWindowFocusChanged(true);
        // SystemUiVisibility is typed StatusBarVisibility, hence the cast; the expected mask is
        // 4096+1024+512+256+4+2 = 5894.
        Assert.Equal(SystemUiFlags.ImmersiveSticky | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LayoutHideNavigation
            | SystemUiFlags.LayoutStable | SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation,
            (SystemUiFlags)activity.Window.DecorView.SystemUiVisibility);
    }

    [Fact]
    public void AFollowedLinkLoadsInTheSameWebView()
    {
        var webView = WebViewOf(Launch());
        // FollowLink loads the URL only when the client does not return true, so this also checks
        // that PaperlessScannerClient lets the link through.
        webView.FollowLink("http://warehouse.scanner-host.example/next");
        Assert.Equal("http://warehouse.scanner-host.example/next", webView.Url);
    }

    [Fact]
    public void ClientRejectsAMissingViewRequestOrUrl()
    {
        var client = new PaperlessScannerClient();
        var webView = new WebView();
        Assert.Throws<ArgumentNullException>(() => client.ShouldOverrideUrlLoading(null, new Request()));
        Assert.Throws<ArgumentNullException>(() => client.ShouldOverrideUrlLoading(webView, null));
        // A request whose Url is null, as the Request below gives, must raise
        // InvalidOperationException rather than ArgumentNullException.
        Assert.Throws<InvalidOperationException>(() => client.ShouldOverrideUrlLoading(webView, new Request()));
    }

    class Request : IWebResourceRequest
    {
        public Android.Net.Uri Url => null;
    }
}
