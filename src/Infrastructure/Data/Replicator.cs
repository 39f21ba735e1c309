/*
 * Pulls items, or customers and vendors, from the back office into the local database and returns
 * how many records came.
 */
using MelriVik.Omni.Infrastructure.Data.Omniservice;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace LSRetail.Omni.Infrastructure.Data.Replication.Inventory.Main;

public enum ReplicationType { Item, CustomerVendor }

// Full empties the type's tables first; both take the records above the highest version stored.
public static class Replicator
{
    public static async Task<int> ReplicateAsync(ReplicationType type, bool fullReplication)
    {
        var db = ItemRepository.Database;
        var tables = type == ReplicationType.Item ? new[] { "Item", "ItemBarcode" } : new[] { "Customer", "Vendor" };
        if (fullReplication)
            tables.ToList().ForEach(table => db.Execute($"delete from {table}"));

        // ItemBarcode has no Version column. For CustomerVendor, with highest Customer version 5
        // and highest Vendor version 9, version 9 is sent; empty tables give 0, as after a full
        // run.
        int version = tables.Where(t => t != "ItemBarcode").Max(t => db.ExecuteScalar<int>($"select ifnull(max(Version), 0) from {t}"));
        var records = await BackOfficeClient.PostAsync<Records>("replicate", new { Type = type, Version = version });

        // Barcodes are taken from each item's list; OR REPLACE overwrites existing rows with the
        // same key.
        foreach (var table in new IEnumerable<object>[] { records.Items, records.Items.SelectMany(item => item.Barcodes), records.Customers, records.Vendors })
            db.InsertAll(table, "OR REPLACE");

        // Barcodes are not counted: 3 items carrying 5 barcodes give 3.
        return records.Items.Count + records.Customers.Count + records.Vendors.Count;
    }

    private record Records(List<Item> Items, List<Customer> Customers, List<Vendor> Vendors);
}
