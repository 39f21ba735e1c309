/*
 * Lists customer orders for linking. On first creation it loads the store's pick headers into
 * AppData, and only then adds the linking fragment under a fixed tag, with the intent extras as
 * its arguments. The up button asks that fragment to go back to the menu screen, bringing an
 * existing MenuActivity to the top instead of stacking a new one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.CustomerOrderLinkingOrders;

[Activity(Label = "CustomerOrderLinkingOrdersActivity")]
public class CustomerOrderLinkingOrdersActivity : InventoryActivity
{
    private const string CustomerOrderLinkingOrdersFragmentTag = "CustomerOrderLinkingOrdersFragmentTag";

    protected override async void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_white_left);

        // A restored bundle means the fragment manager already holds the fragment, so it is not
        // added twice.
        if (bundle == null)
        {
            // A failed request gives null, which is stored as an empty list.
            AppData.CustomerPickingHeaders = await new CustomerOrderModel(this).CustomerOrderPickHeadersGet(AppData.Terminal.Store.Id) ?? new List<CustomerOrderPickHeader>();

            var fragment = new CustomerOrderLinkingOrdersFragment();
            fragment.Arguments = Intent.Extras;
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(ContentId, fragment, CustomerOrderLinkingOrdersFragmentTag);
            transaction.Commit();
        }
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId != global::Android.Resource.Id.Home)
            return base.OnOptionsItemSelected(item);

        // With no fragment under the tag nothing happens, yet the press still counts as handled.
        var fragment = SupportFragmentManager.FindFragmentByTag(CustomerOrderLinkingOrdersFragmentTag) as CustomerOrderLinkingOrdersFragment;
        fragment?.GoBack(() => StartActivity(new Intent().SetClass(this, typeof(MenuActivity)).AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop)));
        return true;
    }
}
