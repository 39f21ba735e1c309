using System.Collections.Generic;

namespace MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;

public enum LabelSetting
{
    NoLabelPrint,
    PromptLabelPrint
}

public class CustomerOrderPickHeader
{
    public string Id { get; set; }
    public int NoOfLines { get; set; }
    public int LabelsToPrint { get; set; }
}

public class CustomerPickingOrder
{
    public List<CustomerOrderPickHeader> CustomerOrders { get; set; } = new List<CustomerOrderPickHeader>();
    public List<COPickingLine> Lines { get; set; } = new List<COPickingLine>();
    public List<CustomerPickingBox> Boxes { get; set; } = new List<CustomerPickingBox>();
    public LabelSetting PrintLabel { get; set; }
}

public class CustomerPickingBox
{
    public CustomerPickingBox(string id)
    {
        Id = id;
    }

    public string Id { get; set; }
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
    public decimal Quantity { get; set; }
}

public class COPickingLabel
{
    public string DocumentId { get; set; }
    public string StoreNo { get; set; }
    public int NoOfLablesToPrint { get; set; }
    public string BoxNumber { get; set; }
}
