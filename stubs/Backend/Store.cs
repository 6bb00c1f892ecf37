// Stands in for the bank's data stores: the in-memory state of the backend stand-in (seeded from seed.json) and the helpers every route uses.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend;

/// <summary>
/// An error answer as the app's ApiClient reads it: a non-2xx status whose body (plain text, or
/// JSON where the app parses one) becomes the message of the app's ApiException.
/// </summary>
public sealed class ApiError(int status, string code, JsonNode json = null) : Exception(code)
{
    public int Status { get; } = status;
    public JsonNode Json { get; } = json;
}

public static class Store
{
    public static readonly JsonNodeOptions CaseInsensitive = new() { PropertyNameCaseInsensitive = true };

    /// <summary>The whole state: the seed, changed in place by the requests.</summary>
    public static JsonObject Db { get; private set; }

    public static readonly SemaphoreSlim Gate = new(1, 1);

    public static void Load()
    {
        using var stream = typeof(Store).Assembly.GetManifestResourceStream("seed.json");
        Db = JsonNode.Parse(stream, CaseInsensitive)!.AsObject();
        Dates(Db);
    }

    /// <summary>Seed dates are written relative to today ("@today-3", "@today+45") so the data stays current.</summary>
    private static void Dates(JsonNode node)
    {
        foreach (var child in (node is JsonObject o ? o.Select(p => p.Value) : node.AsArray()).ToList())
        {
            if (child is JsonValue v && v.ToString() is var text && text.StartsWith("@today"))
            {
                v.ReplaceWith(Now(text.Length > 6 ? int.Parse(text[6..], CultureInfo.InvariantCulture) : 0));
            }
            else if (child is JsonObject or JsonArray)
            {
                Dates(child);
            }
        }
    }

    public static JsonArray List(this JsonNode node, string name)
    {
        if (node[name] is not JsonArray list)
        {
            list = new JsonArray();
            node[name] = list;
        }

        return list;
    }

    public static IEnumerable<JsonObject> Items(this JsonNode node, string name) => node.List(name).OfType<JsonObject>();

    public static string Str(this JsonNode node, string name) => node?[name] is JsonValue v ? v.ToString() : null;

    public static decimal Dec(this JsonNode node, string name) =>
        decimal.TryParse(node.Str(name), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0m;

    public static int Int(this JsonNode node, string name) => (int)node.Dec(name);

    public static bool Bool(this JsonNode node, string name) => bool.TryParse(node.Str(name), out var b) && b;

    public static JsonNode Copy(this JsonNode node) => node?.DeepClone();

    public static string NewId() => Guid.NewGuid().ToString();

    public static string Now(int addDays = 0) => DateTime.Now.AddDays(addDays).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    public static JsonObject Money(decimal amount, string currency = "AED") => new() { ["Amount"] = amount, ["Currency"] = currency };

    public static ApiError Fail(string code, int status = 400) => new(status, code);

    /// <summary>UAE mobile numbers are compared on their last 8 digits, in whatever form the app sends them.</summary>
    public static string PhoneKey(string phone)
    {
        var digits = new string((phone ?? string.Empty).Where(char.IsDigit).ToArray());
        return digits.Length > 8 ? digits[^8..] : digits;
    }

    public static JsonObject UserById(string id) => Db.Items("users").FirstOrDefault(u => u["profile"].Str("Id") == id);

    public static JsonObject UserByPhone(string phone) =>
        string.IsNullOrWhiteSpace(phone) ? null : Db.Items("users").FirstOrDefault(u => PhoneKey(u["profile"].Str("PhoneNumber")) == PhoneKey(phone));

    public static JsonObject CardByNumber(string number) =>
        Db.Items("cards").FirstOrDefault(c => c.Str("number") == new string((number ?? "").Where(char.IsDigit).ToArray()));

    public static JsonObject Card(this JsonObject user) => CardByNumber(user.Str("cardNumber"));

    /// <summary>The card of a holder known by phone number: a user's, or one the bank issued to a holder not (yet) using the app.</summary>
    public static JsonObject CardByPhone(string phone) =>
        UserByPhone(phone)?.Card() ?? Db.Items("cards").FirstOrDefault(c => c["holder"] != null && PhoneKey(c["holder"].Str("mobile")) == PhoneKey(phone) && !string.IsNullOrWhiteSpace(phone));

    public static JsonObject Profile(this JsonObject user) => user["profile"].AsObject();

    public static string Id(this JsonObject user) => user["profile"].Str("Id");

    /// <summary>The signed-in user of a request: the one its bearer access token was issued to.</summary>
    public static JsonObject User(this HttpContext ctx)
    {
        var header = ctx.Request.Headers.Authorization.ToString();
        if (string.IsNullOrWhiteSpace(header))
        {
            header = ctx.Request.Headers.Select(h => h.Value.ToString())
                .FirstOrDefault(v => v.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
        }

        var token = header.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : null;
        var userId = SignIn.UserOfAccessToken(token);
        return UserById(userId) ?? throw Fail("Unauthorized", 401);
    }

    /// <summary>Takes an amount off the card of the user and records the charge in its transactions.</summary>
    public static void Debit(JsonObject user, decimal amount, string merchant)
    {
        var card = user.Card();
        if (amount <= 0)
        {
            throw Fail("InvalidAmount");
        }

        if (card.Str("status") != "Active")
        {
            throw Fail("UnblockYourCard");
        }

        if (card.Dec("balance") < amount)
        {
            throw Fail("InsufficientBalance");
        }

        card["balance"] = card.Dec("balance") - amount;
        AddTransaction(card, merchant, amount, isCharge: true);
    }

    /// <summary>Puts an amount on a card and records the credit in its transactions.</summary>
    public static void Credit(JsonObject card, decimal amount, string merchant)
    {
        card["balance"] = card.Dec("balance") + amount;
        AddTransaction(card, merchant, amount, isCharge: false);
    }

    private static void AddTransaction(JsonObject card, string merchant, decimal amount, bool isCharge)
    {
        card.List("transactions").Insert(0, new JsonObject
        {
            ["MerchantName"] = merchant,
            ["Amount"] = Money(amount, card.Str("currency")),
            ["Date"] = Now(),
            ["IsCharge"] = isCharge,
        });
    }

    public static async Task<JsonObject> Body(this HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? new JsonObject(CaseInsensitive) : JsonNode.Parse(text, CaseInsensitive) as JsonObject ?? new JsonObject(CaseInsensitive);
    }

    public static IResult Json(JsonNode node) => Results.Content(node?.ToJsonString() ?? "null", "application/json");

    public static IResult Text(string text) => Results.Text(text ?? string.Empty, "text/plain");

    /// <summary>Newest first, one page of the list (pages count from 1; 0 is read as 1).</summary>
    public static JsonArray Page(IEnumerable<JsonNode> items, int page, int size) =>
        new(items.Skip(Math.Max(page - 1, 0) * size).Take(size).Select(i => i.Copy()).ToArray());
}
