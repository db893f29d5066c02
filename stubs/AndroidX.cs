// Stand-in for the AndroidX AppCompat and SwipeRefreshLayout bindings: only what the app calls,
// and the user's pull.
using System;
using Android.App;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity { }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : View
    {
        bool refreshing;
        public event EventHandler Refresh;

        public bool Refreshing
        {
            get => refreshing;
            set
            {
                Console.WriteLine("refresher: spinner " + (value ? "on" : "off"));
                refreshing = value;
            }
        }

        // The user's pull: the spinner shows and Refresh is raised.
        public void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
