
/*
 * Customer order picking data exchanged as JSON with the back office and shown by the order
 * screens. A box belongs to the header whose Id equals its CustomerOrderNumber. The order's lists
 * start empty, so lines and boxes can be added without a null check.
 */
namespace MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;

/// <summary>
/// An unset PrintLabel is NoLabelPrint, the first value.
/// </summary>
public enum LabelSetting { NoLabelPrint, PromptLabelPrint }

public class CustomerOrderPickHeader
{
    public string Id { get; set; }
    public int NoOfLines { get; set; }
    public int LabelsToPrint { get; set; }
}

public class CustomerPickingOrder
{
    public List<CustomerOrderPickHeader> CustomerOrders { get; set; } = [];
    public List<COPickingLine> Lines { get; set; } = [];
    public List<CustomerPickingBox> Boxes { get; set; } = [];
    public LabelSetting PrintLabel { get; set; }
}

public class CustomerPickingBox(string id)
{
    public string Id { get; set; } = id;
    public string CustomerOrderNumber { get; set; }
}

public class COPickingLineRequest
{
    public string PickingArea { get; set; }
    public string OrderNo { get; set; }
    public string StoreNo { get; set; }
    public string TerminalNo { get; set; }
}

public class COPickingLine
{
    public string ItemId { get; set; }
    public string ItemDescription { get; set; }
}

public class COPickingLabel
{
    public string DocumentId { get; set; }
    public string StoreNo { get; set; }
    /// <summary>
    /// Set by the print dialog; labels left at zero are not passed on to print.
    /// </summary>
    public int NoOfLablesToPrint { get; set; }
    public string BoxNumber { get; set; }
}
