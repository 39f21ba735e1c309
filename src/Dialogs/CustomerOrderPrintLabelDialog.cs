/*
 * Asks how many labels to print per customer order. One row per label shows its document id and an
 * edit field, and the fields are kept at the same index as their labels. Print writes each parsed
 * number back into its label and hands only the labels with a count above zero to the print
 * callback.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using Presentation.Utils.Utils;

namespace Presentation.Dialogs;

public class CustomerOrderPrintLabelDialog(List<COPickingLabel> labels, Action<List<COPickingLabel>> print)
{
    public void Show(Context context)
    {
        var inflater = LayoutInflater.From(context);
        var view = (ViewGroup)ViewUtils.Inflate(inflater, Resource.Layout.print_labels, null);
        var fields = new List<EditText>();

        foreach (var label in labels)
        {
            var row = ViewUtils.Inflate(inflater, Resource.Layout.print_label_row, view);
            row.FindViewById<TextView>(Resource.Id.textViewOrderId).Text = label.DocumentId;
            fields.Add(row.FindViewById<EditText>(Resource.Id.editTextLabels));
            view.AddView(row);
        }

        var dialog = new AlertDialog.Builder(context);
        dialog.SetTitle(context.GetString(Resource.String.Action_PrintLabels));
        dialog.SetView(view);
        dialog.SetPositiveButton(Resource.String.Btn_Print, (sender, args) =>
        {
            for (int i = 0; i < labels.Count; i++)
                labels[i].NoOfLablesToPrint = int.TryParse(fields[i].Text, out var count) ? count : 0;

            print(labels.Where(label => label.NoOfLablesToPrint > 0).ToList());
        });
        dialog.Show();
    }
}
