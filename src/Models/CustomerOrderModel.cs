using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.CustomerOrder;
using Presentation.Helpers.Ui;

namespace Presentation.Models
{
    public class CustomerOrderModel
    {
        private readonly Context context;
        private readonly CustomerOrderRepository repository = new CustomerOrderRepository();

        public CustomerOrderModel(Context context)
        {
            this.context = context;
        }

        public Task<List<CustomerOrderPickHeader>> CustomerOrderPickHeadersGet(string storeNo) => UiHelper.Request(context, () => repository.GetPickHeaders(storeNo));

        public Task<bool> CustomerOrderUnlockLinesAsync(string terminalNo) => UiHelper.Request(context, () => repository.UnlockLines(terminalNo));

        public Task<List<COPickingLabel>> PrintLabels(COPickingLabel label) => UiHelper.Request(context, () => repository.PrintLabels(label));
    }
}
