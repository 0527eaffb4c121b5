// Stand-in for the POS server that the cashier talks to (the real one, setting HttpUrl, cannot be
// had here). It listens on http://127.0.0.1:8668 and keeps its data in memory, loaded at start
// from seed.json beside it, whose times "-N hh:mm:ss" are N days before the day it starts. It
// really filters, pages, joins and adds. Every reply is JSON with code (200 = success) and msg.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject();
int nextId = 1000;
Walk(seed, row =>
{
    foreach (var (key, value) in row.ToList())
    {
        var relative = Regex.Match(value is JsonValue ? S(value) : "", @"^(-?\d+) (\d\d:\d\d:\d\d)$");
        if (key.EndsWith("Time") && relative.Success)
        {
            row[key] = DateTime.Today.AddDays(int.Parse(relative.Groups[1].Value)).ToString("yyyy-MM-dd ") + relative.Groups[2].Value;
        }
    }
    row["id"] ??= ++nextId;
});
List<JsonObject> Table(string name) => seed[name]!.AsArray().Select(row => row!.AsObject()).ToList();
var users = Table("users");
var stores = Table("stores");
var goods = Table("goods");
var storage = Table("storage");
var bills = Table("bills");
var sync = new object();

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls("http://127.0.0.1:8668");
var app = builder.Build();

JsonObject? Goods(string barcode) => goods.FirstOrDefault(g => S(g["barcode"]) == barcode);
string StoreName(JsonNode? storesId) => S(stores.FirstOrDefault(s => S(s["id"]) == S(storesId))?["name"]);
string EmployeeName(JsonObject receipt) => S(users.FirstOrDefault(u => S(u["id"]) == S(receipt["employeesId"]))?["employeeName"]);
JsonObject? Bill(string? id) => bills.FirstOrDefault(b => S(b["id"]) == id);

app.MapPost("/login", async (HttpRequest req) =>
{
    var form = await req.ReadFormAsync();
    var user = users.FirstOrDefault(u => S(u["account"]) == form["account"] && S(u["pwd"]) == form["pwd"]);
    return user == null
        ? Reply(500, "账号或密码错误")
        : Reply(200, "登录成功", new JsonObject { ["data"] = Pick(user, "id", "storesId", "account", "pwd", "integral", "name", "storesType", "phone", "cityId", "detailAddress") });
});

app.MapGet("/goods/getGoodsByBarcode", (HttpRequest req) =>
{
    var found = Goods(req.Query["barcode"]!);
    return found == null ? Reply(500, "商品不存在") : Reply(200, "", new JsonObject { ["data"] = found.DeepClone() });
});

app.MapGet("/storage/query", (HttpRequest req) =>
{
    string? text = req.Query["strCommon"];
    lock (sync)
    {
        var rows = storage
            .Where(r => S(r["storesId"]) == req.Query["storesId"])
            .Where(r => string.IsNullOrEmpty(text) || S(r["indent"]).Contains(text) || EmployeeName(r).Contains(text)
                || Lines(r).Any(line => S(Goods(S(line["barcode"]))?["name"]).Contains(text)))
            .OrderByDescending(r => S(r["createTime"])).ThenByDescending(r => (int)r["id"]!)
            .Select(r =>
            {
                var row = Pick(r, "id", "indent", "voucher", "isverify", "createTime", "remark", "storesId", "supplier", "supplierId", "verifier");
                row["employees"] = EmployeeName(r);
                row["total_prices"] = Money(Lines(r).Sum(line => D(line["num"]) * D(line["purchase_price"])));
                row["putin_strageimage"] = string.Join("@", r["images"]!.AsArray().Select(name => $"http://{req.Host}/images/{name}"));
                row["stores"] = StoreName(r["storesId"]);
                return row;
            });
        return Page(rows, req);
    }
});

app.MapGet("/storage/queryDetail", (HttpRequest req) =>
{
    lock (sync)
    {
        var receipt = storage.FirstOrDefault(r => S(r["id"]) == req.Query["putin_storageId"]);
        var rows = (receipt == null ? [] : Lines(receipt))
            .Select(line => (line, goods: Goods(S(line["barcode"]))!))
            .Where(l => Has(l.line["barcode"], req.Query["strCommon"]) || Has(l.goods["name"], req.Query["strCommon"]))
            .Select(l =>
            {
                var row = Pick(l.line, "id", "barcode", "num", "purchase_price");
                row["commodity"] = S(l.goods["name"]);
                row["item_price"] = Money(D(l.line["num"]) * D(l.line["purchase_price"]));
                foreach (var key in new[] { "supplier", "unit", "specifications", "model" })
                {
                    row[key] = l.goods[key]!.DeepClone();
                }
                return row;
            });
        return Page(rows, req);
    }
});

app.MapPost("/storage/add", async (HttpRequest req) =>
{
    var body = JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync())!.AsObject();
    var lines = body["details"]?.AsArray().Select(line => line!.AsObject()).ToList() ?? [];
    if (lines.Count == 0)
    {
        return Reply(500, "入库单没有商品");
    }
    foreach (var line in lines)
    {
        if (Goods(S(line["barcode"])) == null)
        {
            return Reply(500, $"商品条码 {S(line["barcode"])} 不存在");
        }
        if (!decimal.TryParse(S(line["num"]), CultureInfo.InvariantCulture, out _) || !decimal.TryParse(S(line["purchase_price"]), CultureInfo.InvariantCulture, out _))
        {
            return Reply(500, $"商品条码 {S(line["barcode"])} 的数量或进价有误");
        }
    }
    lock (sync)
    {
        var now = DateTime.Now;
        var receipt = Pick(body, "voucher", "employeesId", "storesId", "supplier", "remark");
        receipt["id"] = ++nextId;
        receipt["indent"] = $"RK{storage.Count + 1:0000}";
        receipt["isverify"] = 1;
        receipt["createTime"] = now.ToString("yyyy-MM-dd HH:mm:ss");
        receipt["supplierId"] = "";
        receipt["verifier"] = "";
        receipt["images"] = new JsonArray();
        receipt["details"] = new JsonArray(lines.Select(line =>
        {
            var stored = Pick(line, "barcode", "num", "purchase_price");
            stored["id"] = ++nextId;
            return (JsonNode?)stored;
        }).ToArray());
        storage.Add(receipt);
        return Reply(200, "保存成功", new JsonObject { ["data"] = Pick(receipt, "id", "indent") });
    }
});

app.MapGet("/cashierCashTransferPayment/getCashTransferPaymentList", (HttpRequest req) =>
{
    string? status = req.Query["status"], begin = req.Query["createTimeBegin"], end = req.Query["createTimeEnd"];
    var rows = bills
        .Where(b => S(b["storesId"]) == req.Query["storesId"])
        .Where(b => string.IsNullOrEmpty(status) || S(b["state"]) == status)
        .Where(b => string.IsNullOrEmpty(begin) || string.CompareOrdinal(S(b["createTime"]), begin) >= 0)
        .Where(b => string.IsNullOrEmpty(end) || string.CompareOrdinal(S(b["createTime"]), end) < 0)
        .Where(b => Has(b["unionPayno"], req.Query["tradeNo"]));
    if (req.Query["order"] == "desc")
    {
        rows = rows.OrderByDescending(b => S(b["createTime"]));
    }
    return Page(rows.Select(b =>
    {
        var row = Pick(b, "id", "unionPayno", "cashPaytoweb", "totalMoney", "mainMoney", "viceMoney", "name", "state", "payTime", "createTime");
        row["totalCount"] = b["orders"]!.AsArray().Count;
        return row;
    }), req);
});

app.MapGet("/cashierCashTransferPayment/getCashTransferPaymentMerchantsList", (HttpRequest req) =>
{
    var bill = Bill(req.Query["cashtransferpaymentId"]);
    var rows = (bill == null ? [] : Lines(bill, "merchants")).Select(m =>
    {
        var row = Pick(m, "id", "merchants", "merchantsMoney", "supplierName", "supplierId", "createTime");
        row["storesId"] = S(bill!["storesId"]);
        row["storesName"] = StoreName(bill["storesId"]);
        return (JsonNode?)row;
    }).ToArray();
    return Reply(200, "", new JsonObject { ["total"] = rows.Length, ["data"] = new JsonArray(rows) });
});

app.MapGet("/cashierCashTransferPayment/getCashTransferPaymentCashierOrderList", (HttpRequest req) =>
{
    var bill = Bill(req.Query["cashtransferpaymentId"]);
    var rows = (bill == null ? [] : Lines(bill, "orders"))
        .Where(o => Has(o["tradeNo"], req.Query["tradeNo"]) && Has(o["memberPhone"], req.Query["memberPhone"]))
        .Select(o =>
        {
            var row = Pick(o, "id", "tradeNo", "memberName", "memberPhone", "shouldMoney", "actualMoney", "fallbackMoney", "discountMoney", "salesNum",
                "returnTotalNum", "returnMoney", "payMethod", "payTime", "status", "orderType", "totalPurchasePrice", "createTime");
            row["unionNo"] = S(bill!["unionPayno"]);
            return row;
        });
    return Page(rows, req);
});

app.MapGet("/cashierOrder/getCashierOrderDetailList", (HttpRequest req) =>
{
    var order = bills.SelectMany(b => Lines(b, "orders")).FirstOrDefault(o => S(o["id"]) == req.Query["orderId"]);
    var rows = (order == null ? [] : Lines(order)).Select(line =>
    {
        var item = Goods(S(line["barcode"]))!;
        var row = Pick(line, "id", "barcode", "commodityNum", "price", "returnCommodityNum");
        row["commodityId"] = S(item["id"]);
        row["commodityName"] = S(item["name"]);
        row["totalPrice"] = Money(D(line["commodityNum"]) * D(line["price"]));
        row["orderId"] = S(order!["id"]);
        row["createTime"] = S(order["createTime"]);
        foreach (var key in new[] { "unit", "specifications", "supplier", "model", "memberPrice", "retailPrice", "purchasePrice" })
        {
            row[key] = item[key]!.DeepClone();
        }
        return row;
    });
    return Page(rows, req);
});

app.MapGet("/images/{name}", (string name) =>
{
    var path = Path.Combine(AppContext.BaseDirectory, "images", Path.GetFileName(name));
    return File.Exists(path) ? Results.File(path, "image/png") : Results.NotFound();
});

app.Run();

static IEnumerable<JsonObject> Lines(JsonObject row, string key = "details") => row[key]!.AsArray().Select(line => line!.AsObject());

static void Walk(JsonNode? node, Action<JsonObject> visit)
{
    if (node is JsonObject row)
    {
        visit(row);
        foreach (var (_, value) in row.ToList())
        {
            Walk(value, visit);
        }
    }
    else if (node is JsonArray list)
    {
        foreach (var item in list)
        {
            Walk(item, visit);
        }
    }
}

static string S(JsonNode? node) => node?.ToString() ?? "";

static decimal D(JsonNode? node) => decimal.Parse(S(node), CultureInfo.InvariantCulture);

static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

static bool Has(JsonNode? node, string? part) => string.IsNullOrEmpty(part) || S(node).Contains(part);

static JsonObject Pick(JsonObject source, params string[] keys)
{
    var row = new JsonObject();
    foreach (var key in keys)
    {
        row[key] = source[key]?.DeepClone();
    }
    return row;
}

static IResult Reply(int code, string msg, JsonObject? reply = null)
{
    reply ??= new JsonObject();
    reply["code"] = code;
    reply["msg"] = msg;
    return Results.Content(reply.ToJsonString(), "application/json; charset=utf-8");
}

static IResult Page(IEnumerable<JsonObject> rows, HttpRequest req)
{
    var all = rows.ToList();
    var offset = int.TryParse(req.Query["offset"], out var o) ? Math.Max(o, 0) : 0;
    var limit = int.TryParse(req.Query["limit"], out var l) ? l : all.Count;
    return Reply(200, "", new JsonObject { ["total"] = all.Count, ["rows"] = new JsonArray(all.Skip(offset).Take(limit).Select(row => (JsonNode?)row).ToArray()) });
}
