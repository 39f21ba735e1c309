// Stand-in for the back-office web service: a POST JSON endpoint per call the app makes, on
// loopback, over the records of data.json, kept in memory while it runs.
using System.Text.Json.Nodes;

BackOffice.Create(args).Run();

public static class BackOffice
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var data = JsonNode.Parse(File.ReadAllText(AppContext.BaseDirectory + "data.json"));
        int box = 0;
        IEnumerable<JsonNode> All(string name) => data[name].AsArray();
        string S(JsonNode node, string key) => (string)node[key];
        List<JsonNode> Newer(JsonObject r, string name, bool wanted) => All(name).Where(x => wanted && (int)x["version"] > (int)r["version"]).ToList();

        app.MapPost("/login", (JsonObject r) => All("users").FirstOrDefault(u => S(u, "userName") == S(r, "userName") && S(u, "password") == S(r, "password"))
            is JsonNode user ? Results.Json(new { terminal = user["terminal"], menuTree = data["menuTree"] }) : Results.Text("Wrong user name or password", statusCode: 401));

        app.MapPost("/replicate", (JsonObject r) => new
        {
            items = Newer(r, "items", S(r, "type") == "Item"),
            customers = Newer(r, "customers", S(r, "type") != "Item"),
            vendors = Newer(r, "vendors", S(r, "type") != "Item")
        });

        // By barcode: the barcode's variant, and no id.
        app.MapPost("/lookup", (JsonObject r) =>
        {
            string type = S(r, "type"), id = S(r, "id") ?? "";
            var barcode = All("items").SelectMany(i => i["barcodes"].AsArray()).FirstOrDefault(b => id == "" && S(b, "code") == S(r, "barcode"));
            var record = barcode?.Parent.Parent ?? All(type.ToLower() + "s").FirstOrDefault(x => id != "" && S(x, "id") == id);
            var fields = data["cardViews"][S(r, "cardView") ?? ""]?.AsArray().Select(f => (string)f)
                ?? record?.AsObject().Where(p => p.Value is JsonValue && p.Key != "version").Select(p => p.Key);
            return record == null ? Results.Text($"{type} {id}{S(r, "barcode")} not found", statusCode: 404)
                : Results.Json(new { id, variantCode = barcode?["variantCode"], lines = fields.Select(f => new { caption = f, value = record[f]?.ToString() }) });
        });

        app.MapPost("/co/headers", (JsonObject r) => All("orders").Where(o => S(o, "storeNo") == S(r, "storeNo"))
            .Select(o => new { id = S(o, "id"), noOfLines = o["lines"].AsArray().Count }));

        app.MapPost("/co/lines", (JsonObject r) =>
        {
            var orders = All("orders").Where(o => S(o, "id") == S(r, "orderNo")).ToList();
            orders.ForEach(o => o["lockedBy"] = S(r, "terminalNo"));
            return new { lines = orders.SelectMany(o => o["lines"].AsArray()), printLabel = S(data["stores"], S(r, "storeNo")) ?? "NoLabelPrint" };
        });

        app.MapPost("/co/printlabels", (JsonObject r) => Enumerable.Range(0, (int)r["noOfLablesToPrint"])
            .Select(_ => new { documentId = S(r, "documentId"), boxNumber = $"BOX{++box:D4}" }).ToList());

        app.MapPost("/co/unlock", (JsonObject r) =>
        {
            All("orders").Where(o => S(o, "lockedBy") == S(r, "terminalNo")).ToList().ForEach(o => o.AsObject().Remove("lockedBy"));
            return All("users").Any(u => S(u["terminal"], "id") == S(r, "terminalNo"));
        });

        return app;
    }
}
