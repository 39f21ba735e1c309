/*
 * Login screen. OnCreateView keeps the name, password and status views. A click posts the
 * credentials to the back office login method, stores the returned terminal and menu tree in
 * AppData and opens the menu screen. Any failure, like the replication result, is written to the
 * status text and the user stays on the screen.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Inventory.Menus;
using LSRetail.Omni.Domain.DataModel.Inventory.Setup;
using LSRetail.Omni.Infrastructure.Data.Replication.Inventory.Main;
using MelriVik.Omni.Infrastructure.Data.Omniservice;
using Presentation.Activities.Base;
using Presentation.Activities.Menu;
using Presentation.Utils;
using Presentation.Utils.Utils;

namespace Presentation.Activities.Login;

public class LoginFragment : InventoryFragment, View.IOnClickListener
{
    private EditText userName;
    private EditText password;
    private TextView status;

    public static LoginFragment NewInstance() => new LoginFragment();

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        var view = ViewUtils.Inflate(inflater, Resource.Layout.login, container);
        userName = view.FindViewById<EditText>(Resource.Id.editTextUserName);
        password = view.FindViewById<EditText>(Resource.Id.editTextPassword);
        status = view.FindViewById<TextView>(Resource.Id.textViewStatus);
        view.FindViewById(Resource.Id.buttonLogin).SetOnClickListener(this);
        return view;
    }

    public async void OnClick(View v)
    {
        // An empty name stops here without a request; an empty password is still sent.
        if (string.IsNullOrEmpty(userName.Text))
        {
            status.Text = GetString(Resource.String.Err_UserNameEmpty);
            return;
        }

        try
        {
            var login = await BackOfficeClient.PostAsync<LoginResponse>("login", new { UserName = userName.Text, Password = password.Text });
            (AppData.Terminal, AppData.MenuTree) = (login.Terminal, login.MenuTree);
            StartActivity(new Intent().SetClass(Activity, typeof(MenuActivity)));
        }
        catch (Exception ex)
        {
            status.Text = ex.Message;
        }
    }

    public async Task ReplicateAsync(ReplicationType type, bool fullReplication)
    {
        try
        {
            int count = await Replicator.ReplicateAsync(type, fullReplication);
            // For type Item with 42 records, the status reads "Item: 42 " followed by the
            // replicated message text.
            status.Text = $"{type}: {count} {GetString(Resource.String.Msg_Replicated)}";
        }
        catch (Exception ex)
        {
            status.Text = ex.Message;
        }
    }

    /// <summary>
    /// Filled from the answer's terminal and menuTree fields, matched under the client's web JSON
    /// naming rules.
    /// </summary>
    private record LoginResponse(Terminal Terminal, TreeNode MenuTree);
}
