/*
 * Maps each customer order operation to a back office method and sends the argument as the JSON
 * body. Failures surface as exceptions, which CustomerOrderModel turns into a toast and a default
 * answer.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;

public class CustomerOrderRepository
{
    /// <summary>
    /// Under the web naming rules the body is sent as a single storeNo field.
    /// </summary>
    public Task<List<CustomerOrderPickHeader>> GetPickHeaders(string storeNo) => BackOfficeClient.PostAsync<List<CustomerOrderPickHeader>>("co/headers", new { StoreNo = storeNo });

    public Task<CustomerPickingOrder> GetPickingLines(COPickingLineRequest request) => BackOfficeClient.PostAsync<CustomerPickingOrder>("co/lines", request);

    public Task<List<COPickingLabel>> PrintLabels(COPickingLabel label) => BackOfficeClient.PostAsync<List<COPickingLabel>>("co/printlabels", label);

    public Task<bool> UnlockLines(string terminalNo) => BackOfficeClient.PostAsync<bool>("co/unlock", new { TerminalNo = terminalNo });
}
