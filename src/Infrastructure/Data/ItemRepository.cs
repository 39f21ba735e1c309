/*
 * Local SQLite storage for items, barcodes, customers and vendors, filled by the replicator. One
 * connection, held in a static property and initialised once per process, creates any missing
 * tables and is shared by every repository instance and by replication.
 */
using SQLite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

public class Item
{
    [PrimaryKey]
    public string Id { get; set; }
    public string Description { get; set; }
    public int Version { get; set; }

    /// <summary>
    /// Not a column: barcodes are stored as ItemBarcode rows, and GetItemByBarcode leaves this list
    /// empty.
    /// </summary>
    [Ignore]
    public List<ItemBarcode> Barcodes { get; set; } = [];
}

public class ItemBarcode
{
    /// <summary>
    /// Keyed by code, so a replacing insert moves a barcode to the newest item that lists it.
    /// </summary>
    [PrimaryKey]
    public string Code { get; set; }
    public string ItemId { get; set; }
}

public class Customer
{
    [PrimaryKey]
    public string Id { get; set; }
    public string Name { get; set; }
    public int Version { get; set; }
}

public class Vendor
{
    [PrimaryKey]
    public string Id { get; set; }
    public string Name { get; set; }
    public int Version { get; set; }
}

public class ItemRepository
{
    public static SQLiteConnection Database { get; } = Open();

    private static SQLiteConnection Open()
    {
        var db = new SQLiteConnection(Path.Combine(AppContext.BaseDirectory, "inventory.db3"));
        db.CreateTables<Item, ItemBarcode, Customer, Vendor>();
        return db;
    }

    /// <summary>
    /// Null when no row has that id.
    /// </summary>
    public Item GetItem(string id) => Database.Find<Item>(id);

    public Item GetItemByBarcode(string barcode) =>
        Database.FindWithQuery<Item>("select Item.* from Item join ItemBarcode on ItemBarcode.ItemId = Item.Id where ItemBarcode.Code = ?", barcode);
}
