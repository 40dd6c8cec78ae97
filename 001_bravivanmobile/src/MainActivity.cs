/*
 * Entry activity that hosts the MAUI app on Android. It also registers the app to open https links
 * on two hosts under two path prefixes. When created, it asks at runtime for the camera and
 * vibrate permissions if they are not yet granted. Pressing back is swallowed.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace bravivan.mobile;


/// <summary>
/// SingleTop hands a link to the instance already on top instead of stacking a new one. The listed
/// configuration changes are handled in place, so rotating or resizing does not recreate the
/// activity.
/// </summary>
[Activity(LaunchMode =LaunchMode.SingleTop, Theme = "@style/Maui.MainTheme.NoActionBar", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
[IntentFilter(new[] { Android.Content.Intent.ActionView },
               AutoVerify = true,
               DataScheme = "https",
               DataHost = "portal.example",
               DataPathPrefixes = new[] { "/bravivan-mobile-app", "/mobile/link" },
               Categories = new[] { Android.Content.Intent.ActionView, Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
[IntentFilter(new[] { Android.Content.Intent.ActionView },
							AutoVerify = true,
							DataScheme = "https",
							DataHost = "cloud.example",
							DataPathPrefixes = new[] { "/bravivan-mobile-app", "/mobile/link" },
							Categories = new[] { Android.Content.Intent.ActionView, Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
public class MainActivity : MauiAppCompatActivity
{
    const int RequestPermissionsId = 0;
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        // The base call sets up the MAUI app and its window before the permission checks run.
        base.OnCreate(savedInstanceState);

        var permission = Android.Manifest.Permission.Camera;
        if (ContextCompat.CheckSelfPermission(this, permission) != Android.Content.PM.Permission.Granted)
        {
            // The request is asynchronous and the activity does not wait for the answer, so the UI
            // starts while the system dialog is shown; both requests share request code 0.
            ActivityCompat.RequestPermissions(this, new[] { permission }, RequestPermissionsId);
        }
        permission = Android.Manifest.Permission.Vibrate;
        if (ContextCompat.CheckSelfPermission(this, permission) != Android.Content.PM.Permission.Granted)
        {
            ActivityCompat.RequestPermissions(this, new[] { permission }, RequestPermissionsId);
        }
    }
    // The empty body does not call the base method, so the system back button neither closes the
    // activity nor goes back.
    public override void OnBackPressed()
    {
    }
}
