using AndroidX.Fragment.App;

namespace Presentation.Activities.Base;

public class InventoryFragment : Fragment
{
}
