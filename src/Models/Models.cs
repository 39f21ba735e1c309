/*
 * Models the screens call for lookups, items and customer orders. Back office calls go through
 * UiHelper.Request, so a failure shows a toast and yields null or false instead of throwing. Item
 * work reads the local database and returns finished tasks.
 */
using System.Text.RegularExpressions;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Infrastructure.Data.Omniservice;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using Presentation.Helpers.Ui;

namespace Presentation.Models;

public class LookupModel(Context context)
{
    /// <summary>
    /// Every lookup goes to the one lookup method, with Type telling the back office which kind is
    /// asked for.
    /// </summary>
    public Task<LookupResult> ItemLookupGet(string itemId, string barcode, string variantId, string cardView, string locationCode) =>
        Get(new { Type = "Item", Id = itemId, Barcode = barcode, VariantId = variantId, CardView = cardView, LocationCode = locationCode });

    public Task<LookupResult> CustomerLookupGet(string customerId, string cardView) => Get(new { Type = "Customer", Id = customerId, CardView = cardView });

    public Task<LookupResult> VendorLookupGet(string vendorId, string cardView) => Get(new { Type = "Vendor", Id = vendorId, CardView = cardView });

    private Task<LookupResult> Get(object request) => UiHelper.Request(context, () => BackOfficeClient.PostAsync<LookupResult>("lookup", request));
}

public class ItemModel(Context context)
{
    /// <summary>
    /// Trims whitespace and control characters at both ends only: " 123" followed by CR LF gives
    /// "123", while "12 34" keeps its inner space.
    /// </summary>
    public Task<string> ParseBarcode(string barcode) => Task.FromResult(Regex.Replace(barcode, @"^[\s\p{Cc}]+|[\s\p{Cc}]+$", ""));

    public Task<ItemBarcodeResult> ItemGetByBarcode(string barcode, bool showError)
    {
        // Each call makes a new repository, but all of them share the one static connection.
        var result = new ItemBarcodeResult { Item = new ItemRepository().GetItemByBarcode(barcode) };
        // With showError false, a missing item gives a null Item and no message.
        if (result.Item == null && showError)
            UiHelper.ShowError(context, context.GetString(Resource.String.Err_ItemNotFound));

        return Task.FromResult(result);
    }
}

public class ItemBarcodeResult
{
    public Item Item { get; set; }
}

public class CustomerOrderModel(Context context)
{
    private readonly CustomerOrderRepository repository = new();

    /// <summary>
    /// Null on failure; the linking screen turns that into an empty list.
    /// </summary>
    public Task<List<CustomerOrderPickHeader>> CustomerOrderPickHeadersGet(string storeNo) => UiHelper.Request(context, () => repository.GetPickHeaders(storeNo));

    /// <summary>
    /// False on failure, so the picking fragment stays on screen.
    /// </summary>
    public Task<bool> CustomerOrderUnlockLinesAsync(string terminalNo) => UiHelper.Request(context, () => repository.UnlockLines(terminalNo));

    public Task<List<COPickingLabel>> PrintLabels(COPickingLabel label) => UiHelper.Request(context, () => repository.PrintLabels(label));
}
