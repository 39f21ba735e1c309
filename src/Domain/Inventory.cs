/*
 * Domain types for barcodes, lookups, the menu tree and terminal setup. GetAvailableNodes walks
 * the menu tree depth first, each node before its children, and collects every node whose
 * ContextType equals the requested type.
 */
using LSRetail.Omni.Domain.DataModel.Inventory.Menus;

namespace LSRetail.Omni.Domain.DataModel.Inventory.Barcode
{
    public enum BarcodeType { Barcode1, Barcode2 }
}

namespace LSRetail.Omni.Domain.DataModel.Inventory.Lookups
{
    public class LookupResult
    {
        public string Id { get; set; }
        public string VariantCode { get; set; }
        public List<LookupLine> Lines { get; set; } = [];
    }

    public class LookupLine
    {
        public string Caption { get; set; }
        public string Value { get; set; }
    }
}

namespace LSRetail.Omni.Domain.DataModel.Inventory.Menus
{
    public class TreeNode
    {
        public string Caption { get; set; }
        public string CardView { get; set; }
        /// <summary>
        /// Null for a node without a context menu; such a node never matches in GetAvailableNodes.
        /// </summary>
        public ContextMenu.ContextMenu.ContextMenuType? ContextType { get; set; }
        public List<TreeNode> Nodes { get; set; } = [];
    }
}

namespace LSRetail.Omni.Domain.DataModel.Inventory.ContextMenu
{
    public class ContextMenu
    {
        public enum ContextMenuType { Item, Customer, Vendor }

        /// <summary>
        /// A root without a type, with child A of type Item (whose own child C is also Item) and
        /// child B of type Customer, gives A then C for Item. A null tree gives an empty list.
        /// </summary>
        public static List<TreeNode> GetAvailableNodes(ContextMenuType type, TreeNode tree)
        {
            var nodes = new List<TreeNode>();
            if (tree == null)
                return nodes;

            if (tree.ContextType == type)
                nodes.Add(tree);

            foreach (var child in tree.Nodes)
                nodes.AddRange(GetAvailableNodes(type, child));

            return nodes;
        }
    }
}

namespace LSRetail.Omni.Domain.DataModel.Inventory.Setup
{
    public class Terminal
    {
        public string Id { get; set; }
        /// <summary>
        /// Its Id is sent as the store number when pick headers are loaded.
        /// </summary>
        public Store Store { get; set; }
    }

    public class Store
    {
        public string Id { get; set; }
    }
}
