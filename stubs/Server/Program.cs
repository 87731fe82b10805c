// Stand-in for the app's three servers on one loopback port: the insurer's web service
// (/mobilewebserviceV2/api, also /mobilewebservice/api and /api), its sign-in server
// (/eportalauthserver) and the SlydePay payment provider. In memory, one request at a time.
//   dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
// The calls under /test are for tests only: they read what the server kept, and play the parts no
// app call plays (paying an invoice, pushing a notification, releasing a new least app version, a policy
// running out).
using System.Text.RegularExpressions;
using PelneFen.Server;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);   // "Now listening on: ..."
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNamingPolicy = null;   // the app's own names: camelCase, PascalCase and UPPER_SNAKE alike
    o.SerializerOptions.IncludeFields = true;
});
builder.Services.Configure<RouteHandlerOptions>(o => o.ThrowOnBadRequest = true);
var app = builder.Build();

var gate = new SemaphoreSlim(1);
app.Use(async (context, next) =>
{
    // Some app URLs are joined with a doubled slash (".../mobileversion/check//202002081/ANDROID").
    context.Request.Path = new PathString(Regex.Replace(context.Request.Path.Value ?? "", "/{2,}", "/"));
    await gate.WaitAsync();
    try { await next(); }
    catch (BadHttpRequestException e) when (!context.Response.HasStarted)
    {
        context.Response.StatusCode = 400;
        await context.Response.WriteAsJsonAsync(new { state = false, success = false, message = e.Message });
    }
    finally { gate.Release(); }
});
app.UseRouting();

AuthServer.Map(app.MapGroup("/eportalauthserver"));
foreach (var prefix in new[] { "/mobilewebserviceV2/api", "/mobilewebservice/api", "/api" }) WebService.Map(app.MapGroup(prefix));
PaymentProvider.Map(app);
foreach (var prefix in new[] { "/uploads", "/webserviceV2/uploads" })
    app.MapGet(prefix + "/{**file}", (string file) => Db.Files.TryGetValue("/uploads/" + file, out var f) ? Results.File(f.bytes, f.mime) : Results.NotFound());

// The schedules and the motor certificate the app opens in the browser: a plain page made from the policy.
app.MapGet("/mobilewebserviceV2/PolicySchedule/{doc}/{id}", (string doc, string id) =>
    Db.Policies.FirstOrDefault(p => p.id.ToString() == id && p.txtState == "E") is { } p
        ? Results.Content($"<html><body><h1>{doc}</h1><p>Policy No: {p.polNo}</p><p>Insured: {p.custName}</p><p>Product: {p.prdName}, {p.rskName}</p>" +
            $"<p>From {p.fromDate:dd/MM/yyyy} to {p.toDate:dd/MM/yyyy}</p><p>Sum insured: {p.curCode} {p.si}</p><p>Premium: GHS {p.prem}</p>" +
            string.Concat(p.insMotorRisk.Select(r => $"<p>Vehicle: {r.regNo} {r.make} {r.model}</p>")) + "</body></html>", "text/html")
        : Results.NotFound());

var test = app.MapGroup("/test");
test.MapGet("/otp/{user}", (string user) => Db.FindUser(user) is { } u && Db.Otps.TryGetValue(u.uuid, out var otp)
    ? Results.Json(new { u.uuid, u.userName, otp.code, otp.used }) : Results.NotFound());
test.MapGet("/reset/{email}", (string email) => Db.Resets.TryGetValue(email, out var password) ? Results.Json(new { email, password }) : Results.NotFound());
test.MapPost("/minversion/{platform}/{version}", (string platform, long version) => Data.MinVersions[platform] = version);
test.MapPost("/invoices/{payToken}/paid", (string payToken) =>
{
    if (Db.Invoices.FirstOrDefault(i => i.payToken == payToken) is not { } invoice) return Results.NotFound();
    invoice.status = "CONFIRMED";
    return Results.Json(invoice);
});
// A year passes for a policy: its period moves a year back, so an active one has run out.
test.MapPost("/policies/{id}/lapsed", (int id) =>
{
    if (Db.Policies.FirstOrDefault(p => p.id == id) is not { } policy) return Results.NotFound();
    (policy.fromDate, policy.toDate) = (policy.fromDate.AddYears(-1), policy.toDate.AddYears(-1));
    return Results.Json(policy);
});
test.MapPost("/notifications", (Notification n) =>
{
    n.Id = Db.NextId();
    Db.Notifications.Add(n);
    return n;
});
var kept = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase)
{
    ["users"] = () => Db.Users, ["policies"] = () => Db.Policies, ["claims"] = () => Db.Claims, ["claimdocs"] = () => Db.ClaimDocs,
    ["feedback"] = () => Db.Feedback, ["quoterequests"] = () => Db.QuoteRequests, ["invoices"] = () => Db.Invoices,
    ["paymentlogs"] = () => Db.PaymentLogs, ["billing"] = () => Db.Billing, ["devices"] = () => Db.Devices, ["stafflogs"] = () => Db.StaffLogs,
    ["locations"] = () => Db.Locations, ["notifications"] = () => Db.Notifications, ["points"] = () => Db.Points
};
test.MapGet("/{list}", (string list) => kept.TryGetValue(list, out var read) ? Results.Json(read()) : Results.NotFound());

app.Run();
