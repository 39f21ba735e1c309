/*
 * Hosts the login screen and forwards later replication requests to it. On first creation it
 * places a LoginFragment in the content container under a fixed tag, with the launching intent's
 * extras as its arguments. When a new intent reaches the running activity, OnNewIntent finds that
 * fragment by the same tag and starts the replication named by the intent's boolean extras.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;
using LSRetail.Omni.Infrastructure.Data.Replication.Inventory.Main;
using Presentation.Utils;
using Android.Runtime;

namespace Presentation.Activities.Login
{
    [Activity(MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LoginActivity : InventoryActivity
    {
        /// <summary>
        /// Used both when adding the fragment and when looking it up in OnNewIntent, so the two
        /// must match.
        /// </summary>
        private const string LoginFragmentTag = "LoginFragmentTag";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A non-null bundle means the activity is being recreated and the fragment manager
            // restores the existing fragment, so adding another would stack a duplicate.
            if (bundle == null)
            {
                var fragment = LoginFragment.NewInstance();
                fragment.Arguments = Intent.Extras;

                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment, LoginFragmentTag);
                transaction.Commit();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// As async void, the awaited replication completes after the framework call has returned.
        /// </summary>
        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            var fragment = SupportFragmentManager.FindFragmentByTag(LoginFragmentTag) as LoginFragment;
            if (fragment != null && intent != null && intent.Extras != null)
            {
                // Only the first flag that is present and true runs; extras with both
                // FullReplication and UpdateReplication true start just the full item replication.
                if (intent.Extras.ContainsKey("FullReplication") && intent.Extras.GetBoolean("FullReplication"))
                    await fragment.ReplicateAsync(ReplicationType.Item, fullReplication: true);
                else if (intent.Extras.ContainsKey("UpdateReplication") && intent.Extras.GetBoolean("UpdateReplication"))
                    await fragment.ReplicateAsync(ReplicationType.Item, false);
                else if (intent.Extras.ContainsKey("CustomerVendorFullReplication") && intent.Extras.GetBoolean("CustomerVendorFullReplication"))
                    await fragment.ReplicateAsync(ReplicationType.CustomerVendor, fullReplication: true);
                else if (intent.Extras.ContainsKey("CustomerVendorUpdateReplication") && intent.Extras.GetBoolean("CustomerVendorUpdateReplication"))
                    await fragment.ReplicateAsync(ReplicationType.CustomerVendor, false);
            }
        }
    }
}
