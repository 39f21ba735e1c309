/*
 * Hosts LookupDetailFragment, passing the launching intent's extras as its arguments, and turns
 * the action bar's up arrow into a return to MenuActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using System;
using Infrastructure.BS;
using LSRetail.Omni.Domain.DataModel.Inventory.Barcode;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using LSRetail.Omni.Domain.DataModel.Inventory.Setup;
using Presentation.Adapters;
using Presentation.Helpers.Ui;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using ZXing.Mobile;

namespace Presentation.Activities.LookupDetailScreen
{
    [Activity(Label = "LookupDetail", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class LookupDetailActivity : InventoryContextMenuActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);

            // Only on first creation; after recreation the fragment manager restores the fragment
            // already added.
            if (bundle == null)
            {
                var fragment = LookupDetailFragment.NewInstance();
                fragment.Arguments = Intent.Extras;

                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // ClearTop with SingleTop brings an existing MenuActivity in the task forward and
                // finishes the activities above it, this one included, instead of creating a new
                // menu.
                Intent intent = new Intent();
                intent.SetClass(this, typeof(MenuActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
                return true;
            }

            // Other items, including the fragment's scan item, go to the base implementation.
            return base.OnOptionsItemSelected(item);
        }
    }
}
