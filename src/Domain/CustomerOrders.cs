using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders
{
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
        public string OrderNo { get; set; }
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
}

namespace MelriVik.Omni.Domain.Services.Inventory.CustomerOrders
{
    public class CustomerOrderService
    {
        private readonly CustomerOrderRepository repository;

        public CustomerOrderService(CustomerOrderRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// The headers as the orders, the lines of every request with the items' descriptions from
        /// the local store, no boxes yet, and the store's label setting.
        /// </summary>
        public async Task<CustomerPickingOrder> GetPickingOrder(ItemRepository itemRepository, List<CustomerOrderPickHeader> headers, List<COPickingLineRequest> requests)
        {
            var order = new CustomerPickingOrder { CustomerOrders = headers };

            foreach (var request in requests)
            {
                var picking = await repository.GetPickingLines(request);
                order.PrintLabel = picking.PrintLabel;

                foreach (var line in picking.Lines)
                {
                    line.ItemDescription = itemRepository.GetItem(line.ItemId)?.Description;
                    order.Lines.Add(line);
                }
            }

            return order;
        }
    }
}
