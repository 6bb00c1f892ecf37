// Stands in for the bank's content services and CDN: supported languages and their translation files, dashboard sections and quick actions, security-SMS content, feature videos and the spin-the-wheel animation.
using System.Text.Json.Nodes;
using System.Xml.Linq;
using static Backend.Store;

namespace Backend;

public static class Content
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/multi-language/v1/supported-languages", () => Json(new JsonArray(Db["languages"].AsObject().Select(l => l.Value["language"].Copy()).ToArray())));

        // Translation files, written as .resx from the language's texts: e.g. /cdn/lang-resource-files/ar.strings.resx.
        app.MapGet("/cdn/lang-resource-files/{file}", (string file) =>
        {
            var parts = file.Split('.');
            var texts = parts.Length == 3 && parts[2] == "resx" ? Db["languages"][parts[0]]?[parts[1]] as JsonObject : null;
            if (texts == null)
            {
                return Results.NotFound();
            }

            var resx = new XElement("root", texts.Select(t => new XElement("data",
                new XAttribute("name", t.Key),
                new XAttribute(XNamespace.Xml + "space", "preserve"),
                new XElement("value", t.Value?.ToString()))));
            return Results.Content(new XDocument(new XDeclaration("1.0", "utf-8", null), resx).ToString(), "application/xml");
        });

        app.MapGet("/Dashboard/v1/sections", (HttpContext ctx) =>
        {
            var user = ctx.User();
            var active = user.List("subscriptions").Select(id => id?.ToString()).ToHashSet();
            return Json(new JsonObject
            {
                ["subscription"] = new JsonObject
                {
                    ["details"] = new JsonArray(Db.Items("subscriptions").Select(s =>
                    {
                        var copy = s.Copy().AsObject();
                        copy["IsActive"] = active.Contains(s.Str("Id"));
                        return (JsonNode)copy;
                    }).ToArray()),
                },
                ["quickAction"] = new JsonObject
                {
                    ["isActive"] = user.Profile().Bool("ShowQuickActions"),
                    ["details"] = Db["quickActions"].Copy(),
                },
            });
        });

        app.MapGet("/ui/v1/security-sms-awareness", () => Json(SecuritySms("awareness")));
        app.MapGet("/ui/v1/security-sms-migration", () => Json(SecuritySms("migration")));

        app.MapGet("/lookup/v1/multimedia", (string feature) =>
            Json(new JsonArray(Db.Items("multimedia").Where(m => feature == null || m.Str("FeatureId") == feature || m.Str("FeatureName") == feature).Select(m => m.Copy()).ToArray())));

        // The spin-the-wheel animation, whose art is missing: a blank placeholder GIF.
        app.MapGet("/cdn/promo/spin.gif", () => Results.Bytes(BlankGif(), "image/gif"));
    }

    /// <summary>A blank 1x1 animated GIF: two white frames of 0.25 s each, looping forever (NETSCAPE2.0 count 0).</summary>
    private static byte[] BlankGif()
    {
        var gif = new List<byte>();
        gif.AddRange("GIF89a"u8.ToArray());
        gif.AddRange(new byte[] { 1, 0, 1, 0, 0x80, 0, 0, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
        gif.AddRange(new byte[] { 0x21, 0xFF, 11 }.Concat("NETSCAPE2.0"u8.ToArray()).Concat(new byte[] { 3, 1, 0, 0, 0 }));
        for (var frame = 0; frame < 2; frame++)
        {
            // Graphic control (delay 25/100 s), image descriptor, then the LZW data of the one pixel: clear, 0, end.
            gif.AddRange(new byte[] { 0x21, 0xF9, 4, 0, 25, 0, 0, 0 });
            gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0 });
            gif.AddRange(new byte[] { 2, 2, 0x44, 1, 0 });
        }
        gif.Add(0x3B);
        return gif.ToArray();
    }

    private static JsonObject SecuritySms(string kind)
    {
        var subscription = Db.Items("subscriptions").First(s => s.Str("Code") == "T");
        return new JsonObject
        {
            ["Videos"] = Db["videos"]["securitySms"][kind].Copy(),
            ["Amount"] = Money(subscription.Dec("Fee")),
            ["Content"] = new JsonObject
            {
                ["Title"] = subscription.Str("Title"),
                ["Description"] = subscription.Str("FullDescription"),
                ["Features"] = subscription["Features"].Copy(),
            },
        };
    }
}
