/*
 * Shows the detail lines of a customer, vendor or item lookup in a list. OnResume reads the
 * arguments once to pick the lookup type, card view and entity, then the matching Load method
 * fetches a result through LookupModel and hands its Lines to the adapter, finishing the activity
 * when nothing comes back. For item lookups it also offers a camera scan, listens for finish
 * broadcasts and feeds the item's id and variant to a host activity that supports context menus.
 * Scanner and observer subscriptions are added in OnResume and removed in OnPause.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Infrastructure.BS;
using LSRetail.Omni.Domain.DataModel.Inventory.Barcode;
using LSRetail.Omni.Domain.DataModel.Inventory.ContextMenu;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using LSRetail.Omni.Domain.DataModel.Inventory.Menus;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using ZXing.Mobile;

namespace Presentation.Activities.LookupDetailScreen
{
    public class LookupDetailFragment : InventoryFragment, IBroadcastObserver
    {
        /// <summary>
        /// None is the field's default, so it also marks that the arguments have not been read yet.
        /// </summary>
        public enum LookupType
        {
            None,
            Item,
            Vendor,
            Customer
        }

        private LookupDetailAdapter adapter;
        private LookupModel lookupModel;
        private ItemModel itemModel;
        private RecyclerView itemLookupRecyclerView;
        private LookupType lookupType;
        /// <summary>
        /// Kept in a field because LoadItem reads it again when a scan reloads the item.
        /// </summary>
        private string cardView;
        /// <summary>
        /// Kept for the same reason as cardView; only item lookups set it.
        /// </summary>
        private string itemLocationCode;


        public static LookupDetailFragment NewInstance()
        {
            return new LookupDetailFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Needed for OnCreateOptionsMenu to be called for this fragment.
            HasOptionsMenu = true;

            lookupModel = new LookupModel(Activity);
            itemModel = new ItemModel(Activity);

            var root = ViewUtils.Inflate(inflater, Resource.Layout.item_lookup_view, null, true);

            itemLookupRecyclerView = root.FindViewById<RecyclerView>(Resource.Id.itemLookupRecyclerView);
            itemLookupRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            itemLookupRecyclerView.HasFixedSize = true;
            itemLookupRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));

            adapter = new LookupDetailAdapter();

            itemLookupRecyclerView.SetAdapter(adapter);

            return root;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Paired with the unsubscribe in OnPause so the handler is never registered twice.
            AppData.SubscribeToScanner(BarcodeScannerOnBarcodeScanned);

            // Because lookupType stays set after the first read, returning to the screen does not
            // reload it; if the LookupType key is missing nothing is loaded.
            if (lookupType == LookupType.None && Arguments.ContainsKey("LookupType"))
            {
                // The stored int follows the enum order: 0 None, 1 Item, 2 Vendor, 3 Customer.
                lookupType = (LookupType)Arguments.GetInt("LookupType");

                // The caption replaces the title only when debug settings are off.
                if (!AppData.UseDebugSettings(Activity))
                    Activity.Title = Arguments.GetString("Caption", string.Empty);

                cardView = Arguments.GetString("CardView");

                if (lookupType == LookupType.Customer)
                {
                    string customerId = Arguments.GetString("EntityId");

                    LoadCustomer(customerId, cardView);
                }
                else if (lookupType == LookupType.Item)
                {
                    // Item arguments default to empty strings, while the customer and vendor ids
                    // may come back null.
                    string itemId = Arguments.GetString("EntityId", string.Empty);
                    string barcode = Arguments.GetString("Barcode", string.Empty);
                    string variantId = Arguments.GetString("VariantId", string.Empty);
                    itemLocationCode = Arguments.GetString("LocationCode", string.Empty);

                    LoadItem(itemId, barcode, variantId);
                }
                else if (lookupType == LookupType.Vendor)
                {
                    string vendorId = Arguments.GetString("EntityId");

                    LoadVendor(vendorId, cardView);
                }
            }

            // Only item lookups listen for broadcasts; OnPause removes the observer under the same
            // condition.
            if (lookupType == LookupType.Item && Activity is InventoryActivity)
                (Activity as InventoryActivity).AddObserver(this);
        }

        public override void OnPause()
        {
            if (lookupType == LookupType.Item && Activity is InventoryActivity)
                (Activity as InventoryActivity).RemoveObserver(this);

            AppData.UnsubscribeToScanner(BarcodeScannerOnBarcodeScanned);

            base.OnPause();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The scan item is shown only for item lookups, so the miScan branch below is
            // reachable only there.
            if (lookupType == LookupType.Item)
            {
                inflater.Inflate(Resource.Menu.barcode_menu, menu);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.miScan)
            {
                ScanBarcode();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// As async void, the list fills after OnResume has returned; a null result closes the
        /// screen.
        /// </summary>
        public async void LoadCustomer(string customerId, string cardView)
        {
            var result = await lookupModel.CustomerLookupGet(customerId, cardView);
            if (result == null)
            {
                Activity?.Finish();
                return;
            }

            adapter.SetItems(result.Lines);
        }

        /// <summary>
        /// changeTitle is true only on the scan paths, so the initial load keeps the caption from
        /// the arguments.
        /// </summary>
        public async void LoadItem(string itemId, string barcode, string variantId, bool changeTitle = false)
        {
            // The parsed barcode is used both for the lookup and as the new title.
            barcode = await itemModel.ParseBarcode(barcode);

            var item = await lookupModel.ItemLookupGet(itemId, barcode, variantId, cardView, itemLocationCode);
            if (item == null)
            {
                Activity?.Finish();
                return;
            }

            adapter.SetItems(item.Lines);

            // Activity can be null here if the fragment was detached during the awaits.
            if (Activity != null && !AppData.UseDebugSettings(Activity) && changeTitle)
                Activity.Title = barcode;

            if (Activity is InventoryContextMenuActivity)
            {
                List<TreeNode> menuOptions = ContextMenu.GetAvailableNodes(ContextMenu.ContextMenuType.Item, AppData.MenuTree);

                if (menuOptions != null && menuOptions.Count > 0)
                {
                    InventoryContextMenuActivity inventoryContextMenuActivity = Activity as InventoryContextMenuActivity;
                    // An empty Id means the lookup did not return the item's id, so a second query
                    // by barcode resolves it; if that finds no item the screen closes.
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        var barcodeLookupResult = await itemModel.ItemGetByBarcode(barcode, false);

                        if (barcodeLookupResult.Item == null)
                        {
                            Activity?.Finish();
                            return;
                        }

                        inventoryContextMenuActivity.SetTypeItem(menuOptions, barcodeLookupResult.Item.Id, item.VariantCode);
                    }
                    else
                    {
                        inventoryContextMenuActivity.SetTypeItem(menuOptions, item.Id, item.VariantCode);
                    }

                }
            }
        }

        public async void LoadVendor(string vendorId, string cardView)
        {
            var result = await lookupModel.VendorLookupGet(vendorId, cardView);
            if (result == null)
            {
                Activity?.Finish();
                return;
            }

            adapter.SetItems(result.Lines);
        }

        /// <summary>
        /// Only the finish action is handled; any other broadcast is ignored.
        /// </summary>
        public void BroadcastReceived(Intent intent)
        {
            if (intent.Action == "Com.Lsretail.Omni.Pos.FinishActivity")
                Activity.Finish();
        }

        private async void ScanBarcode()
        {
            var options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();

            var scanner = new MobileBarcodeScanner();

            // The scanner is initialized with the application before Scan is awaited.
            MobileBarcodeScanner.Initialize(Activity.Application);
            var result = await scanner.Scan(options);

            // A cancelled or empty scan leaves the current lines unchanged.
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                LoadItem(string.Empty, result.Text, string.Empty, true);
            }
        }

        private void BarcodeScannerOnBarcodeScanned(string code, BarcodeType type)
        {
            // Only Barcode1 codes reload the view; other barcode types are ignored.
            if (type == BarcodeType.Barcode1)
            {
                LoadItem(string.Empty, code, string.Empty, true);
            }
        }
    }
}
