using System.Threading.Tasks;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Infrastructure.Data.Omniservice;
using Presentation.Helpers.Ui;

namespace Presentation.Models
{
    /// <summary>
    /// Lookup cards from the back office; null, with the error shown, when one fails or finds nothing.
    /// </summary>
    public class LookupModel
    {
        private readonly Context context;

        public LookupModel(Context context)
        {
            this.context = context;
        }

        public Task<LookupResult> ItemLookupGet(string itemId, string barcode, string variantId, string cardView, string locationCode) =>
            Get(new { Type = "Item", Id = itemId, Barcode = barcode, VariantId = variantId, CardView = cardView, LocationCode = locationCode });

        public Task<LookupResult> CustomerLookupGet(string customerId, string cardView) => Get(new { Type = "Customer", Id = customerId, CardView = cardView });

        public Task<LookupResult> VendorLookupGet(string vendorId, string cardView) => Get(new { Type = "Vendor", Id = vendorId, CardView = cardView });

        private Task<LookupResult> Get(object request) => UiHelper.Request(context, () => BackOfficeClient.PostAsync<LookupResult>("lookup", request));
    }
}
