// Stands in for the bank's account services: one-time passwords, sign-up and identification, the user and card (balance, transactions, PIN, block), forgot password and app unblock, device binding, subscriptions, statements and card renewal.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using static Backend.Store;

namespace Backend;

public static class Accounts
{
    private const int PageSize = 10;
    private const int MaxFailedAttempts = 3;

    private static readonly Dictionary<string, string> PendingOtps = new();
    private static readonly Dictionary<string, string> VerifiedOtps = new();

    /// <summary>
    /// The caller of a step made before sign-in: the bearer token's user, else the user whose
    /// phone number the OTP headers prove (the code last verified for that number).
    /// </summary>
    public static JsonObject Caller(HttpContext ctx) =>
        ctx.Request.Headers.Authorization.ToString().Length > "bearer ".Length ? ctx.User() : UserByPhone(ProvenPhone(ctx)) ?? throw Fail("UserProfileNotFound", 404);

    private static string ProvenPhone(HttpContext ctx)
    {
        var headers = ctx.Request.Headers;
        var phone = headers["X-Verification-Token-Identifier"].ToString();
        if (headers["X-Verification-Token-Type"] != "OTP" || !VerifiedOtps.TryGetValue(PhoneKey(phone), out var code) || code != headers["X-Verification-Token"])
        {
            throw Fail("Unauthorized", 401);
        }

        return phone;
    }

    public static void Map(WebApplication app)
    {
        // One-time passwords: the code goes out "by SMS", which here is the console log.
        app.MapPost("/onetimepassword/v1", async (HttpRequest request) =>
        {
            var body = await request.Body();
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            PendingOtps[PhoneKey(body.Str("PhoneNumber")) + "|" + body.Str("Reason")] = code;
            Console.WriteLine($"SMS to {body.Str("PhoneNumber")}: {code} is your BelteZo verification code ({body.Str("Reason")})");
            return Results.Ok();
        });

        app.MapPost("/onetimepassword/v1/verification", async (HttpRequest request) =>
        {
            var body = await request.Body();
            var key = PhoneKey(body.Str("PhoneNumber"));
            if (!PendingOtps.TryGetValue(key + "|" + body.Str("Reason"), out var code) || code != body.Str("OTP"))
            {
                throw Fail("PleaseEnterValidOtpCode");
            }

            PendingOtps.Remove(key + "|" + body.Str("Reason"));
            VerifiedOtps[key] = code;
            return Text(code);
        });

        MapSignUp(app);
        MapUser(app);
        MapRecovery(app);

        // Device binding: the first device a user signs in on is bound; another one must be proven.
        app.MapPost("/UserDevice/v1/validate", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var deviceId = (await ctx.Request.Body()).Str("UniqueDeviceId");
            var bound = user.Str("uniqueDeviceId");
            var videos = Db["videos"]["deviceBinding"].Copy();
            return Json(new JsonObject
            {
                ["ValidationStatus"] = bound == null ? "NoDevice" : bound == deviceId ? "Valid" : "Invalid",
                ["DeviceBindingLoginVideos"] = videos,
                ["DeviceBindingCvvVideos"] = videos.Copy(),
            });
        });

        app.MapPut("/UserDevice/v1/save", async (HttpContext ctx) =>
        {
            var user = Caller(ctx);
            var body = await ctx.Request.Body();
            user["uniqueDeviceId"] = body.Str("UniqueDeviceId");
            user["deviceModel"] = body.Str("Model");
            return Results.Ok();
        });

        app.MapPost("/Verification/v1/pin", async (HttpContext ctx) =>
        {
            var body = await ctx.Request.Body();
            CheckCard(ctx.User(), ctx.User().Card().Str("number"), body.Str("CVC"), body.Str("PinNumber"));
            return Text("PinVerified");
        });

        // Subscriptions (security SMS and others), listed from the catalogue with the user's state.
        app.MapGet("/lookup/v2/subscriptions", () => Json(Subscriptions(null)));
        app.MapGet("/subscriptions/v2/{userId}", (HttpContext ctx) => Json(Subscriptions(ctx.User())));
        app.MapGet("/subscriptions/v2/{userId}/subscribe/{subscriptionId}", (HttpContext ctx, string subscriptionId) => Subscribe(ctx.User(), subscriptionId, true));
        app.MapGet("/subscriptions/v2/{userId}/unsubscribe/{subscriptionId}", (HttpContext ctx, string subscriptionId) => Subscribe(ctx.User(), subscriptionId, false));
        app.MapGet("/signup/v1/{userId}/subscribe/{subscriptionId}", (HttpContext ctx, string subscriptionId) => Subscribe(Caller(ctx), subscriptionId, true));

        // Statements: the soft copy is charged and "e-mailed" (written to the console log).
        app.MapGet("/statement/v1/fees", () => Json(Db["statementFees"].Copy()));
        app.MapPost("/statement/v1/generate", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var fee = Db.Items("statementFees").First(f => f.Str("option") == "SoftCopy");
            var from = DateTime.Parse(body.Str("StartDate"), CultureInfo.InvariantCulture);
            var to = DateTime.Parse(body.Str("EndDate"), CultureInfo.InvariantCulture).Date.AddDays(1);
            var lines = user.Card().Items("transactions")
                .Where(t => DateTime.Parse(t.Str("Date"), CultureInfo.InvariantCulture) is var d && d >= from && d < to)
                .Select(t => $"  {t.Str("Date")}  {(t.Bool("IsCharge") ? "-" : "+")}{t["Amount"].Str("Amount")} {t["Amount"].Str("Currency")}  {t.Str("MerchantName")}")
                .ToList();
            var amount = fee["fee"].Dec("Amount");
            Debit(user, amount + amount * fee.Dec("vatPercentage") / 100m, "Statement fee");
            Console.WriteLine($"E-mail to {body.Str("Email")}: card statement {from:yyyy-MM-dd} to {to.AddDays(-1):yyyy-MM-dd}, {lines.Count} transactions\n{string.Join("\n", lines)}");
            return Results.Ok();
        });

        // Card renewal: a card that expires within 60 days gets a replacement, to be activated.
        app.MapGet("/card-renewal/v1/communication", (HttpContext ctx) =>
        {
            var card = ctx.User().Card();
            var expiry = DateTime.Parse(card.Str("expiryDate"), CultureInfo.InvariantCulture);
            if (expiry > DateTime.Now.AddDays(60) || card.Str("replacementNumber") == null)
            {
                return Results.NoContent();
            }

            var info = Db["cardRenewal"].Copy().AsObject();
            info["DashboardInfoCard"]["Description"] = string.Format(CultureInfo.InvariantCulture, info["DashboardInfoCard"].Str("Description"), expiry);
            return Json(info);
        });

        app.MapPost("/card-renewal/v1/validate-card", async (HttpContext ctx) =>
        {
            var number = (await ctx.Request.Body()).Str("cardNumber");
            return Json(new JsonObject { ["IsValid"] = CardByNumber(number) != null && CardByNumber(number).Str("number") == ctx.User().Card().Str("replacementNumber") });
        });

        app.MapPost("/card-renewal/v1/activate-card", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var old = user.Card();
            var card = CardByNumber(body.Str("cardNumber"));
            if (card == null || card.Str("number") != old.Str("replacementNumber") || card.Str("cvv") != body.Str("cvv"))
            {
                return Json(new JsonObject { ["IsActivated"] = false });
            }

            card["balance"] = old.Dec("balance");
            card["transactions"] = old["transactions"].Copy();
            card["status"] = "Active";
            old["balance"] = 0m;
            old["status"] = "Replaced";
            user["cardNumber"] = card.Str("number");
            return Json(new JsonObject { ["IsActivated"] = true });
        });
    }

    private static void MapSignUp(WebApplication app)
    {
        app.MapPost("/signup/v1/eligibility/card-details", async (HttpRequest request) =>
        {
            var body = await request.Body();
            var card = CardByNumber(body.Str("CardNumber"));
            var status = card?["holder"] == null ? "InvalidCard"
                : card.Str("cvv") != body.Str("Cvv") ? "IncorrectCvc2"
                : Db.Items("users").Any(u => u.Str("cardNumber") == card.Str("number")) ? "AlreadyRegistered"
                : "Eligible";
            return Json(new JsonObject { ["Status"] = status, ["TermsAndConditionsLink"] = Terms(request) });
        });

        app.MapPost("/signup/v1/eligibility/phone-number", async (HttpRequest request) => Json(PhoneStatus(request, (await request.Body()).Str("PhoneNumber"))));
        app.MapPost("/user/v1/eligibility/phone-number", async (HttpRequest request) => Json(PhoneStatus(request, (await request.Body()).Str("PhoneNumber"))));

        // Sign-up creates the user on an issued, unregistered card, for a phone number the OTP proved.
        app.MapPost("/signup/v1/v2", async (HttpContext ctx) =>
        {
            var body = await ctx.Request.Body();
            var phone = ProvenPhone(ctx);
            var card = CardByNumber(body.Str("cardNumber"));
            if (card?["holder"] == null || card.Str("cvv") != body.Str("cvv"))
            {
                throw Fail("WrongCardNumberOrCVCErrorMessage");
            }

            if (UserByPhone(phone) != null || Db.Items("users").Any(u => u.Str("cardNumber") == card.Str("number")))
            {
                throw Fail("AlreadyRegistered");
            }

            var holder = card["holder"].AsObject();
            var profile = new JsonObject
            {
                ["Id"] = NewId(),
                ["PhoneNumber"] = body.Str("phoneNumber"),
                ["DeviceToken"] = body.Str("deviceToken"),
                ["RegistrationDate"] = Now(),
                ["CardPlasticType"] = card.Str("plasticType"),
                ["EmiratesIdStatus"] = "Missing",
                ["Role"] = "DirectUser",
                ["ShowQuickActions"] = true,
                ["UIActions"] = Db["defaultUiActions"].Copy(),
            };
            foreach (var (name, value) in holder.Where(h => h.Key != "mobile"))
            {
                profile[name] = value.Copy();
            }

            Db.List("users").Add(new JsonObject { ["password"] = body.Str("password"), ["cardNumber"] = card.Str("number"), ["profile"] = profile });
            return Json(profile.Copy());
        });

        // Identification (Emirates ID scans and selfie): the documents are "read" from the holder data the bank has.
        foreach (var prefix in new[] { "/signup/v1/identification", "/identification/v1" })
        {
            app.MapPost(prefix + "/{userId}/image-quality", async (HttpContext ctx) =>
            {
                Caller(ctx);
                var body = await ctx.Request.Body();
                var image = body.Str("ImageBase64") ?? string.Empty;
                return Json(new JsonObject { ["FileName"] = $"{body.Str("DocumentName")}-{NewId()}.jpg", ["IsGoodQuality"] = image.Length > 0 });
            });

            app.MapGet(prefix + "/{userId}/data-extraction/{documentType}/{frontScanFileName}", (HttpContext ctx) =>
            {
                var profile = Caller(ctx).Profile();
                var expiry = DateTime.Now.AddYears(2);
                return Json(new JsonObject
                {
                    ["DocumentNumber"] = profile.Str("CitizenId"),
                    ["FullName"] = $"{profile.Str("FirstName")} {profile.Str("LastName")}",
                    ["FirstName"] = profile.Str("FirstName"),
                    ["LastName"] = profile.Str("LastName"),
                    ["Gender"] = profile.Str("Gender") ?? "M",
                    ["DateOfBirth"] = profile.Str("DateOfBirth"),
                    ["Nationality"] = profile.Str("Nationality"),
                    ["NationalityCode"] = profile.Str("Nationality"),
                    ["ExpiryDate"] = expiry.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    ["CardNumber"] = profile.Str("CitizenId"),
                    ["IsValid"] = true,
                    ["IsExpired"] = false,
                    ["Eligibility"] = "Eligible",
                    ["NameMatchPercentage"] = 100,
                    ["IsIdealNameMatchPercentage"] = true,
                    ["RedirectToPassportFlow"] = false,
                });
            });

            app.MapGet(prefix + "/{userId}/face-match/{frontScanFileName}/{selfieFileName}", (HttpContext ctx, string frontScanFileName, string selfieFileName) =>
            {
                Caller(ctx);
                var verified = frontScanFileName != selfieFileName;
                return Json(new JsonObject
                {
                    ["verified"] = verified,
                    ["message"] = verified ? "Match" : "NoMatch",
                    ["matchPercentage"] = verified ? 92 : 0,
                    ["isIdealMatchPercentage"] = verified,
                    ["serviceReference"] = "face-match",
                    ["serviceReferenceId"] = NewId(),
                });
            });

            app.MapPost(prefix + "/{userId}/save", async (HttpContext ctx) =>
            {
                var user = Caller(ctx);
                user["identification"] = await ctx.Request.Body();
                user.Profile()["EmiratesIdStatus"] = "Validating";
                return Results.Ok();
            });
        }

        app.MapPut("/signup/v1/identification", async Task<IResult> (HttpContext ctx) => UpdateIdentification(Caller(ctx), await ctx.Request.Body()));
        app.MapPut("/user/v1/identification", async Task<IResult> (HttpContext ctx) => UpdateIdentification(ctx.User(), await ctx.Request.Body()));
        app.MapPut("/signup/v1/email", async Task<IResult> (HttpContext ctx) => SetProfile(Caller(ctx), "Email", (await ctx.Request.Body()).Str("Email")));
    }

    private static void MapUser(WebApplication app)
    {
        app.MapGet("/user/v1/by-phone-number/{phoneNumber}", (HttpContext ctx, string phoneNumber) =>
        {
            var user = ctx.User();
            return PhoneKey(phoneNumber) == PhoneKey(user.Profile().Str("PhoneNumber")) ? Json(Profile(user)) : throw Fail("UserProfileNotFound", 404);
        });

        app.MapPut("/user/v1/email", async Task<IResult> (HttpContext ctx) => SetProfile(ctx.User(), "Email", (await ctx.Request.Body()).Str("Email")));
        app.MapPut("/user/v1/device-token", async Task<IResult> (HttpContext ctx) => SetProfile(ctx.User(), "DeviceToken", (await ctx.Request.Body()).Str("DeviceToken")));
        app.MapPut("/user/v1/device-id", async Task<IResult> (HttpContext ctx) => SetProfile(ctx.User(), "DeviceId", (await ctx.Request.Body()).Str("DeviceId")));

        app.MapPut("/user/v1/password", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            user["password"] = (await ctx.Request.Body()).Str("Password");
            user.Profile()["RequiresPasswordReset"] = false;
            return Results.Ok();
        });

        app.MapPut("/user/v1/phone-number", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var phone = (await ctx.Request.Body()).Str("PhoneNumber");
            if (UserByPhone(phone) is { } other)
            {
                throw Fail(other == user ? "SamePhoneNumberAsUserUsed" : "AlreadyRegistered");
            }

            return SetProfile(user, "PhoneNumber", phone);
        });

        app.MapPost("/user/v1/verification/password", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            return (await ctx.Request.Body()).Str("Password") == user.Str("password") ? Text("ValidPassword") : throw Fail("InvalidPassword");
        });

        app.MapGet("/user/v2/{userId}/balance-and-status", (HttpContext ctx) =>
        {
            var user = ctx.User();
            var card = user.Card();
            var balanceEnquiry = Subscriptions(user).OfType<JsonObject>().FirstOrDefault(s => s.Str("Code") == "BE");
            return Json(new JsonObject
            {
                ["BalanceAmount"] = card.Dec("balance"),
                ["CardStatus"] = card.Str("status"),
                ["HardBlockType"] = card.Str("status") == "Blocked" ? "UserBlocked" : null,
                ["Subscription"] = balanceEnquiry?.Copy(),
            });
        });

        app.MapGet("/user/v1/{userId}/transactionsv2/{page:int}", (HttpContext ctx, int page) => Json(Page(ctx.User().Card().List("transactions"), page, PageSize)));
        app.MapGet("/user/v1/{userId}/card/atm-pin-prompt", (HttpContext ctx) => SetProfile(ctx.User(), "AtmPinPopupEnabled", false));
        app.MapPost("/user/v1/{userId}/card/block", (HttpContext ctx) => SetCardStatus(ctx.User(), "Blocked"));
        app.MapPost("/user/v1/{userId}/card/unblock", (HttpContext ctx) => SetCardStatus(ctx.User(), "Active"));

        app.MapGet("/user/v1/{userId}/referral-code", (HttpContext ctx) =>
        {
            var profile = ctx.User().Profile();
            profile["ReferralCode"] ??= "BZ" + RandomNumberGenerator.GetHexString(6);
            return Text(profile.Str("ReferralCode"));
        });

        app.MapPost("/user/v1/{userId}/card/verify", async (HttpContext ctx) =>
        {
            var body = await ctx.Request.Body();
            CheckCard(ctx.User(), body.Str("cardNumber"), body.Str("cvv"), body.Str("pin"));
            return Text("PinVerified");
        });

        app.MapPost("/user/v1/{userId}/card/pin", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            CheckCard(user, body.Str("cardNumber"), body.Str("cvv"), pin: null);
            return Json(new JsonObject { ["pin"] = user.Card().Str("pin") });
        });

        app.MapGet("/user/v1/RevokeToken", (HttpContext ctx) =>
        {
            ctx.User();
            SignIn.Revoke(ctx.Request.Headers.Authorization.ToString()[7..].Trim());
            return Results.Ok();
        });
    }

    /// <summary>Forgot password and app unblock: proven by OTP, then by the card's CVV and PIN.</summary>
    private static void MapRecovery(WebApplication app)
    {
        app.MapPost("/login/v1/forgot-password/verification/phone-number", async (HttpRequest request) =>
            Text((UserByPhone((await request.Body()).Str("PhoneNumber")) ?? throw Fail("UserProfileNotFound", 404)).Id()));

        app.MapPost("/login/v1/reset-password/flow-eligibility", async (HttpRequest request) =>
        {
            var user = UserByPhone((await request.Body()).Str("PhoneNumber")) ?? throw Fail("UserProfileNotFound", 404);
            return Json(new JsonObject
            {
                ["userId"] = user.Id(),
                ["eligibility"] = user.Bool("blocked") ? "EligibleForAutoUnblock" : "EligibleForForgotPassword",
                ["cardPlasticType"] = user.Card().Str("plasticType"),
            });
        });

        foreach (var path in new[] { "/login/v1/forgot-password/verification/pin", "/login/v1/forgot-password/verification/pin/v2", "/login/v1/auto-unblock/verify", "/login/v1/auto-unblock/verify/v2" })
        {
            var pinRequired = !path.EndsWith("/v2");
            app.MapPost(path, async (HttpContext ctx) =>
            {
                var user = Caller(ctx);
                var body = await ctx.Request.Body();
                CheckCard(user, body.Str("cardNumber"), body.Str("cvC2") ?? body.Str("CVC"), pinRequired ? body.Str("pin") ?? body.Str("PinNumber") : null);
                user["recoveryProven"] = true;
                // An unblock answers with the user's id, for the password step that follows.
                return Text(path.Contains("auto-unblock") ? user.Id() : "PinVerified");
            });
        }

        foreach (var path in new[] { "/login/v1/forgot-password/password", "/login/v1/auto-unblock/password" })
        {
            app.MapPut(path, async (HttpContext ctx) =>
            {
                var user = Caller(ctx);
                var body = await ctx.Request.Body();
                if (user.Id() != body.Str("UserId") || !user.Bool("recoveryProven"))
                {
                    throw Fail("CouldNotVerifyUser");
                }

                user["password"] = body.Str("Password");
                user["blocked"] = false;
                user["failedSignIns"] = 0;
                user["recoveryProven"] = false;
                SignIn.RevokeAll(user.Id());
                return Results.Ok();
            });
        }

        app.MapGet("/login/v1/forgot-password/video", (HttpContext ctx) => Json(Db["videos"]["createPassword"].Copy()));
    }

    /// <summary>Checks a card against the user's: its number, CVV and (when given) PIN; too many misses block these checks for a day (the profile's AtmPinBlockEndDate).</summary>
    private static void CheckCard(JsonObject user, string cardNumber, string cvv, string pin)
    {
        var card = user.Card();
        if (user.Profile().Str("AtmPinBlockEndDate") is { } blockedUntil && DateTime.Parse(blockedUntil, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) > DateTime.UtcNow)
        {
            throw Fail("BlockedTooManyFailedAttempts");
        }

        var error = CardByNumber(cardNumber) != card ? "InvalidCard"
            : card.Str("cvv") != cvv ? "IncorrectCvc2"
            : pin != null && card.Str("pin") != pin ? "InvalidPin"
            : null;
        card["failedPinAttempts"] = error == null ? 0 : card.Int("failedPinAttempts") + 1;
        if (error != null && card.Int("failedPinAttempts") >= MaxFailedAttempts)
        {
            card["failedPinAttempts"] = 0;
            user.Profile()["AtmPinBlockEndDate"] = DateTime.UtcNow.AddDays(1).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            throw Fail("BlockedTooManyFailedAttempts");
        }

        if (error != null)
        {
            throw Fail(error);
        }
    }

    private static JsonObject PhoneStatus(HttpRequest request, string phone) =>
        new() { ["Status"] = UserByPhone(phone) == null ? "Eligible" : "AlreadyRegistered", ["TermsAndConditionsLink"] = Terms(request) };

    private static string Terms(HttpRequest request) => $"{request.Scheme}://{request.Host}/documents/terms/signup";

    /// <summary>The profile as the app reads it, with what the bank counts for the user.</summary>
    private static JsonObject Profile(JsonObject user)
    {
        var profile = user.Profile().Copy().AsObject();
        var transfers = user.Items("moneyTransfers").ToList();
        profile["HasMoneyTransferTransactions"] = transfers.Count > 0;
        profile["MoneyTransferTransactionsCount"] = transfers.Count;
        profile["HasMoneyTransferBeneficiary"] = user.List("mtBeneficiaries").Count > 0;
        profile["MTInternationalBeneficiaryCount"] = user.Items("mtBeneficiaries").Count(b => b.Str("TransferMethod") != "DirectTransfer");
        profile["HasInternationalMobileRechargeTransactions"] = user.Items("mobileRecharges").Any(r => r.Str("RechargeType") == "International");
        profile["HasLocalMobileRechargeTransactions"] = user.Items("mobileRecharges").Any(r => r.Str("RechargeType") == "Local");
        return profile;
    }

    private static IResult SetProfile(JsonObject user, string name, JsonNode value)
    {
        user.Profile()[name] = value;
        return Results.Ok();
    }

    private static IResult SetCardStatus(JsonObject user, string status)
    {
        user.Card()["status"] = status;
        return Results.Ok();
    }

    private static IResult UpdateIdentification(JsonObject user, JsonObject body)
    {
        var profile = user.Profile();
        profile["EmiratesIdStatus"] = "Valid";
        profile["EmiratesIdExpiryDate"] = body.Str("ExpiryDate") ?? profile.Str("EmiratesIdExpiryDate");
        profile["CitizenId"] = body.Str("DocumentNumber") ?? profile.Str("CitizenId");
        profile["IsVerified"] = true;
        return Results.Ok();
    }

    private static JsonArray Subscriptions(JsonObject user) =>
        new(Db.Items("subscriptions").Select(s =>
        {
            var copy = s.Copy().AsObject();
            copy["IsActive"] = user != null && user.List("subscriptions").Any(id => id?.ToString() == s.Str("Id"));
            return (JsonNode)copy;
        }).ToArray());

    private static IResult Subscribe(JsonObject user, string subscriptionId, bool active)
    {
        var subscription = Db.Items("subscriptions").FirstOrDefault(s => s.Str("Id") == subscriptionId || s.Str("Code") == subscriptionId) ?? throw Fail("SubscriptionNotFound", 404);
        var list = user.List("subscriptions");
        foreach (var node in list.Where(id => id?.ToString() == subscription.Str("Id")).ToList())
        {
            list.Remove(node);
        }

        if (active)
        {
            list.Add(subscription.Str("Id"));
        }

        return Json(new JsonObject
        {
            ["status"] = "Success",
            ["title"] = subscription.Str("Title"),
            ["description"] = active ? "Subscribed" : "Unsubscribed",
        });
    }
}
