using System;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.CustomerOrderItemPicking
{
    public class CustomerOrderItemPickingFragment : InventoryFragment
    {
        /// <summary>
        /// Goes back only once the terminal's locked lines are released.
        /// </summary>
        public async void GoBack(Action goBack)
        {
            if (await new CustomerOrderModel(Context).CustomerOrderUnlockLinesAsync(AppData.Terminal.Id))
                goBack();
        }
    }
}
