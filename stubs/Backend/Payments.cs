// Stands in for the bank's payment services: bill payments and NOL card top-ups, mobile recharge, donations and buy now pay later (store).
using System.Globalization;
using System.Text.Json.Nodes;
using static Backend.Store;

namespace Backend;

/// <summary>
/// Registers minimal-API routes for donations, bill payments (NOL card top-ups included), mobile
/// recharge and a buy-now-pay-later store. The routes answer from catalogues in the shared Db and
/// keep each user's billers, payments, recharge beneficiaries, renewals and order inside that
/// user's JSON object. Both payment routes go through Pay, which first asks Amount for a package
/// price, an entered amount or the amount due, checked against the biller's limits. Pay then passes
/// that amount plus the fee to Debit. Amounts due are computed by DueOn from a hash of the account
/// number rather than looked up anywhere.
/// </summary>
public static class Payments
{
    private const string NolProviderCode = "784000000000014";

    public static void Map(WebApplication app)
    {
        MapBills(app);
        MapRecharge(app);
        MapStore(app);

        app.MapGet("/donations/v1/campaigns", () => Json(Db["donations"]["campaigns"].Copy()));
        app.MapGet("/donations/v1/amounts", () => Json(new JsonObject { ["donationAmounts"] = Db["donations"]["amounts"].Copy() }));
        app.MapPost("/donations/v1", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var campaign = Db["donations"].Items("campaigns").FirstOrDefault(c => c.Int("id") == body.Int("campaignId")) ?? throw Fail("CampaignNotFound", 404);
            Debit(user, body.Dec("amount"), "Donation - " + campaign.Str("name"));
            return Json(new JsonObject
            {
                ["status"] = "Success",
                ["title"] = "Thank you",
                ["description"] = string.Format(CultureInfo.InvariantCulture, "Your donation of AED {0:0.00} to {1} was received.", body.Dec("amount"), campaign.Str("name")),
            });
        });
    }

    private static JsonObject Provider(int id) => Db["billPayments"].Items("providers").FirstOrDefault(p => p.Int("Id") == id);

    private static JsonObject Biller(JsonObject user, string billerId) =>
        user.Items("billers").FirstOrDefault(b => b.Str("BillerId") == billerId) ?? throw Fail("BillerNotFound", 404);

    /// <summary>What the provider says is due on an account: derived from the account number, as the provider's own books would be.</summary>
    private static decimal DueOn(string account) => 40m + Math.Abs(account.Aggregate(17, (h, c) => h * 31 + c)) % 36000 / 100m;

    private static void MapBills(WebApplication app)
    {
        var bills = Db["billPayments"];
        app.MapGet("/billpayment/v1/countries", () =>
            Json(new JsonArray(Db.Items("countries").Where(c => bills.List("countries").Any(x => x?.ToString() == c.Str("Code"))).Select(c => c.Copy()).ToArray())));

        app.MapGet("/billpayment/v1/categories/{countryCode}", (string countryCode) =>
            Json(new JsonArray(bills.Items("categories").Where(c => c.Str("country") == countryCode).Select(c => c.Copy()).ToArray())));

        app.MapGet("/billpayment/v1/providers/{countryCode}/{categoryId:int}", (string countryCode, int categoryId) =>
            Json(new JsonArray(bills.Items("providers").Where(p => p.Int("categoryId") == categoryId && p.Str("country") == countryCode).Select(p => p.Copy()).ToArray())));

        app.MapGet("/billpayment/v1/fields/{categoryId:int}/{providerId:int}", (int providerId, int? subProviderId) =>
            Json((Provider(subProviderId ?? providerId) ?? throw Fail("ProviderNotFound", 404))["fields"].Copy()));

        app.MapGet("/billpayment/v1/nol-fields", () =>
        {
            var nol = bills.Items("providers").First(p => p.Str("ProviderCode") == NolProviderCode);
            return Json(new JsonArray(nol.Items("fields").Select(f =>
            {
                var field = f.Copy().AsObject();
                field["ProviderLogoUrl"] = nol.Str("ProviderLogoUrl");
                field["ProviderName"] = nol.Str("Name");
                field["ProviderId"] = nol.Int("Id");
                field["CategoryId"] = nol.Int("categoryId");
                return (JsonNode)field;
            }).ToArray()));
        });

        app.MapGet("/billpayment/v1/user/billers", (HttpContext ctx, string providerCode) =>
            Json(new JsonArray(ctx.User().Items("billers").Where(b => string.IsNullOrEmpty(providerCode) || b.Str("ProviderCode") == providerCode).Select(b => b.Copy()).ToArray())));

        app.MapPost("/billpayment/v1/user/biller", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var provider = Provider(body.Int("providerId")) ?? throw Fail("ProviderNotFound", 404);
            var inputs = body.Items("fieldInputs").ToList();
            var fields = inputs.Select(i => new JsonObject
            {
                ["fieldName"] = provider.Items("fields").FirstOrDefault(f => f.Int("FieldId") == i.Int("fieldId"))?.Str("Name") ?? throw Fail("InvalidFieldValue"),
                ["fieldValue"] = i.Str("fieldValue"),
            }).ToList();
            if (fields.Count == 0)
            {
                throw Fail("InvalidFieldValue");
            }

            var account = fields[0].Str("fieldValue");
            if (user.Items("billers").Any(b => b.Str("ProviderCode") == provider.Str("ProviderCode") && b["Field"].Str("fieldValue") == account))
            {
                throw Fail("UserBillerExistsAlready");
            }

            var biller = new JsonObject
            {
                ["BillerId"] = NewId(),
                ["ProviderName"] = provider.Str("Name"),
                ["BillerType"] = bills.Items("categories").FirstOrDefault(c => c.Int("CategoryId") == body.Int("categoryId"))?.Str("CategoryName"),
                ["ProviderLogoUrl"] = provider.Str("ProviderLogoUrl"),
                ["NickName"] = body.Str("nickname"),
                ["Field"] = fields[0].Copy(),
                ["fields"] = new JsonArray(fields.ToArray<JsonNode>()),
                ["IsInquiryAvailable"] = provider.Bool("IsInquiryAvailable"),
                ["ProductDisplayType"] = provider.Str("productDisplayType"),
                ["Products"] = provider["products"].Copy() ?? new JsonArray(),
                ["ProviderCode"] = provider.Str("ProviderCode"),
                ["ProviderCurrency"] = provider.Str("currency"),
                ["ProviderMinAmount"] = provider.Dec("minAmount"),
                ["ProviderMaxAmount"] = provider.Dec("maxAmount"),
                ["categoryId"] = body.Int("categoryId"),
                ["fee"] = provider.Dec("fee"),
            };
            if (provider.Bool("IsInquiryAvailable"))
            {
                biller["AmountDue"] = Money(DueOn(account));
                biller["AmountDueStatus"] = "READY";
            }

            if (provider.Str("ProviderCode") == NolProviderCode)
            {
                biller["ProviderBalanceAmount"] = Money(DueOn(account) / 10m);
            }

            user.List("billers").Add(biller);
            return Json(biller.Copy());
        });

        app.MapDelete("/billpayment/v1/user/biller/{billerId}", (HttpContext ctx, string billerId) =>
        {
            var user = ctx.User();
            user.List("billers").Remove(Biller(user, billerId));
            return Results.Ok();
        });

        app.MapGet("/billpayment/v1/user/biller/fetch-amount-due/{billerId}", (HttpContext ctx, string billerId) =>
        {
            var biller = Biller(ctx.User(), billerId);
            if (!biller.Bool("IsInquiryAvailable"))
            {
                throw Fail("NoAmountDue");
            }

            return Json(Summary(biller, biller["AmountDue"].Dec("Amount")));
        });

        app.MapPost("/billpayment/v1/user/biller/bill-summary", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var biller = Biller(user, body.Str("billerId"));
            return Json(Summary(biller, Amount(biller, body)));
        });

        app.MapPost("/billpayment/v1/user/biller/process-payment", async Task<IResult> (HttpContext ctx) => Pay(ctx.User(), await ctx.Request.Body(), nolRoute: false));
        app.MapPost("/billpayment/v1/user/nol-payment", async Task<IResult> (HttpContext ctx) => Pay(ctx.User(), await ctx.Request.Body(), nolRoute: true));

        app.MapGet("/billpayment/v1/transactions", (HttpContext ctx, string providerCode, int? pageSize, int? pageNumber) =>
            Json(new JsonArray(Page(ctx.User().Items("billPayments").Where(t => string.IsNullOrEmpty(providerCode) || t.Str("providerCode") == providerCode), pageNumber ?? 1, pageSize ?? 10)
                .Select(t => (JsonNode)new JsonObject
                {
                    ["transactionId"] = t.Str("transactionId"),
                    ["nickName"] = t["detail"]["providerDetail"].Str("nickName"),
                    ["providerName"] = t["detail"]["providerDetail"].Str("providerName"),
                    ["paymentAmount"] = t["detail"]["totalAmount"].Copy(),
                    ["paymentDate"] = t["detail"].Str("paymentDate"),
                    ["status"] = t["detail"].Str("status"),
                }).ToArray())));

        app.MapGet("/billpayment/v1/transaction-detail/{transactionId}", (HttpContext ctx, string transactionId) =>
            Json((ctx.User().Items("billPayments").FirstOrDefault(t => t.Str("transactionId") == transactionId) ?? throw Fail("NoTransactionsFound", 404))["detail"].Copy()));
    }

    /// <summary>The amount to pay: a package's price, else what the user entered (within the provider's limits).</summary>
    private static decimal Amount(JsonObject biller, JsonObject body)
    {
        var product = biller.Items("Products").FirstOrDefault(p => p.Int("ProductId") == body.Int("productId") && body.Int("productId") != 0);
        var amount = product?["ProductAmount"].Dec("Amount") ?? body["toBePaidAmount"].Dec("Amount");
        if (amount <= 0 && biller.Bool("IsInquiryAvailable"))
        {
            // A biller with an inquiry is paid what the provider says is due, unless an amount is named.
            amount = biller["AmountDue"].Dec("Amount");
            if (amount <= 0)
            {
                throw Fail("NoAmountDue");
            }
        }

        if (amount <= 0 || amount < biller.Dec("ProviderMinAmount"))
        {
            throw Fail("InvalidAmount");
        }

        if (biller.Dec("ProviderMaxAmount") > 0 && amount > biller.Dec("ProviderMaxAmount"))
        {
            throw Fail("MaximumAllowedAmountPerTransactionExceeded");
        }

        if (biller.Bool("IsInquiryAvailable") && biller["AmountDue"].Dec("Amount") <= 0)
        {
            throw Fail("NoAmountDue");
        }

        return amount;
    }

    private static JsonObject Summary(JsonObject biller, decimal amount) => new()
    {
        ["billAmount"] = Money(biller.Bool("IsInquiryAvailable") ? biller["AmountDue"].Dec("Amount") : amount),
        ["providerCharge"] = Money(0m),
        ["toBePaidAmount"] = Money(amount),
        ["feeAmount"] = Money(biller.Dec("fee")),
        ["totalAmount"] = Money(amount + biller.Dec("fee")),
        ["nickName"] = biller.Str("NickName"),
        ["fields"] = biller["fields"].Copy(),
    };

    /// <summary>Pays a biller; a NOL card is topped up on either route: the NOL screens use nol-payment, "All bills" lists NOL cards with the other billers and pays them through process-payment.</summary>
    private static IResult Pay(JsonObject user, JsonObject body, bool nolRoute)
    {
        var biller = Biller(user, body.Str("billerId"));
        var nol = biller.Str("ProviderCode") == NolProviderCode;
        if (nolRoute && !nol)
        {
            throw Fail("InvalidFieldValue");
        }

        var amount = Amount(biller, body);
        Debit(user, amount + biller.Dec("fee"), $"{biller.Str("ProviderName")} - {biller.Str("NickName")}");
        if (biller.Bool("IsInquiryAvailable"))
        {
            var due = Math.Max(biller["AmountDue"].Dec("Amount") - amount, 0m);
            biller["AmountDue"] = Money(due);
            biller["AmountDueStatus"] = due == 0 ? "NOBILL" : "READY";
        }

        if (nol)
        {
            biller["ProviderBalanceAmount"] = Money(biller["ProviderBalanceAmount"].Dec("Amount") + amount);
        }

        biller["LastTransactionTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        user.List("billPayments").Insert(0, new JsonObject
        {
            ["transactionId"] = NewId(),
            ["providerCode"] = biller.Str("ProviderCode"),
            ["detail"] = new JsonObject
            {
                ["paymentDate"] = Now(),
                ["toBePaidAmount"] = Money(amount),
                ["feeAmount"] = Money(biller.Dec("fee")),
                ["totalAmount"] = Money(amount + biller.Dec("fee")),
                ["status"] = "Success",
                ["providerDetail"] = new JsonObject
                {
                    ["nickName"] = biller.Str("NickName"),
                    ["category"] = biller.Str("BillerType"),
                    ["providerName"] = biller.Str("ProviderName"),
                    ["fields"] = biller["fields"].Copy(),
                },
            },
        });
        return Json(new JsonObject
        {
            ["Status"] = "Success",
            ["DaysToProcessBill"] = nol ? 0 : 1,
            ["transactionResult"] = new JsonObject
            {
                ["status"] = "Success",
                ["title"] = "Payment successful",
                ["description"] = string.Format(CultureInfo.InvariantCulture, "AED {0:0.00} paid to {1}.", amount, biller.Str("ProviderName")),
            },
            ["successInfo"] = new JsonObject { ["video"] = Db["videos"]["billPayment"].Copy(), ["actionPoints"] = Db["billPayments"]["tips"].Copy() },
        });
    }

    private static JsonNode Mr => Db["mobileRecharge"];

    private static JsonObject RechargeProduct(string code) => Mr.Items("products").FirstOrDefault(p => p.Str("ProductCode") == code) ?? throw Fail("ProductNotFound", 404);

    private static JsonObject Operator(string code) => Mr.Items("operators").FirstOrDefault(o => o.Str("Code") == code);

    /// <summary>The operator of a number: the one named, else the one whose prefix the number has.</summary>
    private static JsonObject OperatorOf(string country, string phone, string code) =>
        Operator(code) ?? Mr.Items("operators").FirstOrDefault(o => o.Str("country") == country
            && o.List("prefixes").Any(p => Digits(phone, country).StartsWith(p?.ToString() ?? "-")));

    /// <summary>The national number: digits without the 00/+ and country prefix or trunk 0.</summary>
    private static string Digits(string phone, string country)
    {
        var digits = new string((phone ?? string.Empty).Where(char.IsDigit).ToArray()).TrimStart('0');
        var isd = Db.Items("countries").FirstOrDefault(c => c.Str("Code") == country)?.Str("IsdCode") ?? string.Empty;
        return digits.StartsWith(isd) && digits.Length > 10 ? digits[isd.Length..] : digits;
    }

    private static JsonObject RechargeBeneficiary(JsonObject user, string id) =>
        user.Items("mrBeneficiaries").FirstOrDefault(b => b.Str("BeneficiaryId") == id) ?? throw Fail("BeneficiaryNotFound", 404);

    private static decimal RechargeFee(JsonObject product) => product.Dec("fee");

    private static JsonNode PublicProduct(JsonObject product, JsonObject user = null, string beneficiaryId = null)
    {
        var copy = product.Copy().AsObject();
        copy["hasActiveRenewal"] = user != null && user.Items("autoRenewals").Any(r => r.Str("beneficiaryId") == beneficiaryId && r.Str("productCode") == product.Str("ProductCode") && r.Str("status") == "Active");
        return copy;
    }

    private static JsonArray Products(IEnumerable<JsonObject> products, JsonObject user = null, string beneficiaryId = null) =>
        new(products.Select(p => PublicProduct(p, user, beneficiaryId)).ToArray());

    /// <summary>Mobile recharge: beneficiaries by operator, operator products, and recharges paid from the card.</summary>
    private static void MapRecharge(WebApplication app)
    {
        const string root = "/mobilerecharge/v1";
        app.MapGet(root + "/countries", () => Json(new JsonArray(Db.Items("countries").Where(c => Mr.List("countries").Any(x => x?.ToString() == c.Str("Code"))).Select(c => c.Copy()).ToArray())));
        app.MapGet(root + "/countries/{countryCode}/operators", (string countryCode) =>
            Json(new JsonArray(Mr.Items("operators").Where(o => o.Str("country") == countryCode.ToUpperInvariant()).Select(o => o.Copy()).ToArray())));
        app.MapGet(root + "/promotion", () => Json(new JsonObject { ["PromotionImageUrl"] = Mr.Str("promotionImageUrl") }));

        app.MapPost(root + "/beneficiaries/check", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            CheckRechargeNumber(user, body.Str("CountryCode2"), body.Str("PhoneNumber"), null);
            return Text("true");
        });

        app.MapPost(root + "/beneficiaries", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var details = (await ctx.Request.Body())["Beneficiary"] ?? throw Fail("InvalidPhoneNumber");
            var country = details.Str("countryCode")?.ToUpperInvariant() ?? "AE";
            var op = CheckRechargeNumber(user, country, details.Str("PhoneNumber"), details.Str("SelectedProviderCode"));
            var beneficiary = new JsonObject
            {
                ["BeneficiaryId"] = NewId(),
                ["FullName"] = details.Str("FullName"),
                ["PhoneNumber"] = details.Str("PhoneNumber"),
                ["RechargeType"] = details.Str("RechargeType") ?? (country == "AE" ? "Local" : "International"),
                ["CountryCode"] = country,
                ["ProviderName"] = op.Str("Name"),
                ["ProviderLogo"] = op.Str("LogoUrl"),
                ["Status"] = "Active",
                ["providerCode"] = op.Str("Code"),
            };
            user.List("mrBeneficiaries").Add(beneficiary);
            return Json(beneficiary.Copy());
        });

        app.MapDelete(root + "/beneficiaries/{beneficiaryId}", (HttpContext ctx, string beneficiaryId) =>
        {
            var user = ctx.User();
            user.List("mrBeneficiaries").Remove(RechargeBeneficiary(user, beneficiaryId));
            return Results.Ok();
        });

        app.MapGet(root + "/users/{userId}/beneficiaries", (HttpContext ctx, string rechargeType) =>
            Json(new JsonArray(ctx.User().Items("mrBeneficiaries").Where(b => string.IsNullOrEmpty(rechargeType) || b.Str("RechargeType") == rechargeType).Select(b => b.Copy()).ToArray())));

        app.MapGet(root + "/beneficiaries/{beneficiaryId}/products", (HttpContext ctx, string beneficiaryId, string productType) =>
        {
            var user = ctx.User();
            var beneficiary = RechargeBeneficiary(user, beneficiaryId);
            return Json(Products(Mr.Items("products").Where(p => p.Str("ProviderCode") == beneficiary.Str("providerCode") && (string.IsNullOrEmpty(productType) || p.Str("ProductType") == productType)), user, beneficiaryId));
        });

        app.MapGet("/mobilerecharge/v2/beneficiaries/{beneficiaryId}/products", (HttpContext ctx, string beneficiaryId, int? pageNumber) =>
        {
            var user = ctx.User();
            var beneficiary = RechargeBeneficiary(user, beneficiaryId);
            return Json(new JsonArray(Page(Products(Mr.Items("products").Where(p => p.Str("ProviderCode") == beneficiary.Str("providerCode")), user, beneficiaryId), pageNumber ?? 1, 10).ToArray()));
        });

        app.MapGet(root + "/calling-cards/products", (string operatorName) =>
            Json(Products(Mr.Items("products").Where(p => p.Str("ProductType") == "CallingCard" && p.Str("Region") != "Local" && (string.IsNullOrEmpty(operatorName) || p.Str("OperatorName") == operatorName)))));
        app.MapGet(root + "/calling-cards/local/products", () =>
            Json(Products(Mr.Items("products").Where(p => p.Str("ProductType") == "CallingCard" && p.Str("Region") == "Local"))));

        app.MapGet(root + "/products/{productCode}/estimates", (string productCode) =>
        {
            var product = RechargeProduct(productCode);
            return Json(new JsonObject
            {
                ["ProductCode"] = productCode,
                ["CustomerFee"] = Money(RechargeFee(product)),
                ["ReceiveAmount"] = product["ReceiveAmount"].Copy(),
                ["TotalSendAmount"] = Money(product["SendAmount"].Dec("Amount") + RechargeFee(product)),
            });
        });

        app.MapGet(root + "/products/{productCode}/transaction-details", (string productCode) =>
        {
            var product = RechargeProduct(productCode);
            var send = product["SendAmount"].Dec("Amount");
            return Json(new JsonObject
            {
                ["sendValue"] = Money(send),
                ["feeValue"] = Money(RechargeFee(product)),
                ["receiveValue"] = product["ReceiveAmount"].Copy(),
                ["totalValue"] = Money(send + RechargeFee(product)),
                ["product"] = PublicProduct(product),
                ["renewalInfo"] = new JsonObject
                {
                    ["isEligibleForRenewal"] = product.Bool("renewable"),
                    ["validity"] = product.Str("Validity"),
                    ["renewalDate"] = Now(product.Int("validityDays")),
                    ["renewalVideo"] = Db["videos"]["autoRenewal"].Copy(),
                },
            });
        });

        app.MapPost(root + "/recharges", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var product = RechargeProduct(body.Str("productCode"));
            var callingCard = product.Str("ProductType") == "CallingCard";
            var beneficiary = callingCard ? null : RechargeBeneficiary(user, body.Str("beneficiaryId"));
            if (beneficiary != null && beneficiary.Str("providerCode") != product.Str("ProviderCode"))
            {
                throw Fail("InvalidFieldValue");
            }

            var send = product["SendAmount"].Dec("Amount");
            var month = user.Items("mobileRecharges").Where(r => DateTime.Parse(r.Str("Date"), CultureInfo.InvariantCulture).Month == DateTime.Now.Month).Sum(r => r["RechargeAmount"].Dec("Amount"));
            if (month + send > Mr.Dec("monthlyLimit"))
            {
                throw Fail("RechargeAmountMonthlyLimitReached");
            }

            var type = callingCard ? (product.Str("Region") == "Local" ? "LocalCallingCards" : "CallingCards") : beneficiary.Str("RechargeType");
            Debit(user, send + RechargeFee(product), $"{product.Str("OperatorName")} {(callingCard ? "calling card" : "recharge")} {beneficiary?.Str("PhoneNumber")}".Trim());
            var pin = callingCard ? string.Concat(Enumerable.Range(0, 4).Select(_ => System.Security.Cryptography.RandomNumberGenerator.GetInt32(1000, 10000))) : null;
            user.List("mobileRecharges").Insert(0, new JsonObject
            {
                ["Id"] = NewId(),
                ["BeneficiaryFullName"] = beneficiary?.Str("FullName"),
                ["RechargeAmount"] = Money(send),
                ["FeeAmount"] = Money(RechargeFee(product)),
                ["TotalAmount"] = Money(send + RechargeFee(product)),
                ["ReceiveAmount"] = product["ReceiveAmount"].Copy(),
                ["RechargeType"] = type,
                ["Operator"] = product.Str("OperatorName"),
                ["MobileNumber"] = beneficiary?.Str("PhoneNumber"),
                ["SecretCode"] = pin,
                ["Date"] = Now(),
                ["Status"] = "Successful",
                ["Remarks"] = product.Str("DisplayName"),
                ["beneficiaryId"] = beneficiary?.Str("BeneficiaryId"),
            });
            if (body.Bool("isAutoRenewalEnabled") && product.Bool("renewable") && beneficiary != null)
            {
                SetRenewal(user, beneficiary.Str("BeneficiaryId"), product.Str("ProductCode"), true);
            }

            return Json(new JsonObject { ["Status"] = "Successful", ["PinNumber"] = pin, ["Remarks"] = product.Str("DisplayName"), ["CustomerCareNumber"] = product.Str("CustomerCareNumber") });
        });

        app.MapGet(root + "/users/{userId}/recharges", (HttpContext ctx, int? page, int? size) => Json(Page(ctx.User().List("mobileRecharges"), page ?? 1, size ?? 20)));
        app.MapGet(root + "/recharges/{rechargeId}", (HttpContext ctx, string rechargeId) =>
            Json((ctx.User().Items("mobileRecharges").FirstOrDefault(r => r.Str("Id") == rechargeId) ?? throw Fail("NoTransactionsFound", 404)).Copy()));

        app.MapGet(root + "/beneficiaries/{beneficiaryId}/last-recharge-status", (HttpContext ctx, string beneficiaryId) =>
        {
            var user = ctx.User();
            var beneficiary = RechargeBeneficiary(user, beneficiaryId);
            return Json(new JsonObject { ["requiresBeneficiaryModification"] = Operator(beneficiary.Str("providerCode")) == null });
        });

        app.MapGet(root + "/auto-renewal/bundles", (HttpContext ctx) =>
        {
            var user = ctx.User();
            return Json(new JsonObject
            {
                ["mobileRechargeRenewals"] = new JsonArray(user.Items("autoRenewals").Where(r => r.Str("status") == "Active").Select(r =>
                {
                    var product = RechargeProduct(r.Str("productCode"));
                    var beneficiary = user.Items("mrBeneficiaries").FirstOrDefault(b => b.Str("BeneficiaryId") == r.Str("beneficiaryId"));
                    return (JsonNode)new JsonObject
                    {
                        ["providerLogoUrl"] = product.Str("ProviderLogoURL"),
                        ["beneficiaryPhoneNumber"] = beneficiary?.Str("PhoneNumber"),
                        ["beneficiaryFullname"] = beneficiary?.Str("FullName"),
                        ["productCode"] = product.Str("ProductCode"),
                        ["productDescription"] = product.Str("DisplayName"),
                        ["status"] = r.Str("status"),
                        ["nextRenewalDate"] = r.Str("nextRenewalDate"),
                        ["totalPrice"] = product["SendAmount"].Dec("Amount") + RechargeFee(product),
                        ["beneficiaryId"] = r.Str("beneficiaryId"),
                    };
                }).ToArray()),
                ["videos"] = Db["videos"]["autoRenewal"].Copy(),
            });
        });

        app.MapPut(root + "/auto-renewal", async (HttpContext ctx) =>
        {
            var body = await ctx.Request.Body();
            SetRenewal(ctx.User(), body.Str("beneficiaryId"), body.Str("productCode"), body.Bool("IsActive"));
            return Results.Ok();
        });
    }

    private static JsonObject CheckRechargeNumber(JsonObject user, string country, string phone, string providerCode)
    {
        var op = OperatorOf(country?.ToUpperInvariant(), phone, providerCode);
        // The operator's pattern covers the country's ISD code and the national number, as the app matches it.
        var isd = Db.Items("countries").FirstOrDefault(c => c.Str("Code") == op?.Str("country"))?.Str("IsdCode");
        if (op == null || (op.Str("ValidationRegex") is { } regex && !System.Text.RegularExpressions.Regex.IsMatch(isd + Digits(phone, op.Str("country")), regex)))
        {
            throw Fail("InvalidPhoneNumber");
        }

        if (user.Items("mrBeneficiaries").Any(b => Digits(b.Str("PhoneNumber"), b.Str("CountryCode")) == Digits(phone, op.Str("country"))))
        {
            throw Fail("BeneficiaryAlreadyExists");
        }

        return op;
    }

    private static void SetRenewal(JsonObject user, string beneficiaryId, string productCode, bool active)
    {
        var product = RechargeProduct(productCode);
        var renewal = user.Items("autoRenewals").FirstOrDefault(r => r.Str("beneficiaryId") == beneficiaryId && r.Str("productCode") == productCode);
        if (renewal == null)
        {
            renewal = new JsonObject { ["beneficiaryId"] = beneficiaryId, ["productCode"] = productCode };
            user.List("autoRenewals").Add(renewal);
        }

        renewal["status"] = active ? "Active" : "Inactive";
        renewal["nextRenewalDate"] = Now(product.Int("validityDays"))[..10];
    }

    /// <summary>Buy now, pay later: one active order at a time; ordering takes the first installment.</summary>
    private static void MapStore(WebApplication app)
    {
        app.MapGet("/lookup/v2/store-phones", () => Json(new JsonArray(Db["bnpl"].Items("products").Select(Product).ToArray())));
        app.MapGet("/lookup/v2/store-cities", () => Json(Db["bnpl"]["cities"].Copy()));

        app.MapGet("/store/v1/active-order", (HttpContext ctx) =>
            Json((ctx.User()["bnplOrder"] ?? throw Fail("NoActiveOrderFound", 404)).Copy()));

        app.MapPost("/store/v1/user/order", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            if (user["bnplOrder"] != null)
            {
                throw Fail("ActiveOrderExists");
            }

            var body = await ctx.Request.Body();
            var product = Db["bnpl"].Items("products").FirstOrDefault(p => p.Str("productId") == body.Str("productId")) ?? throw Fail("ProductNotFound", 404);
            var installment = product.Items("installments").First()["Installment"].Dec("Amount");
            Debit(user, installment, "BNPL - " + product.Str("name"));
            var number = Db.Int("nextOrderNumber");
            Db["nextOrderNumber"] = number + 1;
            user["bnplOrder"] = new JsonObject
            {
                ["orderId"] = NewId(),
                ["orderNumber"] = number,
                ["deliveryDate"] = Now(product.Int("deliveryDays")),
                ["installmentAmount"] = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", installment),
                ["product"] = new JsonObject { ["description"] = product.Str("name"), ["price"] = string.Format(CultureInfo.InvariantCulture, "AED {0:0.00}", product.Dec("price")), ["imageUrl"] = product.Str("imageUrl") },
            };
            return Json(new JsonObject { ["OrderId"] = user["bnplOrder"].Str("orderId"), ["OrderNumber"] = number });
        });

        app.MapPut("/store/v1/user/order-address", async (HttpContext ctx) =>
        {
            var order = ctx.User()["bnplOrder"] ?? throw Fail("NoActiveOrderFound", 404);
            var body = await ctx.Request.Body();
            if (order.Str("orderId") != body.Str("OrderId"))
            {
                throw Fail("NoActiveOrderFound", 404);
            }

            order["deliveryAddress"] = new JsonObject
            {
                ["building"] = body.Str("Building"),
                ["roomNumber"] = body.Str("RoomNumber"),
                ["floorNumber"] = body.Str("FloorNumber"),
                ["area"] = body.Str("Area"),
                ["city"] = Db["bnpl"].Items("cities").FirstOrDefault(c => c.Int("cityId") == body.Int("CityId"))?.Str("cityName"),
            };
            return Json(order.Copy());
        });
    }

    private static JsonNode Product(JsonObject product) => new JsonObject
    {
        ["productId"] = product.Str("productId"),
        ["deliveryDate"] = Now(product.Int("deliveryDays")),
        ["installments"] = product["installments"].Copy(),
        ["phoneDetails"] = product["phoneDetails"].Copy(),
    };
}
