using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Inventory.Lookups;
using Presentation.Utils.Utils;

namespace Presentation.Adapters;

public class LookupDetailAdapter : RecyclerView.Adapter
{
    private List<LookupLine> lines = new List<LookupLine>();

    public void SetItems(List<LookupLine> items)
    {
        lines = items;
        NotifyDataSetChanged();
    }

    public override int ItemCount => lines.Count;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
        new ViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.lookup_line, parent));

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) =>
        ((TextView)holder.ItemView).Text = $"{lines[position].Caption}: {lines[position].Value}";
}
