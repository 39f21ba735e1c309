/*
 * Builds one picking order from the given headers and the lines returned for each request, filling
 * each line's item description from the local database.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace MelriVik.Omni.Domain.Services.Inventory.CustomerOrders;

public class CustomerOrderService(CustomerOrderRepository repository)
{
    public async Task<CustomerPickingOrder> GetPickingOrder(ItemRepository itemRepository, List<CustomerOrderPickHeader> headers, List<COPickingLineRequest> requests)
    {
        var order = new CustomerPickingOrder { CustomerOrders = headers };

        foreach (var request in requests)
        {
            // Requests run one after another. Each answer's PrintLabel overwrites the previous
            // one, so the last request's setting wins; with no requests the order keeps
            // NoLabelPrint.
            var picking = await repository.GetPickingLines(request);
            order.PrintLabel = picking.PrintLabel;

            foreach (var line in picking.Lines)
            {
                // An item missing from the local database leaves the description null.
                line.ItemDescription = itemRepository.GetItem(line.ItemId)?.Description;
                order.Lines.Add(line);
            }
        }

        return order;
    }
}
