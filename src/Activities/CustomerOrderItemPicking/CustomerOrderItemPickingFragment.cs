/*
 * GoBack calls the given back action only when the terminal's lines are unlocked; a false answer
 * or a failed request keeps the screen.
 */
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.CustomerOrderItemPicking;

public class CustomerOrderItemPickingFragment : InventoryFragment
{
    public async void GoBack(Action goBack)
    {
        if (await new CustomerOrderModel(Context).CustomerOrderUnlockLinesAsync(AppData.Terminal.Id))
            goBack();
    }
}
