/*
 * Base activity and fragment types for the inventory screens. Each InventoryActivity builds one
 * barcode receiver over its own observer list, so observers added or removed later are seen by
 * that receiver. The receiver is registered for the finish and scan actions only between OnResume
 * and OnPause, so observers hear broadcasts only while the activity is in front.
 * InventoryContextMenuActivity turns the menu tree nodes given to SetTypeItem into options-menu
 * entries and opens the item lookup detail screen for the chosen one.
 */
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Infrastructure.BS;
using LSRetail.Omni.Domain.DataModel.Inventory.Menus;
using Presentation.Activities.LookupDetailScreen;
using Presentation.Utils;

namespace Presentation.Activities.Base;

public class InventoryActivity : AppCompatActivity
{
    private readonly List<IBroadcastObserver> observers = [];
    private readonly BarcodeScannerReceiver receiver;

    public InventoryActivity()
    {
        receiver = new BarcodeScannerReceiver(observers);
    }

    public int ContentId => global::Android.Resource.Id.Content;

    public void AddObserver(IBroadcastObserver observer) => observers.Add(observer);

    public void RemoveObserver(IBroadcastObserver observer) => observers.Remove(observer);

    protected override void OnResume()
    {
        base.OnResume();
        var filter = new IntentFilter("Com.Lsretail.Omni.Pos.FinishActivity");
        filter.AddAction(BarcodeScannerReceiver.ScanAction);
        RegisterReceiver(receiver, filter);
    }

    protected override void OnPause()
    {
        UnregisterReceiver(receiver);
        base.OnPause();
    }
}

public class InventoryContextMenuActivity : InventoryActivity
{
    private List<TreeNode> typeNodes = [];
    private string itemId;
    private string variantCode;

    public void SetTypeItem(List<TreeNode> nodes, string itemId, string variantCode)
    {
        (typeNodes, this.itemId, this.variantCode) = (nodes, itemId, variantCode);
        // Makes Android call OnCreateOptionsMenu again, so the menu shows the new nodes.
        InvalidateOptionsMenu();
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        // Ids are index plus one, so the third node gets id 3; OnOptionsItemSelected subtracts one
        // to find the node again.
        for (int i = 0; i < typeNodes.Count; i++)
            menu.Add(0, i + 1, i, typeNodes[i].Caption);

        return base.OnCreateOptionsMenu(menu);
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        // Ids outside 1 to Count belong to other items, such as home, and go to the base class.
        if (item.ItemId < 1 || item.ItemId > typeNodes.Count)
            return base.OnOptionsItemSelected(item);

        var node = typeNodes[item.ItemId - 1];
        StartActivity(new Intent().SetClass(this, typeof(LookupDetailActivity)).PutExtra("LookupType", (int)LookupDetailFragment.LookupType.Item)
            .PutExtra("EntityId", itemId).PutExtra("VariantId", variantCode).PutExtra("CardView", node.CardView).PutExtra("Caption", node.Caption));
        return true;
    }
}

public class InventoryFragment : Fragment;
