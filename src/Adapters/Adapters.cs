/*
 * Recycler adapters for lookup details and for linking customer orders. The linking adapter
 * flattens an order into one list of mixed rows, giving each box row view type 1 and each header
 * row type 0, so OnCreateViewHolder inflates the matching layout. Clicks on a box, or on a
 * header's minus and plus buttons, are passed to the callbacks given at construction. SetItems
 * replaces the rows and calls NotifyDataSetChanged to redraw.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using Presentation.Utils.Utils;

namespace Presentation.Adapters;

public class LookupDetailAdapter : RecyclerView.Adapter
{
    private List<LookupLine> lines = [];

    public void SetItems(List<LookupLine> items)
    {
        lines = items;
        NotifyDataSetChanged();
    }

    public override int ItemCount => lines.Count;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
        new ViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.lookup_line, parent));

    /// <summary>
    /// The lookup_line root is used as a TextView; a line with Caption Stock and Value 12 shows
    /// "Stock: 12".
    /// </summary>
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) =>
        ((TextView)holder.ItemView).Text = $"{lines[position].Caption}: {lines[position].Value}";
}

// Each order's row, then a row per box of that order.
public class CustomerOrderLinkingOrdersAdapter(Action<CustomerPickingBox> boxClicked, Action<CustomerOrderPickHeader, CustomerOrderLinkingOrdersAdapter.LabelsCount> labelsClicked)
    : RecyclerView.Adapter
{
    public enum LabelsCount { Increment, Decrement }

    private List<object> rows = [];

    public void SetItems(CustomerPickingOrder order)
    {
        rows = [];
        // A null order gives no rows. Headers A and B, with boxes b1 for A, b2 for B and b3 for A,
        // give rows A, b1, b3, B, b2; a box whose order number matches no header is left out.
        foreach (var header in order?.CustomerOrders ?? new List<CustomerOrderPickHeader>())
        {
            rows.Add(header);
            rows.AddRange(order.Boxes.Where(box => box.CustomerOrderNumber == header.Id));
        }
        NotifyDataSetChanged();
    }

    public override int ItemCount => rows.Count;

    public override int GetItemViewType(int position) => rows[position] is CustomerPickingBox ? 1 : 0;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
        new ViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), viewType == 1 ? Resource.Layout.customer_order_box_row : Resource.Layout.customer_order_row, parent));

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        var view = holder.ItemView;
        if (rows[position] is CustomerPickingBox box)
        {
            ((TextView)view).Text = box.Id;
            view.Click += (sender, args) => boxClicked(box);
            return;
        }

        // SetItems adds only headers and boxes, so a row that is not a box is a header.
        var header = (CustomerOrderPickHeader)rows[position];
        view.FindViewById<TextView>(Resource.Id.textViewOrderId).Text = header.Id;
        view.FindViewById<TextView>(Resource.Id.textViewNoOfLines).Text = header.NoOfLines.ToString();
        view.FindViewById<TextView>(Resource.Id.textViewLabelsToPrint).Text = header.LabelsToPrint.ToString();
        // The adapter does not change LabelsToPrint itself; the shown count changes only when
        // SetItems rebinds.
        view.FindViewById(Resource.Id.buttonMinus).Click += (sender, args) => labelsClicked(header, LabelsCount.Decrement);
        view.FindViewById(Resource.Id.buttonPlus).Click += (sender, args) => labelsClicked(header, LabelsCount.Increment);
    }
}
