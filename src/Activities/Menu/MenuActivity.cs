/*
 * Menu screen with the base activity's receiver handling and nothing more.
 */
using Android.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.Menu;

[Activity(Label = "Menu")]
public class MenuActivity : InventoryActivity;
