/*
 * Drives the app end to end through the text device, as scripts of commands and screen checks. The
 * static constructor routes the device's scan command to the app's scan broadcast action. It also
 * starts the back-office stub once for the whole class, so its in-memory data, such as order
 * locks, carries over between tests. The instance constructor, which xUnit runs before each test,
 * relaunches the app's main launcher activity. Run sends each step to Device.Do and keeps the
 * screen it returns, and the ? and ! steps check against that screen.
 */
using AndroidStub;
using Infrastructure.BS;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;
using Presentation.Activities.Base;
using Presentation.Utils;
using Xunit;

// Jobs typed into the device as a user would, steps split by '|'; "?text"/"!text": the last screen shows it or not.
public class AppTests
{
    /// <summary>
    /// Ends in '|' so more steps can follow directly; the first Job case checks that these steps
    /// reach MenuActivity.
    /// </summary>
    const string Anna = "type editTextUserName anna|type editTextPassword 1234|click buttonLogin|";
    /// <summary>
    /// Login ends in a space and Lookup in '=', so extras follow at once: Lookup + "1
    /// EntityId=1000" starts LookupDetailActivity with LookupType=1.
    /// </summary>
    const string Login = "start LoginActivity SingleTop ", Lookup = "start LookupDetailActivity LookupType=";
    const string Items = Login + "FullReplication=true|";
    const string Card = Items + Anna + Lookup + "1 EntityId=1000 CardView=ITEM Caption=Chair|";
    /// <summary>
    /// Ids=[CO1,CO2] becomes the string array CO1, CO2, because the device splits a bracketed value
    /// on commas.
    /// </summary>
    const string Orders = Anna + "start CustomerOrderLinkingOrdersActivity Ids=[CO1,CO2]|";

    static AppTests()
    {
        Device.ScanAction = BarcodeScannerReceiver.ScanAction;
        // Wait blocks until the server listens, so the first test's requests reach it.
        BackOffice.Create(["--urls", AppData.BackOfficeAddress]).StartAsync().Wait();
    }

    public AppTests() => Device.Launch(typeof(InventoryActivity).Assembly);

    static string Run(string script)
    {
        var screen = "";
        // Empty entries from a trailing '|' are dropped, and a check step tests the screen of the
        // command before it.
        foreach (var step in script.Split('|', StringSplitOptions.RemoveEmptyEntries))
            if (step[0] == '?') Assert.Contains(step[1..], screen);
            else if (step[0] == '!') Assert.DoesNotContain(step[1..], screen);
            else screen = Device.Do(step);
        return screen;
    }

    [Theory]
    [InlineData("click buttonLogin|?Enter a user name|type editTextUserName anna|click buttonLogin|?LoginActivity|?Wrong user name|" + Anna + "?MenuActivity")]
    [InlineData(Login + "UpdateReplication=true CustomerVendorFullReplication=true|?Item: ")]
    [InlineData(Login + "CustomerVendorFullReplication=true|?CustomerVendor: 2 records")]
    [InlineData(Card + "?: Chair|?price: 49.00|?menu [1] Item card\nmenu [2] Item stock\nmenu [miScan]|menu 2|?: Item stock|?inventory: 12")]
    [InlineData(Anna + Lookup + "3 EntityId=C1|?Nordic Homes|!menu|" + Lookup + "2 EntityId=V1 Caption=V|?Wood Supply|" + Lookup + "2 EntityId=V9|?: V\n|?toast: Vendor V9 not found")]
    [InlineData(Card + "menu miScan|camera 5701234000029 QR_CODE|menu miScan|?: Chair|camera \t5701234000029\r|menu miScan|?: 5701234000029\n|?Table")]
    [InlineData(Card + "scan 5701234000029 Barcode2|?: Chair|scan 5701234000029|?: 5701234000029|menu 1|back|?Table|start LoginActivity|scan 5701234000012|back|?Table")]
    [InlineData(Card + "broadcast Com.Lsretail.Omni.Pos.FinishActivity|?MenuActivity|" + Lookup + "1 EntityId=1000|menu 1|menu home|?MenuActivity|back|?LoginActivity")]
    [InlineData(Orders + "?CO2|?menu [Action_Barcode]|click buttonMinus 0|click buttonPlus 1|?LabelsToPrint 0\n|?LabelsToPrint 1\n")]
    [InlineData("type editTextUserName ben|type editTextPassword abcd|click buttonLogin|start CustomerOrderLinkingOrdersActivity Ids=[CO3]|?CO3|!Action_Barcode|click buttonCheckProducts|?ItemPickingActivity")]
    [InlineData(Orders + "camera BOXA|menu Action_Barcode|dialog item 1|?BOXA\n  ColoredButton|click textViewBoxId|dialog negative|?BOXA|click textViewBoxId|dialog positive|!BOXA")]
    [InlineData(Anna + "start CustomerOrderLinkingOrdersActivity Ids=[CO1]|camera BOXB|menu Action_Barcode|!dialog|?BOXB")]
    [InlineData(Orders + "click buttonCheckProducts|?Every order needs|dialog positive|menu Action_PrintLabels|type editTextLabels 2|type editTextLabels:1 1|dialog positive|?BOX0|click buttonCheckProducts|?ItemPickingActivity|menu home|?MenuActivity")]
    public void Job(string script) => Run(script);

    [Fact]
    public void LocalStoreUpdatesKeepFullReplacesAndScansNeedIt()
    {
        Assert.Contains("Item: 2 records", Run(Items));
        Assert.Equal("1001", new ItemRepository().GetItemByBarcode("5701234000029").Id);
        ItemRepository.Database.Insert(new Item { Id = "LOCAL" });
        // An update replication with nothing newer keeps the locally inserted row, while the full
        // replication inside Card removes it.
        Assert.Contains("Item: 0 records", Run(Login + "UpdateReplication=true"));
        Assert.NotNull(new ItemRepository().GetItem("LOCAL"));
        Run(Card);
        Assert.Null(new ItemRepository().GetItem("LOCAL"));
        ItemRepository.Database.DeleteAll<Item>();
        // With no items stored, the test expects the scan to leave the app on MenuActivity.
        Assert.StartsWith("== MenuActivity", Run("scan 5701234000012"));
    }

    [Fact]
    public void UpStaysWhenTheLinesAreNotReleased()
    {
        Run(Orders);
        // The test expects that, once the terminal id is no longer the one the orders were opened
        // under, going home leaves this activity on top.
        AppData.Terminal.Id = "T9";
        Assert.StartsWith("== CustomerOrderLinkingOrdersActivity", Run("menu home"));
    }
}
