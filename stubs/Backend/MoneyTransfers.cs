// Stands in for the bank's money transfer services: corridors and rates, banks and branches, beneficiaries, international and direct (card-to-card) transfers, history, loyalty and the gold incentive.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static Backend.Store;

namespace Backend;

public static class MoneyTransfers
{
    private const string Root = "/moneytransfer/v1";
    private const string Direct = "DIRECTTRANSFER";

    private static JsonNode Mt => Db["moneyTransfer"];

    private static IEnumerable<JsonObject> Methods => Mt.Items("corridors").SelectMany(c => c.Items("methods"));

    private static JsonObject Method(string country, string type) =>
        Methods.FirstOrDefault(m => m.Str("Code2") == country && m.Str("MoneyTransferMethodType") == type) ?? throw Fail("CorridorNotFound", 404);

    private static JsonObject Bank(int id) => Mt.Items("banks").FirstOrDefault(b => b.Int("Id") == id);

    private static JsonObject Beneficiary(JsonObject user, string id) =>
        user.Items("mtBeneficiaries").FirstOrDefault(b => b.Str("Id") == id) ?? throw Fail("BeneficiaryNotFound", 404);

    private static List<JsonObject> Transfers(JsonObject user, string method = null) =>
        user.Items("moneyTransfers").Where(t => method == null || t.Str("TransferMethod") == method.ToUpperInvariant()).ToList();

    /// <summary>Every fifth international transfer is free, and so is the first one.</summary>
    private static JsonObject Loyalty(JsonObject user)
    {
        var count = Transfers(user).Count(t => t.Str("TransferMethod") != Direct && t.Str("Status") != "REVERSED");
        return new JsonObject { ["IsFirstTransfer"] = count == 0, ["IsLoyalty"] = count % 5 == 4, ["LoyaltyCount"] = count % 5 };
    }

    private static decimal Fee(JsonObject user, JsonObject method) =>
        Loyalty(user) is var loyalty && (loyalty.Bool("IsFirstTransfer") || loyalty.Bool("IsLoyalty")) ? 0m : method.Dec("fee");

    public static void Map(WebApplication app)
    {
        app.MapGet(Root + "/reasons", () => Json(Mt["reasons"].Copy()));
        app.MapGet(Root + "/corridors", () => Json(new JsonArray(Mt.Items("corridors").Select(Corridor).ToArray())));
        app.MapGet(Root + "/countries", () => Json(new JsonArray(Mt.Items("corridors").Select(c =>
        {
            var country = Db.Items("countries").First(x => x.Str("Code") == c.Str("Code2")).Copy().AsObject();
            var rate = (string type) => c.Items("methods").FirstOrDefault(m => m.Str("MoneyTransferMethodType") == type)?.Dec("Rate") ?? 0m;
            country["rates"] = new JsonObject { ["cashPickUpRate"] = rate("CASHPICKUP"), ["bankTransferRate"] = rate("BANKTRANSFER"), ["expiry"] = Now(1) };
            return (JsonNode)country;
        }).ToArray())));

        app.MapGet(Root + "/fields/{methodId:int}", (int methodId) =>
        {
            var method = Methods.FirstOrDefault(m => m.Int("Id") == methodId) ?? throw Fail("CorridorNotFound", 404);
            return Json(Groups(method).Copy());
        });

        app.MapGet(Root + "/multimedia", (string type) => Json(new JsonArray(Db.Items("multimedia").Where(m => type == null || m.Str("FeatureName") == type).Select(m => m.Copy()).ToArray())));

        app.MapGet(Root + "/countries/{countryCode}/banks", (string countryCode) =>
            Json(new JsonArray(Mt.Items("banks").Where(b => b.Str("country") == countryCode).Select(b =>
            {
                var copy = b.Copy().AsObject();
                copy.Remove("branches");
                copy.Remove("country");
                return (JsonNode)copy;
            }).ToArray())));

        app.MapGet(Root + "/banks/{bankId:int}/branches", (int bankId) => Json((Bank(bankId) ?? throw Fail("NoBankBranchesFound", 404))["branches"].Copy()));

        app.MapGet(Root + "/banks/branches/ifsc/{code}", (string code) =>
        {
            var bank = Mt.Items("banks").FirstOrDefault(b => b.Items("branches").Any(br => br.Str("Code") == code.ToUpperInvariant())) ?? throw Fail("IFSCCodeNotExists", 404);
            var branch = bank.Items("branches").First(br => br.Str("Code") == code.ToUpperInvariant());
            return Json(new JsonObject
            {
                ["BankId"] = bank.Int("Id"),
                ["BankName"] = bank.Str("Name"),
                ["BankCode"] = bank.Str("code"),
                ["BranchId"] = branch.Int("Id"),
                ["BankBranchName"] = branch.Str("Name"),
                ["BankBranchCode"] = branch.Str("Code"),
                ["Address1"] = branch.Str("Address"),
                ["BankLogoUrl"] = bank.Str("LogoUrl"),
                ["AccountNumberLengthLimitType"] = bank.Str("AccountNumberLengthLimitType"),
                ["AccountNumberLengthLimitValues"] = bank["AccountNumberLengthLimitValues"].Copy(),
            });
        });

        // Rates: AED to the corridor's currency at the method's rate, with the method's fee in the debit (the app
        // takes it off again for a first or loyalty transfer, whose fee is waived).
        app.MapGet(Root + "/fx-rates", (HttpContext ctx, string toCurrency, decimal amount, string transferMethod) =>
        {
            var user = ctx.User();
            var rates = Methods.Where(m => m.Str("Currency") == toCurrency && (transferMethod == null || m.Str("MoneyTransferMethodType") == transferMethod.ToUpperInvariant()))
                .Select(m => (JsonNode)new JsonObject
                {
                    ["TransferType"] = m.Str("MoneyTransferMethodType"),
                    ["FromCurrency"] = "AED",
                    ["ToCurrency"] = toCurrency,
                    ["Amount"] = amount,
                    ["FxRate"] = m.Dec("Rate"),
                    ["TotalCreditAmount"] = Math.Round(amount * m.Dec("Rate"), 2),
                    ["TotalFeeAmount"] = m.Dec("fee"),
                    ["TotalDebitAmount"] = amount + m.Dec("fee"),
                    ["ConversionDate"] = Now(),
                }).ToArray();
            var result = Loyalty(user);
            result["FxRates"] = new JsonArray(rates);
            return Json(result);
        });

        app.MapGet(Root + "/fx-rates/live", (HttpContext ctx, string countryCode, string targetCurrency, decimal amount, string transferMethod) =>
        {
            var method = Method(countryCode, (transferMethod ?? "BANKTRANSFER").ToUpperInvariant());
            return Json(new JsonObject
            {
                ["BaseCurrency"] = "AED",
                ["TargetCurrency"] = targetCurrency ?? method.Str("Currency"),
                ["FromAmount"] = amount.ToString("0.00", CultureInfo.InvariantCulture),
                ["ConvertedAmount"] = (amount * method.Dec("Rate")).ToString("0.00", CultureInfo.InvariantCulture),
                ["Rate"] = method.Dec("Rate").ToString(CultureInfo.InvariantCulture),
                ["Fee"] = Fee(ctx.User(), method).ToString("0.00", CultureInfo.InvariantCulture),
            });
        });

        // The user's corridor at a reference amount: what its first method delivers and costs here, against what an
        // exchange house charges (in AED, fee included) to deliver the same amount.
        app.MapGet(Root + "/rate-comparison", (HttpContext ctx) =>
        {
            var user = ctx.User();
            var comparison = Mt["rateComparison"];
            var country = Db.Items("countries").FirstOrDefault(c => c.Str("code3") == user.Profile().Str("Nationality"));
            var corridor = Mt.Items("corridors").FirstOrDefault(c => c.Str("Code2") == country?.Str("Code")) ?? throw Fail("CorridorNotFound", 404);
            var house = comparison["exchangeHouse"][corridor.Str("Code2")] ?? throw Fail("CorridorNotFound", 404);
            var method = corridor.Items("methods").OrderBy(m => m.Int("DisplayOrder")).First();
            var amount = comparison.Dec("amount");
            var receive = Math.Round(amount * method.Dec("Rate"), 2);
            JsonObject Side(decimal rate, decimal fee, decimal sent) => new()
            {
                ["CountryName"] = country.Str("Name"), ["CountryCurrency"] = method.Str("Currency"), ["ReceiveAmount"] = receive,
                ["Rate"] = rate, ["TransferFee"] = fee, ["Total"] = sent + fee,
            };
            return Json(new JsonObject
            {
                ["DraraRixDetails"] = Side(method.Dec("Rate"), Fee(user, method), amount),
                ["ExchangeHouseDetails"] = Side(house.Dec("rate"), house.Dec("fee"), Math.Round(receive / house.Dec("rate"), 2)),
            });
        });

        app.MapGet(Root + "/users/{userId}/loyalty", (HttpContext ctx) => Json(Loyalty(ctx.User())));
        app.MapGet(Root + "/guided-walkthrough/eligibility", (HttpContext ctx) => Text(Transfers(ctx.User()).Count == 0 ? "true" : "false"));
        app.MapGet(Root + "/settings/{transferMethod}", (string transferMethod) =>
            transferMethod.ToUpperInvariant() == Direct ? Json(Mt["directTransfer"].Copy()) : throw Fail("CorridorNotFound", 404));

        app.MapPost(Root + "/limits/check", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            return Text((SentThisMonth(user, body.Str("TransferType")) + body.Dec("Amount") <= MonthlyLimit(body.Str("TransferType"))).ToString().ToLowerInvariant());
        });

        MapBeneficiaries(app);
        MapTransfers(app);
        MapIncentives(app);
    }

    private static JsonNode Corridor(JsonObject corridor)
    {
        var country = Db.Items("countries").First(c => c.Str("Code") == corridor.Str("Code2"));
        return new JsonObject
        {
            ["Name"] = country.Str("Name"),
            ["Code2"] = country.Str("Code"),
            ["Code3"] = country.Str("code3"),
            ["Currency"] = country.Str("Currency"),
            ["IsPopular"] = country.Bool("IsPopular"),
            ["IsdCode"] = country.Str("IsdCode"),
            ["MoneyTransferMethods"] = new JsonArray(corridor.Items("methods").Select(m =>
            {
                var copy = m.Copy().AsObject();
                copy["RateExpiryDate"] = Now(1);
                return (JsonNode)copy;
            }).ToArray()),
        };
    }

    private static decimal MonthlyLimit(string method) =>
        method?.ToUpperInvariant() == Direct ? Mt["directTransfer"].Dec("MaxAmountToSendPerMonth") : Mt.Dec("monthlyLimit");

    private static decimal SentThisMonth(JsonObject user, string method) =>
        Transfers(user).Where(t => (t.Str("TransferMethod") == Direct) == (method?.ToUpperInvariant() == Direct) && t.Str("Status") != "REVERSED"
                && DateTime.Parse(t.Str("DateSent"), CultureInfo.InvariantCulture) is var d && d.Month == DateTime.Now.Month && d.Year == DateTime.Now.Year)
            .Sum(t => t["SendAmount"].Dec("Amount"));

    private static void MapBeneficiaries(WebApplication app)
    {
        app.MapGet(Root + "/users/{userId}/beneficiaries", (HttpContext ctx, string transferMethod) =>
            Json(new JsonArray(ctx.User().Items("mtBeneficiaries")
                .Where(b => transferMethod == null ? b.Str("TransferMethod") != Direct : b.Str("TransferMethod") == transferMethod.ToUpperInvariant())
                .Select(b => b.Copy()).ToArray())));

        app.MapDelete(Root + "/beneficiaries/{beneficiaryId}", (HttpContext ctx, string beneficiaryId) =>
        {
            var user = ctx.User();
            user.List("mtBeneficiaries").Remove(Beneficiary(user, beneficiaryId));
            return Results.Ok();
        });

        app.MapPost(Root + "/beneficiaries/check", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var direct = body.Str("TransferMethod")?.ToUpperInvariant() == Direct;
            if (direct && (CardByPhone(body.Str("AccountNumber")) is not { } other || other == user.Card()))
            {
                throw Fail("InvalidPhoneNumber");
            }

            if (Duplicate(user, body.Str("TransferMethod"), body.Str("CountryCode2"), body.Str("AccountNumber"), body.Str("FirstName"), body.Str("LastName")))
            {
                throw Fail("BeneficiaryAlreadyExists");
            }

            return Text("true");
        });

        app.MapPost(Root + "/beneficiaries", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var person = body["beneficiary"] ?? new JsonObject();
            var bank = body["bankDetails"];
            return Json(Add(user, body.Str("transferMethod"), person.Str("country") ?? "AE", person.Str("firstName"), person.Str("middleName"), person.Str("lastName"),
                person.Str("phoneNumber"), bank?.Int("BankId") ?? 0, bank?.Int("BranchId") ?? 0, bank?.Str("AccountNumber"), body.Int("reasonId")).Copy());
        });

        // The dynamic form: the submitted fields are checked against the method's field groups.
        app.MapPost(Root + "/beneficiaries/fields/validate", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var (method, fields) = Submitted(await ctx.Request.Body());
            var error = Invalid(user, method, fields);
            return Json(new JsonObject
            {
                ["Successful"] = error == null,
                ["Error"] = error == null ? null : new JsonObject { ["Message"] = error },
                ["BeneficarySummary"] = new JsonArray(fields.Where(f => !string.IsNullOrEmpty(f.Value)).Select(f => (JsonNode)new JsonObject
                {
                    ["Label"] = Label(method, f.Key),
                    ["Value"] = f.Key == "BankId" ? Bank(int.Parse(f.Value, CultureInfo.InvariantCulture))?.Str("Name")
                        : f.Key == "BranchId" ? Mt.Items("banks").SelectMany(b => b.Items("branches")).FirstOrDefault(br => br.Str("Id") == f.Value)?.Str("Name") : f.Value,
                }).ToArray()),
            });
        });

        app.MapPost(Root + "/beneficiaries/fields", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var (method, fields) = Submitted(body);
            if (Invalid(user, method, fields) is { } error)
            {
                throw Fail(error);
            }

            var value = (string code) => fields.GetValueOrDefault(code);
            return Json(Add(user, method.Str("MoneyTransferMethodType"), method.Str("Code2"), value("FirstName"), value("MiddleName"), value("LastName"), value("PhoneNumber"),
                int.TryParse(value("BankId"), out var bankId) ? bankId : 0, int.TryParse(value("BranchId"), out var branchId) ? branchId : 0,
                value("AccountNumber"), body.Int("MoneyTransferReasonId")).Copy());
        });
    }

    private static (JsonObject Method, Dictionary<string, string> Fields) Submitted(JsonObject body)
    {
        var method = Methods.FirstOrDefault(m => m.Int("Id") == body.Int("MoneyTransferMethodId")) ?? throw Fail("CorridorNotFound", 404);
        var fields = body.Items("SubmittedFields").GroupBy(f => f.Str("FieldCode")).ToDictionary(g => g.Key, g => g.Last().Str("FieldValue")?.Trim());
        // The IFSC code names the branch (and its bank) when the branch was not picked in the search.
        if (fields.TryGetValue("IFSC", out var ifsc) && !fields.ContainsKey("BranchId")
            && Mt.Items("banks").FirstOrDefault(b => b.Items("branches").Any(br => br.Str("Code") == ifsc?.ToUpperInvariant())) is { } bank)
        {
            fields.TryAdd("BankId", bank.Str("Id"));
            fields["BranchId"] = bank.Items("branches").First(br => br.Str("Code") == ifsc.ToUpperInvariant()).Str("Id");
        }

        return (method, fields);
    }

    /// <summary>The form of a method: the corridor's own ("IN-BANKTRANSFER") where it has one, else the method type's.</summary>
    private static JsonNode Groups(JsonObject method)
    {
        var type = method.Str("MoneyTransferMethodType") == "BANKTRANSFER" ? "BANKTRANSFER" : "CASHPICKUP";
        return Mt["fieldGroups"][method.Str("Code2") + "-" + type] ?? Mt["fieldGroups"][type];
    }

    private static IEnumerable<JsonObject> Fields(JsonObject method) =>
        Groups(method).AsArray().OfType<JsonObject>().SelectMany(g => g.Items("InputFields"));

    private static string Label(JsonObject method, string code) => Fields(method).FirstOrDefault(f => f.Str("FieldCode") == code)?.Str("Label") ?? Mt["fieldLabels"].Str(code) ?? code;

    /// <summary>The first rule a submitted form breaks, as the error key the app shows; null when it is fine.</summary>
    private static string Invalid(JsonObject user, JsonObject method, Dictionary<string, string> fields)
    {
        foreach (var field in Fields(method))
        {
            var value = fields.GetValueOrDefault(field.Str("FieldCode")) ?? string.Empty;
            if (field.Bool("IsRequired") && value.Length == 0)
            {
                return "BillPayments_FieldsValidateError";
            }

            foreach (var rule in field.Items("ValidationRules").Where(_ => value.Length > 0))
            {
                var range = rule["LengthRange"];
                if ((range != null && (value.Length < range.Int("Min") || value.Length > range.Int("Max")))
                    || (rule.Str("RegexExpression") is { } regex && !Regex.IsMatch(value, regex)))
                {
                    return rule.Str("ErrorMessageKey");
                }
            }
        }

        if (method.Str("MoneyTransferMethodType") == "BANKTRANSFER")
        {
            var bank = int.TryParse(fields.GetValueOrDefault("BankId"), out var bankId) ? Bank(bankId) : null;
            if (bank == null || bank.Str("country") != method.Str("Code2"))
            {
                return "BankNameNotExists";
            }

            var limits = bank.List("AccountNumberLengthLimitValues").Select(v => int.Parse(v.ToString(), CultureInfo.InvariantCulture)).ToList();
            var length = fields.GetValueOrDefault("AccountNumber")?.Replace(" ", string.Empty).Length ?? 0;
            if (limits.Count > 0 && (length < limits.Min() || length > limits.Max()))
            {
                return "MoneyTransfer_SelectBeneficiary_InvalidAccountNumber";
            }
        }

        return Duplicate(user, method.Str("MoneyTransferMethodType"), method.Str("Code2"), fields.GetValueOrDefault("AccountNumber"), fields.GetValueOrDefault("FirstName"), fields.GetValueOrDefault("LastName"))
            ? "BeneficiaryAlreadyExists" : null;
    }

    private static bool Duplicate(JsonObject user, string method, string country, string account, string firstName, string lastName) =>
        user.Items("mtBeneficiaries").Any(b => b.Str("TransferMethod") == method?.ToUpperInvariant() && b.Str("country") == country
            && (string.IsNullOrEmpty(account) || method?.ToUpperInvariant() == "CASHPICKUP"
                ? b.Str("FirstName") == firstName && b.Str("LastName") == lastName
                : (b["BankDetails"]?.Str("AccountNumber") ?? b.Str("PhoneNumber")) == account));

    private static JsonObject Add(JsonObject user, string transferMethod, string country, string firstName, string middleName, string lastName,
        string phone, int bankId, int branchId, string account, int reasonId)
    {
        var type = (transferMethod ?? string.Empty).ToUpperInvariant();
        JsonObject bankDetails = null;
        string provider = null, logo = null;
        if (type == Direct)
        {
            var recipient = CardByPhone(phone) ?? throw Fail("InvalidPhoneNumber");
            var holder = UserByPhone(phone)?.Profile() ?? recipient["holder"];
            firstName ??= holder.Str("FirstName");
            lastName ??= holder.Str("LastName");
            provider = "BelteZo card";
            bankDetails = new JsonObject { ["AccountNumber"] = account ?? phone };
        }
        else
        {
            var method = Method(country, type);
            provider = method["MoneyTransferProvider"].Str("Name");
            logo = method["MoneyTransferProvider"].Str("LogoUrl");
            if (type == "BANKTRANSFER")
            {
                var bank = Bank(bankId) ?? throw Fail("BankNameNotExists");
                var branch = bank.Items("branches").FirstOrDefault(b => b.Int("Id") == branchId);
                if (bank.Bool("RequiresBranch") && branch == null)
                {
                    throw Fail("BankBranchCodeNotExists");
                }

                bankDetails = new JsonObject
                {
                    ["BankName"] = bank.Str("Name"),
                    ["BankBranchName"] = branch?.Str("Name"),
                    ["Address1"] = branch?.Str("Address"),
                    ["BankCode"] = bank.Str("code"),
                    ["BankBranchCode"] = branch?.Str("Code"),
                    ["AccountNumber"] = account?.Replace(" ", string.Empty),
                    ["IsBranchSelected"] = branch != null,
                };
            }
        }

        if (Duplicate(user, type, country, type == Direct ? phone : account, firstName, lastName))
        {
            throw Fail("BeneficiaryAlreadyExists");
        }

        var beneficiary = new JsonObject
        {
            ["Id"] = NewId(),
            ["BankDetails"] = bankDetails,
            ["CashPickUpProvider"] = type == "CASHPICKUP" ? provider : null,
            ["MoneyTransferPurpose"] = Mt.Items("reasons").FirstOrDefault(r => r.Int("Id") == reasonId)?.Str("Reason"),
            ["TransferMethod"] = type,
            ["BeneficiaryDate"] = Now(),
            ["IsManualApproval"] = false,
            ["Status"] = "Approved",
            ["FirstName"] = firstName,
            ["MiddleName"] = middleName,
            ["LastName"] = lastName,
            ["FullName"] = string.Join(" ", new[] { firstName, middleName, lastName }.Where(n => !string.IsNullOrWhiteSpace(n))),
            ["PhoneNumber"] = phone,
            ["CanPerformTransaction"] = true,
            ["TransactionFailureReason"] = "None",
            ["country"] = country,
            ["CountryName"] = Db.Items("countries").FirstOrDefault(c => c.Str("Code") == country)?.Str("Name"),
            ["ProviderName"] = provider,
            ["ProviderLogo"] = logo,
        };
        user.List("mtBeneficiaries").Add(beneficiary);
        return beneficiary;
    }

    private static void MapTransfers(WebApplication app)
    {
        app.MapPost(Root + "/transfers/validate", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var beneficiary = Beneficiary(user, body.Str("BeneficiaryId"));
            var quote = Quote(user, beneficiary, body["SendAmount"].Dec("Amount"));
            var error = quote.Error ?? (user.Card().Dec("balance") < quote.Amount + quote.Fee ? "InsufficientBalanceWithFee" : null);
            return Json(new JsonObject
            {
                ["Successful"] = error == null,
                ["Error"] = error == null ? null : new JsonObject { ["Message"] = error },
                ["IsFirstTransfer"] = Transfers(user).Count == 0,
                ["IsFirstTransferForBeneficiary"] = Transfers(user).All(t => t.Str("beneficiaryId") != beneficiary.Str("Id")),
                ["TransferSummary"] = Summary(quote),
                ["BeneficarySummary"] = new JsonObject { ["Name"] = beneficiary.Str("FullName"), ["Country"] = beneficiary.Str("CountryName"), ["Method"] = beneficiary.Str("TransferMethod") },
            });
        });

        app.MapPost(Root + "/transfers", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var beneficiary = Beneficiary(user, body.Str("BeneficiaryId"));
            var quote = Quote(user, beneficiary, body["SendAmount"].Dec("Amount"));
            if (quote.Error != null)
            {
                throw Fail(quote.Error);
            }

            var direct = beneficiary.Str("TransferMethod") == Direct;
            var recipient = direct ? CardByPhone(beneficiary.Str("PhoneNumber")) ?? throw Fail("InvalidPhoneNumber") : null;
            Debit(user, quote.Amount + quote.Fee, $"{(direct ? "Direct transfer" : "Money transfer")} to {beneficiary.Str("FullName")}");
            if (direct)
            {
                var profile = user.Profile();
                Credit(recipient, quote.Amount, $"Direct transfer from {profile.Str("FirstName")} {profile.Str("LastName")}");
            }

            if (UserOfReferralCode(body.Str("ReferralCode")) is { } referrer && referrer != user)
            {
                referrer.Profile()["ReferralCount"] = referrer.Profile().Int("ReferralCount") + 1;
            }

            var cashPickup = beneficiary.Str("TransferMethod") == "CASHPICKUP";
            var pin = cashPickup ? RandomNumberGenerator.GetInt32(10000000, 100000000).ToString(CultureInfo.InvariantCulture) : null;
            var transfer = new JsonObject
            {
                ["Id"] = NewId(),
                ["beneficiaryId"] = beneficiary.Str("Id"),
                ["BeneficiaryFullName"] = beneficiary.Str("FullName"),
                ["BeneficiaryPhoneNumber"] = beneficiary.Str("PhoneNumber"),
                ["FirstName"] = beneficiary.Str("FirstName"),
                ["LastName"] = beneficiary.Str("LastName"),
                ["SendAmount"] = Money(quote.Amount),
                ["ReceiveAmount"] = Money(quote.Receive, quote.Currency),
                ["ConversionRate"] = quote.Rate,
                ["Fee"] = Money(quote.Fee),
                ["TransferMethod"] = beneficiary.Str("TransferMethod"),
                ["DateSent"] = Now(),
                ["ReferralCode"] = body.Str("ReferralCode"),
                ["Status"] = cashPickup ? "PENDING" : "SUCCESSFUL",
                ["Remarks"] = cashPickup ? "Ready for pickup" : "Credited",
                ["DelayType"] = "None",
                ["Pin"] = pin,
                ["CashPickupTransferDetailsDto"] = cashPickup
                    ? new JsonObject
                    {
                        ["CashPickupPin"] = pin,
                        ["SharePinMessageContent"] = $"Collect {quote.Receive:0.00} {quote.Currency} from {beneficiary.Str("ProviderName")} with PIN {pin}.",
                        ["CashPickupLocations"] = Mt["cashPickupLocations"][beneficiary.Str("country")].Copy() ?? new JsonArray(),
                    }
                    : null,
                ["TransferSummary"] = Summary(quote),
            };
            user.List("moneyTransfers").Insert(0, transfer);
            return Json(Public(transfer));
        });

        app.MapGet(Root + "/users/{userId}/transfers", (HttpContext ctx, string transferMethod, int? pageNumber, int? pageSize) =>
            Json(new JsonArray(Page(Transfers(ctx.User(), transferMethod), pageNumber ?? 1, pageSize ?? 20).Select(t => Public(t.AsObject())).ToArray())));

        app.MapGet(Root + "/transfers/{transferId}", (HttpContext ctx, string transferId) =>
        {
            var user = ctx.User();
            var transfer = Transfers(user).FirstOrDefault(t => t.Str("Id") == transferId) ?? throw Fail("NoTransactionsFound", 404);
            var beneficiary = user.Items("mtBeneficiaries").FirstOrDefault(b => b.Str("Id") == transfer.Str("beneficiaryId"));
            var sent = transfer.Str("DateSent");
            return Json(new JsonObject
            {
                ["BeneficiaryFullName"] = transfer.Str("BeneficiaryFullName"),
                ["ConversionRate"] = transfer.Dec("ConversionRate"),
                ["SendAmount"] = transfer["SendAmount"].Copy(),
                ["ReceiveAmount"] = transfer["ReceiveAmount"].Copy(),
                ["Fee"] = transfer["Fee"].Copy(),
                ["BankDetails"] = beneficiary?["BankDetails"].Copy(),
                ["BeneficiaryDetails"] = beneficiary == null ? null : new JsonObject
                {
                    ["firstName"] = beneficiary.Str("FirstName"),
                    ["middleName"] = beneficiary.Str("MiddleName"),
                    ["lastName"] = beneficiary.Str("LastName"),
                    ["fullName"] = beneficiary.Str("FullName"),
                    ["country"] = beneficiary.Str("country"),
                    ["countryName"] = beneficiary.Str("CountryName"),
                    ["phoneNumber"] = beneficiary.Str("PhoneNumber"),
                    ["providerName"] = beneficiary.Str("ProviderName"),
                },
                ["MoneyTransferPurpose"] = beneficiary?.Str("MoneyTransferPurpose"),
                ["TransferMethod"] = transfer.Str("TransferMethod"),
                ["DateSent"] = sent,
                ["ReferralCode"] = transfer.Str("ReferralCode"),
                ["Status"] = transfer.Str("Status"),
                ["Remarks"] = transfer.Str("Remarks"),
                ["Pin"] = transfer.Str("Pin"),
                ["MoneyTransferStatusSteps"] = new JsonArray(
                    new JsonObject { ["Status"] = "STARTED", ["Timestamp"] = sent, ["Message"] = "Sent", ["IsCurrent"] = false, ["IsFuture"] = false },
                    new JsonObject { ["Status"] = transfer.Str("Status"), ["Timestamp"] = sent, ["Message"] = transfer.Str("Remarks"), ["IsCurrent"] = true, ["IsFuture"] = false }),
                ["CashPickupTransferDetailsDto"] = transfer["CashPickupTransferDetailsDto"].Copy(),
            });
        });

        // A pending transfer (a cash pickup not yet collected) can be cancelled: the money comes back.
        app.MapPost(Root + "/users/{userId}/transfers/{transferId}/cancel", (HttpContext ctx, string transferId) =>
        {
            var user = ctx.User();
            var transfer = Transfers(user).FirstOrDefault(t => t.Str("Id") == transferId) ?? throw Fail("NoTransactionsFound", 404);
            if (transfer.Str("Status") != "PENDING")
            {
                throw Fail("TransactionIsInProgress");
            }

            transfer["Status"] = "REVERSED";
            transfer["Remarks"] = "Cancelled";
            Credit(user.Card(), transfer["SendAmount"].Dec("Amount") + transfer["Fee"].Dec("Amount"), "Money transfer reversed - " + transfer.Str("BeneficiaryFullName"));
            return Results.Ok();
        });

        app.MapPost(Root + "/smart-default", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var last = Transfers(user).FirstOrDefault(t => t.Str("beneficiaryId") == body.Str("BeneficiaryId"));
            var balance = user.Card().Dec("balance");
            return Json(last != null && last["SendAmount"].Dec("Amount") <= balance
                ? new JsonObject { ["Amount"] = Money(last["SendAmount"].Dec("Amount")), ["Type"] = "LastTransfer" }
                : new JsonObject { ["Amount"] = Money(Math.Floor(Math.Max(balance - 50m, 0m) / 50m) * 50m), ["Type"] = "Balance" });
        });

        app.MapGet(Root + "/repeat-transfers", (HttpContext ctx, decimal cardBalance) =>
        {
            var user = ctx.User();
            return Json(new JsonArray(Transfers(user).GroupBy(t => t.Str("beneficiaryId")).Select(g => g.First())
                .Where(t => t["SendAmount"].Dec("Amount") <= cardBalance && user.Items("mtBeneficiaries").Any(b => b.Str("Id") == t.Str("beneficiaryId")))
                .Select(t =>
                {
                    var beneficiary = Beneficiary(user, t.Str("beneficiaryId"));
                    var corridor = Mt.Items("corridors").FirstOrDefault(c => c.Str("Code2") == beneficiary.Str("country"));
                    return (JsonNode)new JsonObject
                    {
                        ["MoneyTransferBeneficiary"] = beneficiary.Copy(),
                        ["MoneyTransferBeneficiaryId"] = beneficiary.Str("Id"),
                        ["TransferType"] = t.Str("TransferMethod"),
                        ["FullName"] = beneficiary.Str("FullName"),
                        ["SendAmount"] = t["SendAmount"].Dec("Amount"),
                        ["SendCurrency"] = "AED",
                        ["CountryCode"] = beneficiary.Str("country"),
                        ["Country"] = corridor == null ? null : Corridor(corridor),
                    };
                }).ToArray()));
        });
    }

    private sealed record QuoteResult(decimal Amount, decimal Fee, decimal Rate, decimal Receive, string Currency, string Error);

    /// <summary>What a transfer to the beneficiary costs and brings, and the limit it breaks, if any.</summary>
    private static QuoteResult Quote(JsonObject user, JsonObject beneficiary, decimal amount)
    {
        var type = beneficiary.Str("TransferMethod");
        decimal fee, rate, min, max;
        string currency;
        if (type == Direct)
        {
            var settings = Mt["directTransfer"];
            // The fee the app shows on the summary is what is charged (VAT included).
            (fee, rate, currency, min, max) = (settings.Dec("Fee"), 1m, "AED", settings.Dec("MinAmoutToSend"), settings.Dec("MaxAmoutToSend"));
        }
        else
        {
            var method = Method(beneficiary.Str("country"), type);
            (fee, rate, currency, min, max) = (Fee(user, method), method.Dec("Rate"), method.Str("Currency"), method.Dec("minAmount"), method.Dec("maxAmount"));
        }

        var error = amount < min ? "MinimumAmount"
            : amount > max ? "ExceedMaxAmountLimit"
            : SentThisMonth(user, type) + amount > MonthlyLimit(type) ? "MonthlyAmountLimitReached"
            : null;
        return new QuoteResult(amount, fee, rate, Math.Round(amount * rate, 2), currency, error);
    }

    private static JsonObject Summary(QuoteResult quote) => new()
    {
        ["Send amount"] = $"AED {quote.Amount:0.00}",
        ["Fee"] = $"AED {quote.Fee:0.00}",
        ["Rate"] = $"1 AED = {quote.Rate} {quote.Currency}",
        ["Receive amount"] = $"{quote.Currency} {quote.Receive:0.00}",
        ["Total"] = $"AED {quote.Amount + quote.Fee:0.00}",
    };

    private static JsonNode Public(JsonObject transfer)
    {
        var copy = transfer.Copy().AsObject();
        copy.Remove("beneficiaryId");
        return copy;
    }

    private static JsonObject UserOfReferralCode(string code) =>
        string.IsNullOrWhiteSpace(code) ? null : Db.Items("users").FirstOrDefault(u => u.Profile().Str("ReferralCode") == code);

    /// <summary>The gold incentive: a raffle ticket for every international transfer this month.</summary>
    private static void MapIncentives(WebApplication app)
    {
        string Ticket(JsonObject user) =>
            Transfers(user).FirstOrDefault(t => t.Str("TransferMethod") != Direct && DateTime.Parse(t.Str("DateSent"), CultureInfo.InvariantCulture).Month == DateTime.Now.Month) is { } t
                ? "GT" + t.Str("Id")[..8].ToUpperInvariant() : null;

        var gold = Mt["goldIncentive"];
        // The app shows the raffle date as it comes: the day as the transfer details show a date.
        var raffleDate = DateTime.Parse(gold.Str("raffleDate"), CultureInfo.InvariantCulture).ToString("dd MMMM yyyy", CultureInfo.InvariantCulture);
        app.MapGet(Root + "/gold-incentive/ticket", (HttpContext ctx) => Json(new JsonObject { ["TicketNumber"] = Ticket(ctx.User()) }));
        app.MapGet(Root + "/gold-incentive", (HttpContext ctx) =>
        {
            var user = ctx.User();
            var ticket = Ticket(user);
            return Json(new JsonObject
            {
                ["Ticket"] = ticket == null ? null : new JsonObject { ["Number"] = ticket, ["Name"] = $"{user.Profile().Str("FirstName")} {user.Profile().Str("LastName")}", ["PhoneNumber"] = user.Profile().Str("PhoneNumber") },
                ["RaffleDate"] = raffleDate,
                ["LastWinner"] = gold["lastWinner"].Copy(),
            });
        });

        app.MapGet(Root + "/fake-doors/win-gold", (HttpContext ctx) => Json(new JsonObject
        {
            ["TicketNumber"] = Ticket(ctx.User()),
            ["RaffleDate"] = raffleDate,
            ["LastWinnerName"] = gold["lastWinner"].Str("name"),
            ["LastWinnerTicketNumber"] = gold["lastWinner"].Str("ticket"),
        }));

        app.MapGet(Root + "/fake-doors/spin-the-wheel", () => Json(Mt["spinTheWheel"].Copy()));
    }
}
