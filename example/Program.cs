// Plays the host's part: launches the activity marked MainLauncher and hands it the user's actions
// named on the command line, in order.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Webkit;
using AndroidX.SwipeRefreshLayout.Widget;
using WebScanner;

// Picks the first type in the app's assembly marked MainLauncher; Launch creates it and runs
// OnCreate, and each argument becomes one call on the current activity.
var launcher = typeof(Resource).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Activity Launch()
{
    Console.WriteLine("launch " + launcher.Name);
    var started = (Activity)Activator.CreateInstance(launcher);
    started.PerformCreate(null);
    return started;
}

// Replaced on relaunch; grants given earlier carry over, as the stub keeps them for the process.
var activity = Launch();
// A word matching no case is parsed as a Keycode ignoring case: back presses Back, an unknown word
// throws and ends the run.
foreach (var action in args)
{
    Console.WriteLine("> " + action);
    if (action == "grant" || action == "deny")
        activity.AnswerPrompt(action == "grant");
    else if (action == "pull")
        activity.FindViewById<SwipeRefreshLayout>(Resource.Id.refresher).Pull();
    else if (action == "focus")
    {
        activity.OnWindowFocusChanged(true);
        Console.WriteLine("window: " + (SystemUiFlags)activity.Window.DecorView.SystemUiVisibility);
    }
    else if (action.StartsWith("click="))
        activity.FindViewById<WebView>(Resource.Id.webView).FollowLink(action[6..]);
    else if (action == "relaunch")
        activity = Launch();
    else
        Console.WriteLine("consumed: " + activity.OnKeyDown(Enum.Parse<Keycode>(action, true), null));
}
