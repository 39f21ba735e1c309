/*
 * Small view and scanning helpers used by the adapters and screens.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZXing;

namespace Presentation.Utils.Utils;

public static class ViewUtils
{
    /// <summary>
    /// By default the view gets the parent's layout parameters but is not added to it; the caller
    /// adds it.
    /// </summary>
    public static View Inflate(LayoutInflater inflater, int layout, ViewGroup root, bool attachToRoot = false) => inflater.Inflate(layout, root, attachToRoot);
}

public static class CameraBarcodeScannerUtils
{
    /// <summary>
    /// Builds a new list on each call, so callers may change it.
    /// </summary>
    public static List<BarcodeFormat> GetSupportedBarcodeFormats() =>
        [BarcodeFormat.EAN_13, BarcodeFormat.EAN_8, BarcodeFormat.UPC_A, BarcodeFormat.UPC_E, BarcodeFormat.CODE_39, BarcodeFormat.CODE_128];
}

public class DefaultItemDecoration(Context context) : RecyclerView.ItemDecoration;

public class ViewHolder(View view) : RecyclerView.ViewHolder(view);
