// Stands in for the bank's employee-benefit services: salary advance, earned wage access (EWA), HR leaves and payslips, unemployment insurance (ILOE), QuavoZo membership, online purchase limits and in-app rating; and the documents (receipts, payslips, certificates) the app opens by URL.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http.HttpResults;
using static Backend.Store;

namespace Backend;

public static class Benefits
{
    public static void Map(WebApplication app)
    {
        MapAdvances(app, "/salary-advance/v1", "ERSA", "salaryAdvance", "check-eligibility-v2", "salary-advance-active-status", "Salary advance");
        MapAdvances(app, "/ewa/v1", "EREWA", "ewa", "check-eligibility", "ewa-active-status", "Earned wage access");
        MapHr(app);
        MapInsurance(app);
        MapMembership(app);

        app.MapGet("/spendpolicy/v1/status", (HttpContext ctx) => Json(SpendPolicy(ctx.User()).Copy()));
        app.MapPost("/spendpolicy/v1/toggle", (HttpContext ctx) =>
        {
            var policy = SpendPolicy(ctx.User());
            policy["IsActive"] = !policy.Bool("IsActive");
            return Results.Ok();
        });

        // In-app rating: asked again 30 days after the last answer; the store is offered after a good one (Green, the app's best of three).
        app.MapGet("/rating/v1/showrating", (HttpContext ctx) =>
        {
            var last = ctx.User().Items("ratings").LastOrDefault();
            var due = last == null || DateTime.Parse(last.Str("date"), CultureInfo.InvariantCulture) < DateTime.Now.AddDays(-30);
            return Json(new JsonObject { ["canShowInApp"] = due, ["canShowStore"] = last != null && last.Int("value") >= 3 && !last.Bool("showedStoreRating") });
        });

        app.MapPost("/rating/v1", async (HttpContext ctx) =>
        {
            var body = await ctx.Request.Body();
            body["date"] = Now();
            ctx.User().List("ratings").Add(body);
            return Results.Ok();
        });

        app.MapGet("/documents/{kind}/{id}", (HttpContext ctx, string kind, string id) => Document(kind, id));
    }

    private static JsonObject SpendPolicy(JsonObject user) => (user["spendPolicy"] ??= Db["spendPolicy"].Copy()).AsObject();

    private static JsonObject Employment(JsonObject user) => Db.Items("employers").FirstOrDefault(e => e.Str("corporateId") == user.Profile().Str("CorporateId"))
        ?? throw Fail("NoManagerFoundForThisCorporate", 404);

    /// <summary>
    /// Salary advance and EWA: what may be taken is a share of the salary (earned so far, for EWA),
    /// less what is still owed; taking it puts the amount on the card.
    /// </summary>
    private static void MapAdvances(WebApplication app, string root, string code, string key, string eligibility, string activeStatus, string merchant)
    {
        var rules = Db["advances"][key];

        JsonObject Limits(JsonObject user)
        {
            var employer = Employment(user);
            var owed = user.Items(key).Where(a => a.Bool("active")).Sum(a => a.Dec("Amount") + a.Dec("Fee"));
            var earnedDays = key == "ewa" ? DateTime.Now.Day : 30;
            var max = Math.Floor(employer.Dec("salary") * earnedDays / 30m * rules.Dec("share") - owed);
            var eligible = employer.Bool(key) && owed == 0 && max >= rules.Dec("minimum");
            return new JsonObject
            {
                ["responseCode"] = !employer.Bool(key) ? code + "CL00" : owed > 0 ? code + "ACT10" : eligible ? code + "SUC00" : code + "RNG09",
                ["responseDescription"] = eligible ? "Eligible" : "Not eligible",
                ["firstTimeUser"] = !user.Items(key).Any(),
                ["eligibilityStatus"] = eligible,
                ["minimumEligibleAmount"] = rules.Dec("minimum"),
                ["maximumEligibleAmount"] = Math.Max(max, 0m),
                ["earnedSalaryDays"] = earnedDays,
                ["limitReachedAmount"] = owed,
                ["nextEligibleLoanMonth"] = DateTime.Now.AddMonths(1).ToString("MMMM", CultureInfo.InvariantCulture),
                ["isEligibleForEthicalLending"] = false,
                ["video"] = Db["videos"]["advances"].Copy(),
                ["feeMargin"] = rules["feeMargin"].Copy(),
            };
        }

        decimal Fee(decimal amount) =>
            rules.Items("feeMargin").FirstOrDefault(f => f.Bool("isActive") && amount >= f.Dec("rangeFrom") && amount <= f.Dec("rangeTo"))?.Dec("fee") ?? throw Fail(code + "RNG09");

        app.MapPost(root + "/" + eligibility, (HttpContext ctx) => Json(Limits(ctx.User())));
        app.MapGet(root + "/eligibility-criteria", () => Json(new JsonObject { ["responseCode"] = code + "SUC00", ["Criteria"] = rules["criteria"].Copy(), ["audioLink"] = rules.Str("audioLink") }));
        app.MapGet(root + "/service-fee", (int amount) => Json(new JsonObject { ["responseCode"] = code + "SUC00", ["fee"] = Fee(amount) }));
        app.MapGet(root + "/labour-card-eligibility", (HttpContext ctx, string labourCardId) =>
            Json(new JsonObject { ["Status"] = labourCardId == ctx.User().Profile().Str("LabourCardId") ? Employment(ctx.User()).Str("labourCardStatus") : "NotFound" }));
        app.MapGet(root + "/" + activeStatus, (HttpContext ctx) => Json(new JsonObject { ["Status"] = ctx.User().Items(key).Any(a => a.Bool("active")) }));

        app.MapPost(root + "/offer-loan", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var limits = Limits(user);
            var amount = body.Dec("Amount");
            if (limits.Str("responseCode") != code + "SUC00")
            {
                return Json(new JsonObject { ["responseCode"] = limits.Str("responseCode"), ["responseDescription"] = "Not eligible" });
            }

            if (amount < limits.Dec("minimumEligibleAmount") || amount > limits.Dec("maximumEligibleAmount"))
            {
                return Json(new JsonObject { ["responseCode"] = code + "RNG09", ["responseDescription"] = "Amount out of range" });
            }

            var id = NewId();
            user.List(key).Add(new JsonObject { ["id"] = id, ["Amount"] = amount, ["Fee"] = Fee(amount), ["date"] = Now(), ["active"] = true });
            Credit(user.Card(), amount, merchant);
            return Json(new JsonObject
            {
                ["responseCode"] = code + "SUC00",
                ["responseDescription"] = "Success",
                ["receiptUrl"] = $"{ctx.Request.Scheme}://{ctx.Request.Host}/documents/receipt/{id}",
            });
        });
    }

    private static void MapHr(WebApplication app)
    {
        app.MapGet("/hr/v1/user/leaves/balances", (HttpContext ctx) => Json(Leaves(ctx.User())["balances"].Copy()));
        app.MapGet("/hr/v1/user/leaves", (HttpContext ctx) => Json(Leaves(ctx.User())["requests"].Copy()));
        app.MapGet("/hr/v1/user/probation-status", (HttpContext ctx) =>
        {
            var employer = Employment(ctx.User());
            var joined = DateTime.Parse(ctx.User().Profile().Str("RegistrationDate"), CultureInfo.InvariantCulture);
            return Json(new JsonObject { ["isInProbation"] = joined > DateTime.Now.AddMonths(-employer.Int("probationMonths")), ["departmentNotExists"] = false });
        });
        app.MapGet("/hr/v1/user/corporate/subscription/status", (HttpContext ctx) => Text(Employment(ctx.User()).Bool("hrSubscribed") ? "true" : "false"));

        app.MapPost("/hr/v1/user/leaves", async (HttpContext ctx) =>
        {
            var leaves = Leaves(ctx.User());
            var form = await ctx.Request.ReadFormAsync();
            var start = DateTime.Parse(form["StartDate"], CultureInfo.InvariantCulture).Date;
            var end = DateTime.Parse(form["EndDate"], CultureInfo.InvariantCulture).Date;
            var days = (int)(end - start).TotalDays + 1;
            var balance = leaves.Items("balances").FirstOrDefault(b => b["type"].Int("Id") == int.Parse(form["TypeId"], CultureInfo.InvariantCulture)) ?? throw Fail("LeavePolicyDoesntExists", 404);
            if (days <= 0)
            {
                throw Fail("InvalidAmount");
            }

            if (leaves.Items("requests").Any(r => r.Str("Status") != "Rejected"
                && DateTime.Parse(r.Str("startDate"), CultureInfo.InvariantCulture) <= end && DateTime.Parse(r.Str("endDate"), CultureInfo.InvariantCulture) >= start))
            {
                throw Fail("AlreadyRequestedForSameDays");
            }

            if (balance.Dec("Balance") < days)
            {
                throw Fail("LeavePolicyDoesntExists");
            }

            balance["Balance"] = balance.Dec("Balance") - days;
            leaves.List("requests").Insert(0, new JsonObject
            {
                ["typeName"] = balance["type"].Str("Name"),
                ["startDate"] = start.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                ["endDate"] = end.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                ["Duration"] = days,
                ["Status"] = "Pending",
                ["note"] = form["Note"].ToString(),
            });
            return Results.Ok();
        });

        // Payslips: one for each month since the user joined, up to the last one paid.
        app.MapGet("/hr/v1/user/payslips/all", (HttpContext ctx) =>
        {
            var joined = DateTime.Parse(ctx.User().Profile().Str("RegistrationDate"), CultureInfo.InvariantCulture);
            var months = new JsonArray();
            for (var month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1); month >= joined.AddDays(1 - joined.Day) && months.Count < 12; month = month.AddMonths(-1))
            {
                months.Add(new JsonObject { ["SalaryMonth"] = month.Month, ["SalaryYear"] = month.Year });
            }

            return Json(months);
        });

        app.MapGet("/hr/v1/user/payslips/{month:int}/{year:int}/attachment", (HttpContext ctx, int month, int year) =>
            Text($"{ctx.Request.Scheme}://{ctx.Request.Host}/documents/payslip/{ctx.User().Id()}-{year:0000}-{month:00}"));
    }

    private static JsonObject Leaves(JsonObject user) => (user["leaves"] ??= Db["leaves"].Copy()).AsObject();

    /// <summary>Unemployment insurance: a premium plan paid in full or by installments from the card.</summary>
    private static void MapInsurance(WebApplication app)
    {
        const string v1 = "/UnempInsurance/v1/user/subscription", v2 = "/UnempInsurance/v2/user/subscription";

        app.MapGet("/UnempInsurance/v2/payment/options", () => Json(Db["iloe"]["paymentOptions"].Copy()));
        app.MapGet(v2, (HttpContext ctx) => Json(Subscription(ctx.User(), v2: true)));
        app.MapGet(v1, (HttpContext ctx) => Json(Subscription(ctx.User(), v2: false)));
        app.MapGet(v2 + "/installments", (HttpContext ctx) => Json(Installments(ctx.User())));
        app.MapGet(v1 + "/installment", (HttpContext ctx) => Json(Installments(ctx.User())));

        app.MapPost("/UnempInsurance/v2/user/subscribe", async (HttpContext ctx) =>
        {
            var user = ctx.User();
            var body = await ctx.Request.Body();
            var option = Db["iloe"].Items("paymentOptions").FirstOrDefault(o => o.Int("id") == body.Int("paymentOptionId")) ?? throw Fail("InvalidAmount");
            var count = option.Int("installments");
            var policy = new JsonObject
            {
                ["subscriptionId"] = Db.Int("nextOrderNumber") + 70000,
                ["policyNumber"] = "ILOE-" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                ["option"] = option.Str("name"),
                ["expiryDate"] = Now(365),
                ["isAutoPayment"] = true,
                ["status"] = "PENDINGPAYMENT",
                ["installments"] = new JsonArray(Enumerable.Range(1, count).Select(n => (JsonNode)new JsonObject
                {
                    ["installmentId"] = n,
                    ["installmentNo"] = n,
                    ["dueDate"] = Now((n - 1) * 365 / count),
                    ["dueAmount"] = new JsonObject { ["amount"] = Math.Round(option.Dec("totalAmount") / count, 2), ["currency"] = "AED" },
                    ["status"] = "Due",
                }).ToArray()),
            };
            Db["nextOrderNumber"] = Db.Int("nextOrderNumber") + 1;
            user["iloe"] = policy;
            if (user.Card().Dec("balance") >= policy["installments"][0]["dueAmount"].Dec("amount"))
            {
                PayInstallment(user, 1);
            }

            return Results.Ok();
        });

        app.MapPost(v2 + "/pay-installment", async Task<IResult> (HttpContext ctx) => Json(PayInstallment(ctx.User(), (await ctx.Request.Body()).Int("installmentNo"))));
        app.MapPost(v2 + "/renew", (HttpContext ctx) =>
        {
            var policy = ctx.User()["iloe"] ?? throw Fail("ILOEWorkderDetailsNotFoundError", 404);
            var unpaid = policy.Items("installments").FirstOrDefault(i => i.Str("status") != "Paid");
            if (unpaid != null)
            {
                return Json(PayInstallment(ctx.User(), unpaid.Int("installmentNo")));
            }

            Debit(ctx.User(), policy.Items("installments").Sum(i => i["dueAmount"].Dec("amount")), "Unemployment insurance renewal");
            policy["expiryDate"] = DateTime.Parse(policy.Str("expiryDate"), CultureInfo.InvariantCulture).AddYears(1).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            policy["status"] = "SUBSCRIBED";
            return Json(new JsonObject { ["status"] = "Success", ["title"] = "Policy renewed", ["description"] = "Your policy runs until " + policy.Str("expiryDate")[..10] });
        });

        foreach (var path in new[] { v1, v2 })
        {
            app.MapPut(path, async (HttpContext ctx) =>
            {
                var policy = ctx.User()["iloe"] ?? throw Fail("ILOEWorkderDetailsNotFoundError", 404);
                policy["isAutoPayment"] = (await ctx.Request.Body()).Bool("isAutoPaymentEnabled");
                return Results.Ok();
            });
        }
    }

    private static JsonObject PayInstallment(JsonObject user, int number)
    {
        var policy = user["iloe"] ?? throw Fail("ILOEWorkderDetailsNotFoundError", 404);
        var installment = policy.Items("installments").FirstOrDefault(i => i.Int("installmentNo") == number && i.Str("status") != "Paid") ?? throw Fail("NoAmountDue");
        Debit(user, installment["dueAmount"].Dec("amount"), $"Unemployment insurance ({policy.Str("option")} {number})");
        installment["status"] = "Paid";
        policy["status"] = "SUBSCRIBED";
        return new JsonObject { ["status"] = "Success", ["title"] = "Payment successful", ["description"] = $"Installment {number} of policy {policy.Str("policyNumber")} is paid." };
    }

    private static JsonObject Subscription(JsonObject user, bool v2)
    {
        var policy = user["iloe"];
        var result = new JsonObject
        {
            ["status"] = policy?.Str("status") ?? "UNSUBSCRIBED",
            ["Video"] = Db["videos"]["iloe"].Copy(),
            ["isSubscribedByCorporate"] = false,
        };
        if (policy == null)
        {
            return result;
        }

        result["detail"] = new JsonObject
        {
            ["subscriptionId"] = v2 ? policy.Int("subscriptionId") : policy.Str("subscriptionId"),
            ["name"] = $"{user.Profile().Str("FirstName")} {user.Profile().Str("LastName")}",
            ["policyNumber"] = policy.Str("policyNumber"),
            ["phoneNumber"] = user.Profile().Str("PhoneNumber"),
            ["paymentOption"] = policy.Str("option"),
            ["expiryDate"] = policy.Str("expiryDate"),
            ["isAutoPayment"] = policy.Bool("isAutoPayment"),
            ["isFullyPaid"] = policy.Items("installments").All(i => i.Str("status") == "Paid"),
        };
        if (v2)
        {
            var unpaid = policy.Items("installments").Where(i => i.Str("status") != "Paid").ToList();
            result["tag"] = new JsonObject { ["text"] = unpaid.Count == 0 ? "Fully paid" : $"{unpaid.Count} installment(s) due", ["priority"] = unpaid.Count == 0 ? "Low" : "High" };
            result["policyStatus"] = new JsonObject
            {
                ["title"] = policy.Str("status") == "SUBSCRIBED" ? "Your policy is active" : "Payment pending",
                ["description"] = "Policy " + policy.Str("policyNumber"),
                ["priority"] = unpaid.Count == 0 ? "Low" : "High",
                ["renewalInfo"] = new JsonObject
                {
                    ["showCTA"] = unpaid.Count == 0,
                    ["ctaAction"] = "Renew",
                    ["ctaText"] = "Renew now",
                    ["totalAmount"] = new JsonObject { ["amount"] = policy.Items("installments").Sum(i => i["dueAmount"].Dec("amount")), ["currency"] = "AED" },
                },
            };
        }

        return result;
    }

    private static JsonObject Installments(JsonObject user)
    {
        var policy = user["iloe"] ?? throw Fail("ILOEWorkderDetailsNotFoundError", 404);
        var items = policy.Items("installments").ToList();
        var unpaid = items.Where(i => i.Str("status") != "Paid").ToList();
        return new JsonObject
        {
            ["totalInstallmentsCount"] = items.Count,
            ["paidInstallmentsCount"] = items.Count - unpaid.Count,
            ["overallStatus"] = unpaid.Count == 0 ? "Paid" : "Due",
            ["remainingAmount"] = new JsonObject { ["amount"] = unpaid.Sum(i => i["dueAmount"].Dec("amount")), ["currency"] = "AED" },
            ["installments"] = new JsonArray(items.Select(i =>
            {
                var copy = i.Copy().AsObject();
                copy["cta"] = new JsonObject { ["text"] = "Pay now", ["isEnabled"] = i.Str("status") != "Paid" && i == unpaid.FirstOrDefault() };
                return (JsonNode)copy;
            }).ToArray()),
        };
    }

    /// <summary>QuavoZo membership: a monthly plan (charged on subscribing) with life insurance and a lucky draw.</summary>
    private static void MapMembership(WebApplication app)
    {
        const string root = "/membership/v1/quavozo";
        var plan = Db["quavozo"];

        app.MapGet(root, (HttpContext ctx) =>
        {
            var user = ctx.User();
            var membership = user["quavozo"];
            var data = plan["offer"].Copy().AsObject();
            data["isActive"] = membership?.Bool("isActive") ?? false;
            data["userHasCanceled"] = membership != null && !membership.Bool("isActive");
            data["nextBilling"] = membership?.Str("nextBilling");
            if (membership?.Bool("isActive") == true)
            {
                data["lifeInsurancePolicyDetails"] = new JsonObject
                {
                    ["policyHolderName"] = $"{user.Profile().Str("FirstName")} {user.Profile().Str("LastName")}",
                    ["policyNumber"] = membership.Str("policyNumber"),
                    ["isActive"] = true,
                    ["claimAmount"] = plan.Str("claimAmount"),
                    ["nomineeDetails"] = membership["nominee"].Copy(),
                };
                data["luckyDrawDetailsDto"] = new JsonObject
                {
                    ["ticketNumber"] = membership.Str("ticketNumber"),
                    ["name"] = user.Profile().Str("FirstName"),
                    ["nextDrawAt"] = plan.Str("nextDrawAt"),
                    ["prize"] = plan.Str("prize"),
                };
            }

            return Json(new JsonObject { ["isSuccessful"] = true, ["data"] = data });
        });

        app.MapPost(root + "/subscribe", (HttpContext ctx) =>
        {
            var user = ctx.User();
            if (user["quavozo"]?.Bool("isActive") == true)
            {
                throw new ApiError(400, "C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET", new JsonObject { ["isSuccessful"] = false, ["errorMessage"] = "C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET" });
            }

            var renewal = user["quavozo"] != null;
            Debit(user, plan["offer"].Dec("priceVatInclusive"), "QuavoZo membership");
            var nominee = user["quavozo"]?["nominee"].Copy();
            user["quavozo"] = new JsonObject
            {
                ["isActive"] = true,
                ["nextBilling"] = Now(30)[..10],
                ["policyNumber"] = "QZ-LI-" + user.Id()[..8].ToUpperInvariant(),
                ["ticketNumber"] = "QZ" + DateTime.Now.ToString("MMddHHmmss", CultureInfo.InvariantCulture),
                ["nominee"] = nominee,
            };
            return Json(new JsonObject { ["isSuccessful"] = true, ["data"] = new JsonObject { ["isRenewal"] = renewal } });
        });

        app.MapPut(root + "/unsubscribe", (HttpContext ctx) =>
        {
            var membership = ctx.User()["quavozo"] ?? throw QuavoZoError("C3_DEV_C3P_MEMBERSHIP_NOT_FOUND");
            membership["isActive"] = false;
            return Json(new JsonObject { ["isSuccessful"] = true, ["data"] = new JsonObject { ["previousSubscriptions"] = new JsonArray(plan["offer"].Str("price")) } });
        });

        app.MapGet(root + "/lucky-draw-winners", () => Json(new JsonObject { ["isSuccessful"] = true, ["data"] = plan["winners"].Copy() }));
        app.MapGet(root + "/life-insurance/relationships", () => Json(new JsonObject { ["isSuccessful"] = true, ["data"] = plan["relationships"].Copy() }));
        app.MapGet(root + "/life-insurance/supported-countries", () => Json(new JsonObject
        {
            ["isSuccessful"] = true,
            ["data"] = new JsonArray(Db.Items("countries").Select((c, i) => (JsonNode)new JsonObject
            {
                ["code"] = c.Str("Code"),
                ["code3"] = c.Str("code3"),
                ["isdCode"] = c.Str("IsdCode"),
                ["name"] = c.Str("Name"),
                ["isDefault"] = c.Str("Code") == "AE",
                ["isPopular"] = c.Bool("IsPopular"),
                ["displayOrder"] = i + 1,
            }).ToArray()),
        }));

        app.MapGet(root + "/life-insurance/certificate", (HttpContext ctx) =>
        {
            var membership = ctx.User()["quavozo"];
            return Json(membership?.Bool("isActive") == true
                ? new JsonObject { ["isSuccessful"] = true, ["data"] = Convert.ToBase64String(((FileContentHttpResult)Document("certificate", ctx.User().Id())).FileContents.Span) }
                : new JsonObject { ["isSuccessful"] = false, ["errorMessage"] = "C3_DEV_C3P_MEMBERSHIP_NOT_FOUND" });
        });

        app.MapPost(root + "/life-insurance/nominees", async (HttpContext ctx) =>
        {
            var membership = Active(ctx.User());
            if (membership["nominee"] != null)
            {
                throw QuavoZoError("C3_DEV_C3P_INSURANCE_NOMINEE_ALREADY_EXISTS");
            }

            membership["nominee"] = Nominee(await ctx.Request.Body(), NewId());
            return Json(new JsonObject { ["isSuccessful"] = true, ["data"] = membership["nominee"].Copy() });
        });

        app.MapPatch(root + "/life-insurance/nominees/{nomineeId}", async (HttpContext ctx, string nomineeId) =>
        {
            var membership = Active(ctx.User());
            if (membership["nominee"]?.Str("id") != nomineeId)
            {
                throw QuavoZoError("C3_DEV_C3P_INSURANCE_NOMINEE_NOT_FOUND");
            }

            membership["nominee"] = Nominee(await ctx.Request.Body(), nomineeId);
            return Json(new JsonObject { ["isSuccessful"] = true, ["data"] = membership["nominee"].Copy() });
        });
    }

    private static JsonObject Active(JsonObject user) =>
        user["quavozo"]?.Bool("isActive") == true ? user["quavozo"].AsObject() : throw QuavoZoError("C3_DEV_C3P_MEMBERSHIP_NOT_FOUND");

    private static JsonObject Nominee(JsonObject body, string id)
    {
        if (string.IsNullOrWhiteSpace(body.Str("phoneNumber")))
        {
            throw QuavoZoError("C3_DEV_C3P_INSURANCE_NOMINEE_PHONE_NUMBER_NOT_FOUND");
        }

        var relationship = Db["quavozo"].Items("relationships").FirstOrDefault(r => r.Int("id") == body.Int("relationshipTypeId"))?.Str("name") ?? "Nominee";
        return new JsonObject
        {
            ["id"] = id,
            ["name"] = body.Str("name"),
            ["relationshipTypeId"] = body.Int("relationshipTypeId"),
            ["countryCode"] = body.Str("countryCode"),
            ["phoneNumber"] = body.Str("phoneNumber"),
            ["policyDetails"] = new JsonArray($"{relationship}: {body.Str("name")}", $"Cover: {Db["quavozo"].Str("claimAmount")}"),
        };
    }

    private static ApiError QuavoZoError(string error) => new(400, error, new JsonObject { ["isSuccessful"] = false, ["errorMessage"] = error });

    /// <summary>The documents the app opens by URL, written from the state they describe.</summary>
    private static IResult Document(string kind, string id)
    {
        string title, body;
        switch (kind)
        {
            case "terms" when Db["termsAndConditions"][id] is { } terms:
                title = terms.Str("title");
                body = terms.Str("text");
                break;
            case "payslip" when UserById(id[..36]) is { } user && DateTime.TryParse(id[37..] + "-01", CultureInfo.InvariantCulture, out var month):
                var salary = Employment(user).Dec("salary");
                title = $"Payslip {month:MMMM yyyy}";
                body = $"{user.Profile().Str("FirstName")} {user.Profile().Str("LastName")}, {user.Profile().Str("CorporateName")}: net salary AED {salary:0.00}";
                break;
            case "certificate" when UserById(id) is { } holder && holder["quavozo"] is { } membership:
                title = "Life insurance certificate";
                body = $"Policy {membership.Str("policyNumber")}, cover {Db["quavozo"].Str("claimAmount")}, nominee {membership["nominee"]?.Str("name") ?? "none"}";
                break;
            case "receipt" when Db.Items("users").SelectMany(u => u.Items("salaryAdvance").Concat(u.Items("ewa"))).FirstOrDefault(a => a.Str("id") == id) is { } advance:
                title = "Receipt";
                body = $"Advance of AED {advance.Dec("Amount"):0.00} (fee AED {advance.Dec("Fee"):0.00}) on {advance.Str("date")}";
                break;
            default:
                throw Fail("NotFound", 404);
        }

        // Receipts, payslips and certificates are PDF files (the app renders their pages); the terms are a web page.
        if (kind != "terms")
        {
            return Results.File(Pdf(title, body), "application/pdf", kind + ".pdf");
        }

        return Results.Content($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1><p>{WebUtility.HtmlEncode(body)}</p></body></html>\n", "text/html; charset=utf-8");
    }

    /// <summary>A one-page PDF holding the title and the text (Helvetica, A4).</summary>
    private static byte[] Pdf(string title, string body)
    {
        static string Escape(string text) => text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var content = $"BT /F1 18 Tf 50 780 Td ({Escape(title)}) Tj /F1 11 Tf 0 -30 Td ({Escape(body)}) Tj ET";
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }

        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }
}
