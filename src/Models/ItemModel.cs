using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using Presentation.Helpers.Ui;

namespace Presentation.Models
{
    public class ItemModel
    {
        private readonly Context context;

        public ItemModel(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The scanned code without the white space and control characters around it.
        /// </summary>
        public Task<string> ParseBarcode(string barcode) => Task.FromResult(Regex.Replace(barcode, @"^[\s\p{Cc}]+|[\s\p{Cc}]+$", ""));

        public Task<ItemBarcodeResult> ItemGetByBarcode(string barcode, bool showError)
        {
            var result = new ItemBarcodeResult { Item = new ItemRepository().GetItemByBarcode(barcode) };
            if (result.Item == null && showError)
                UiHelper.ShowError(context, context.GetString(Resource.String.Err_ItemNotFound));

            return Task.FromResult(result);
        }
    }

    public class ItemBarcodeResult
    {
        public Item Item { get; set; }
    }
}
