using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace MelriVik.Omni.Domain.Services.Inventory.CustomerOrders;

public class CustomerOrderService(CustomerOrderRepository repository)
{
    // The headers as the orders, each request's lines with the item descriptions from the local store, and the store's label setting.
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
