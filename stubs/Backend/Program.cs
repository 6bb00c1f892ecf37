// Stands in for the bank's API servers and its OAuth sign-in service: one local program on 127.0.0.1:5058 (override with --urls).
using Backend;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrWhiteSpace(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5058");
}

builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
Store.Load();

// One request at a time: the state is plain JSON changed in place. An ApiError becomes the answer
// the app's ApiClient reads: its status, and the error code as the body.
app.Use(async (ctx, next) =>
{
    await Store.Gate.WaitAsync();
    try
    {
        await next(ctx);
    }
    catch (ApiError error)
    {
        ctx.Response.StatusCode = error.Status;
        ctx.Response.ContentType = error.Json == null ? "text/plain" : "application/json";
        await ctx.Response.WriteAsync(error.Json?.ToJsonString() ?? error.Message);
    }
    finally
    {
        Store.Gate.Release();
        Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
    }
});

SignIn.Map(app);
Accounts.Map(app);
Payments.Map(app);
MoneyTransfers.Map(app);
Benefits.Map(app);
Content.Map(app);

Console.WriteLine($"Backend stand-in listening on {string.Join(", ", builder.Configuration["urls"] ?? "http://127.0.0.1:5058")}");
app.Run();
