/*
 * Shows the customer orders chosen for a picking run with the boxes assigned to them, and lets the
 * user add boxes by scanning or by printing labels, remove boxes, adjust label counts and move on
 * to item picking. The shared picking order lives in AppData.CustomerPickingOrder.
 * LoadCustomerOrders fills it from the service, and each click handler edits it and then passes
 * the whole object back to the adapter with SetItems, so the list follows that shared state.
 * OnResume reloads the adapter from the same object. GoBack unlocks the terminal's order lines and
 * navigates away only when the unlock succeeds.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Domain.Services.Inventory.CustomerOrders;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using Presentation.Activities.Base;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Presentation.Utils.Utils;
using ZXing.Mobile;
using LS_GUIExtensions = MelriVik.Omni.GUIExtensions.Android;
using MelriVik.Omni.GUIExtensions.Android.Dialog;
using Presentation.Adapters;
using ZXing;

namespace Presentation.Activities.CustomerOrderLinkingOrders
{
    public class CustomerOrderLinkingOrdersFragment : InventoryFragment, View.IOnClickListener
    {
        private CustomerOrderService customerOrderService;
        private CustomerOrderModel customerOrderModel;
        private CustomerOrderLinkingOrdersAdapter adapter;
        /// <summary>
        /// Holds the last scanned box id between the scan and the order-selection dialog, whose
        /// callback OrderSelected reads it; reset to empty on each view creation.
        /// </summary>
        private string boxId;
        private List<string> customerOrderIds;
        private string pickingArea;

        private IMenuItem itemBarcode;
        private IMenuItem itemPrintLabels;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            customerOrderService = new CustomerOrderService(new CustomerOrderRepository());
            customerOrderModel = new CustomerOrderModel(Activity);

            if (!AppData.UseDebugSettings(Activity))
            {
                Activity.Title = GetString(Resource.String.Title_CustomerOrderCreatePicking);
            }

            HasOptionsMenu = true;
            boxId = string.Empty;

            View view = ViewUtils.Inflate(inflater, Resource.Layout.CustomerOrderLinkingOrders, null);

            // The "Ids" and "PickingArea" arguments are read on every view creation. Only a
            // non-empty id list on the first creation triggers a load; else the list shows
            // whatever AppData already holds.
            customerOrderIds = Arguments.GetStringArray("Ids").ToList();
            pickingArea = Arguments.GetString("PickingArea");

            view.FindViewById<LS_GUIExtensions.Widget.Button.ColoredButton>(Resource.Id.buttonCheckProducts).SetOnClickListener(this);

            var orders = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewCustomerOrders);
            orders.SetLayoutManager(new LinearLayoutManager(Activity));
            orders.HasFixedSize = true;
            orders.AddItemDecoration(new DefaultItemDecoration(Activity));
            // Box taps go to ItemBoxClicked and label-count taps go to ItemCustomerOrderClicked.
            adapter = new CustomerOrderLinkingOrdersAdapter(ItemBoxClicked, ItemCustomerOrderClicked);

            orders.SetAdapter(adapter);

            if (customerOrderIds.Any() && savedInstanceState == null)
            {
                LoadCustomerOrders();
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Refreshing from AppData each time the fragment becomes visible keeps the list in
            // line with the shared order after another screen has been on top.
            adapter.SetItems(AppData.CustomerPickingOrder);
        }

        /// <summary>
        /// If the unlock for this terminal fails, goBack is not invoked and the user stays on this
        /// screen.
        /// </summary>
        public async void GoBack(System.Action goBack)
        {
            var customerOrderModel = new CustomerOrderModel(this.Context);
            var success = await customerOrderModel.CustomerOrderUnlockLinesAsync(AppData.Terminal.Id);

            if (success)
            {
                goBack();
            }
        }

        /// <summary>
        /// The tapped order's label count moves by one and is clamped at zero, so a decrement from
        /// 0 gives -1, which is reset to 0. The value is then copied onto the order in AppData that
        /// matches both Id and NoOfLines, because the adapter is refreshed from AppData and the
        /// copy makes the change show whether or not the passed object is that same instance.
        /// </summary>
        private void ItemCustomerOrderClicked(CustomerOrderPickHeader customerOrder, CustomerOrderLinkingOrdersAdapter.LabelsCount labelCount)
        {
            if (labelCount == CustomerOrderLinkingOrdersAdapter.LabelsCount.Decrement)
            {
                customerOrder.LabelsToPrint--;
            }
            else
            {
                customerOrder.LabelsToPrint++;
            }

            if (customerOrder.LabelsToPrint < 0)
            {
                customerOrder.LabelsToPrint = 0;
            }

            AppData.CustomerPickingOrder.CustomerOrders.Find(x => x.Id == customerOrder.Id && x.NoOfLines == customerOrder.NoOfLines).LabelsToPrint = customerOrder.LabelsToPrint;
            adapter.SetItems(AppData.CustomerPickingOrder);
        }

        private async void LoadCustomerOrders()
        {
            // Headers come from the cached AppData list, filtered to the selected ids. One line
            // request is built per id, and a null picking area is sent as an empty string.
            var headers = AppData.CustomerPickingHeaders.Where(x => customerOrderIds.Contains(x.Id)).ToList();
            var requests = new List<COPickingLineRequest>();

            foreach (var orderId in customerOrderIds)
            {
                var request = new COPickingLineRequest()
                {
                    PickingArea = pickingArea ?? "",
                    OrderNo = orderId,
                    StoreNo = AppData.Terminal.Store.Id,
                    TerminalNo = AppData.Terminal.Id
                };

                requests.Add(request);
            }

            // The result replaces AppData.CustomerPickingOrder as a whole, so boxes or label
            // counts held there before are dropped.
            CustomerPickingOrder customerPickingOrder = await customerOrderService.GetPickingOrder(new ItemRepository(), headers, requests);

            AppData.CustomerPickingOrder = customerPickingOrder;

            // The barcode menu item is shown only when the order asks to prompt for label
            // printing.
            if (AppData.CustomerPickingOrder.PrintLabel == LabelSetting.PromptLabelPrint)
            {
                itemBarcode.SetVisible(true);
            }
            else
            {
                itemBarcode.SetVisible(false);
            }
            adapter.SetItems(customerPickingOrder);
        }

        /// <summary>
        /// Removal asks for confirmation, and cancel does nothing. The box is matched by id and
        /// order number, so when the same box id is attached to two orders, only the tapped order's
        /// entry is removed.
        /// </summary>
        private void ItemBoxClicked(CustomerPickingBox item)
        {
            if (item != null)
            {
                var dialog = new AlertDialog.Builder(Activity);
                dialog.SetTitle(item.Id);
                dialog.SetMessage(Resource.String.Msg_DeleteBox);
                dialog.SetNegativeButton(Resource.String.str_cancel, (sender, args) =>
                {

                });
                dialog.SetPositiveButton(Resource.String.str_yes, (sender, args) =>
                {
                    AppData.CustomerPickingOrder.Boxes.Remove(AppData.CustomerPickingOrder.Boxes.Find(x => x.Id == item.Id && x.CustomerOrderNumber == item.CustomerOrderNumber));
                    adapter.SetItems(AppData.CustomerPickingOrder);
                });
                dialog.Show();
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.menu_customerorderlinkingorders, menu);
            // The barcode item is kept so that LoadCustomerOrders can show or hide it later.
            itemBarcode = menu.FindItem(Resource.Id.Action_Barcode);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.Action_Barcode:
                    StartBarcodeScanner();
                    break;
                case Resource.Id.Action_PrintLabels:
                    PrintLabels();
                    break;
                default:
                    break;
            }

            // The base handler still runs after the case is handled, and its result is returned.
            return base.OnOptionsItemSelected(item);
        }

        private async void StartBarcodeScanner()
        {
            var scanningOptions = new MobileBarcodeScanningOptions
            {
                PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats()
            };

            // The ZXing mobile scanner needs the application set before a scanner is created.
            MobileBarcodeScanner.Initialize(Activity.Application);
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();

            Result scanResult = await scanner.Scan(scanningOptions);

            // A cancelled scan or an empty text leaves everything unchanged.
            if (scanResult != null && !string.IsNullOrEmpty(scanResult.Text))
            {
                boxId = scanResult.Text;

                // With exactly one order the box goes straight to it. Otherwise the user picks
                // from a list of order ids, and OrderSelected attaches the stored boxId.
                if (AppData.CustomerPickingOrder.CustomerOrders.Count == 1)
                {
                    AddBoxToOrder(boxId);
                }
                else
                {
                    var dialog = new AlertDialog.Builder(Context);
                    dialog.SetTitle(GetString(Resource.String.Header_SelectOrder));
                    dialog.SetItems(AppData.CustomerPickingOrder.CustomerOrders.Select(x => x.Id).ToArray(), OrderSelected);
                    dialog.Create().Show();
                }
            }
        }

        /// <summary>
        /// Called only when the order list has one entry, so index 0 is that order.
        /// </summary>
        private void AddBoxToOrder(string boxId)
        {
            var box = new CustomerPickingBox(boxId);
            box.CustomerOrderNumber = AppData.CustomerPickingOrder.CustomerOrders[0].Id;
            AppData.CustomerPickingOrder.Boxes.Add(box);
            adapter.SetItems(AppData.CustomerPickingOrder);
        }

        /// <summary>
        /// e.Which is the index of the tapped row, which matches the order's index in
        /// CustomerOrders because the dialog items were built from that list in the same order.
        /// </summary>
        private void OrderSelected(object sender, DialogClickEventArgs e)
        {
            var box = new CustomerPickingBox(boxId);
            box.CustomerOrderNumber = AppData.CustomerPickingOrder.CustomerOrders[e.Which].Id;
            AppData.CustomerPickingOrder.Boxes.Add(box);
            adapter.SetItems(AppData.CustomerPickingOrder);
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.buttonCheckProducts:
                    CheckIfPrintingLabel();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds one label request per order, each starting at zero labels, and hands them to the
        /// print dialog with the list-taking overload as its callback.
        /// </summary>
        private async void PrintLabels()
        {
            var labels = new List<COPickingLabel>();

            foreach (var customerOrder in AppData.CustomerPickingOrder.CustomerOrders)
            {
                labels.Add(new COPickingLabel
                {
                    DocumentId = customerOrder.Id,
                    StoreNo = AppData.Terminal.Store.Id,
                    NoOfLablesToPrint = 0
                });
            }

            var dialog = new CustomerOrderPrintLabelDialog(labels, PrintLabels);
            dialog.Show(Activity);
        }

        /// <summary>
        /// Labels are sent one at a time, each awaited before the next. Each returned label whose
        /// document id matches a loaded order becomes a new box for that order, and the list is
        /// refreshed after each request that returns a result. A null result adds nothing.
        /// </summary>
        private async void PrintLabels(List<COPickingLabel> labels)
        {
            foreach (var label in labels)
            {
                var printedLabels = await customerOrderModel.PrintLabels(label);

                if (printedLabels != null)
                {
                    foreach (var printedLabel in printedLabels)
                    {
                        var order = AppData.CustomerPickingOrder.CustomerOrders
                            .FirstOrDefault(x => x.Id == printedLabel.DocumentId);

                        if (order != null)
                        {
                            var newBox = new CustomerPickingBox(printedLabel.BoxNumber);
                            newBox.CustomerOrderNumber = printedLabel.DocumentId;
                            AppData.CustomerPickingOrder.Boxes.Add(newBox);
                        }
                    }

                    adapter.SetItems(AppData.CustomerPickingOrder);
                }
            }
        }

        /// <summary>
        /// With the prompt setting, item picking starts only once every order has at least one box.
        /// For example, orders A and B with boxes only for A show the error dialog and go no
        /// further. Without the prompt setting, picking starts right away.
        /// </summary>
        public async void CheckIfPrintingLabel()
        {
            if (AppData.CustomerPickingOrder.PrintLabel == LabelSetting.PromptLabelPrint)
            {
                if (AppData.CustomerPickingOrder.CustomerOrders.Any(order =>
                    AppData.CustomerPickingOrder.Boxes.All(box => box.CustomerOrderNumber != order.Id)))
                {
                    AsyncDialog dialog = new AsyncDialog(Activity);
                    dialog.SetMessage(Resource.String.Err_NoLabelPrint);
                    dialog.SetPositiveButton(Resource.String.str_ok);
                    await dialog.Show();
                }
                else
                {
                    var pickingIntent = new Intent();
                    pickingIntent.SetClass(Activity, typeof(Activities.CustomerOrderItemPicking.CustomerOrderItemPickingActivity));
                    StartActivity(pickingIntent);
                }
            }
            else
            {
                var pickingIntent = new Intent();
                pickingIntent.SetClass(Activity, typeof(Activities.CustomerOrderItemPicking.CustomerOrderItemPickingActivity));
                StartActivity(pickingIntent);
            }
        }
    }
}
