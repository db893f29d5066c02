// Stand-in for Xamarin.Essentials: the served package has no Platform class off-device and throws
// for MainThread. Permissions ask the activity given to Platform.Init, as on a device.
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Denied = 1, Granted = 3 }

    public static class Platform
    {
        internal static Activity activity;
        internal static TaskCompletionSource<PermissionStatus> request;

        public static void Init(Activity activity, Bundle bundle) => Platform.activity = activity;

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
            request?.TrySetResult(grantResults.All(r => r == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied);
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            internal abstract string Name { get; }
        }

        public class StorageRead : BasePermission
        {
            internal override string Name => "android.permission.READ_EXTERNAL_STORAGE";
        }

        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission, new() =>
            Task.FromResult(Platform.activity.CheckSelfPermission(new T().Name) == Permission.Granted ? PermissionStatus.Granted : PermissionStatus.Denied);

        /// <summary>
        /// Always false here; Xamarin.Essentials asks Android whether to show a rationale.
        /// </summary>
        public static bool ShouldShowRationale<T>() where T : BasePermission, new() => false;

        // Completes when Platform.OnRequestPermissionsResult brings the answer.
        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePermission, new()
        {
            Platform.request = new TaskCompletionSource<PermissionStatus>();
            Platform.activity.RequestPermissions(new[] { new T().Name }, 0);
            return Platform.request.Task;
        }
    }

    public static class MainThread
    {
        public static Task InvokeOnMainThreadAsync(Action action)
        {
            // Runs the action at once on the caller's thread; Xamarin.Essentials posts it to the
            // main thread when called elsewhere.
            action();
            return Task.CompletedTask;
        }
    }
}
