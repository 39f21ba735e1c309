/*
 * Hosts one CustomerOrderItemPickingFragment in the base activity's content container and sends
 * the toolbar's up arrow through that fragment before returning to the menu. On first creation the
 * fragment gets the launching intent's extras as its arguments and is registered under a fixed
 * tag. GoBack finds the fragment by that tag and hands it the navigation action, or runs the
 * action directly when no such fragment is found.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using Orientation = Android.Content.Res.Orientation;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;
using System;

namespace Presentation.Activities.CustomerOrderItemPicking
{
    [Activity(Label = "CustomerOrderItemPickingActivity")]
    public class CustomerOrderItemPickingActivity : InventoryActivity
    {
        private const string CustomerOrderItemPickingFragmentTag = "CustomerOrderItemPickingFragmentTag";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_white_left);

            // A non-null bundle means the activity is being recreated and the fragment manager
            // restores the tagged fragment itself; replacing it here would discard that restored
            // fragment.
            if (bundle == null)
            {
                var fragment = new CustomerOrderItemPickingFragment();
                fragment.Arguments = Intent.Extras;
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment, CustomerOrderItemPickingFragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
                    GoBack(() =>
                    {
                        var intent = new Intent();
                        intent.SetClass(this, typeof(MenuActivity));
                        // ClearTop with SingleTop goes back to an existing MenuActivity in the
                        // task and closes the activities above it, instead of starting a second
                        // menu.
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.SingleTop);
                        StartActivity(intent);
                    });
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        private void GoBack(Action goBack)
        {
            // The cast gives null when no fragment has the tag or it is of another type, and both
            // cases fall through to running goBack directly.
            var fragment = this.SupportFragmentManager.FindFragmentByTag(CustomerOrderItemPickingFragmentTag) as CustomerOrderItemPickingFragment;

            if (fragment != null)
            {
                fragment.GoBack(goBack);
                return;
            }

            goBack();
        }
    }
}
