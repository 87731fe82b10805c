// Stand-in for the insurer's mobile web service (/mobilewebserviceV2/api; the same handlers answer
// /mobilewebservice/api and /api, the paths of the app's older endpoint classes). Anonymous, as the
// app calls it: the customer is the uuid in the path or the body.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;

namespace PelneFen.Server;

class OldUserJson { public string emailOrMobile; }
class UserMigrationJson { public int? oldClientId; public int newClientId; }
class Referal { public string email, name, mobile, platform; public int? uuid; }
class ConfirmPayJson { public string firstName, lastName, email; }

static class WebService
{
    const int ReferralPoints = 10; // to the owner of a referral code, for each confirmed purchase that used it
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Map(RouteGroupBuilder g)
    {
        g.MapPost("migration/olduser", (OldUserJson o) =>
            Data.OldUsers.FirstOrDefault(u => Db.Same(u.email, o.emailOrMobile) || Db.Same(u.phone, o.emailOrMobile)) is { } old
                ? Reply.Ok(old, "Customer found") : Reply.Fail("No customer of the old portal has this email or phone number"));
        g.MapPost("migration/usermigration", (UserMigrationJson m) =>
        {
            if (!Data.OldUsers.Any(u => u.id == m.oldClientId) || Db.ByUuid(m.newClientId) == null) return Reply.Fail("Unknown customer");
            foreach (var p in Db.Policies.Where(p => p.clientId == m.oldClientId)) p.clientId = p.custId = m.newClientId;
            foreach (var c in Db.Claims.Where(c => c.clientId == m.oldClientId.ToString())) c.clientId = m.newClientId.ToString(Inv);
            return Reply.Ok(null, "Your policies and claims have been moved to your new account");
        });
        g.MapPost("staff/log", (StaffLog l) =>
        {
            if (!Data.StaffCodes.Any(c => Db.Same(c, l.code))) return Reply.Fail("Unknown staff code");
            if (Db.ByUuid(l.userId) == null) return Reply.Fail("Unknown customer");
            (l.id, l.createdDate) = (Db.NextId(), DateTime.Now);
            Db.StaffLogs.Add(l);
            return Reply.Ok(null, "Staff referral logged");
        });
        g.MapPost("Files/profilepics", async (HttpRequest r) =>
        {
            var file = r.HasFormContentType ? (await r.ReadFormAsync()).Files.GetFile("PROFILE_PIC") : null;
            if (file == null || file.Length == 0) return Reply.Fail("No picture was sent");
            var bytes = await Bytes(file);
            if (ImageType(bytes) is not { } mime) return Reply.Fail("The picture must be a PNG, JPEG or GIF image");
            var path = $"/uploads/profilepics/{Db.NextId()}_{Path.GetFileName(file.FileName)}";
            Db.Files[path] = (bytes, mime);
            return Reply.Ok(path, "Your picture has been saved");
        });
        g.MapPost("referral/generate", (Referal r) =>
        {
            if (Db.ByUuid(r.uuid) is not { } u) return Reply.Fail("Unknown customer");
            if (!Db.ReferralCodes.TryGetValue(u.uuid, out var code)) Db.ReferralCodes[u.uuid] = code = "REF" + u.uuid.ToString(Inv);
            return Reply.Ok(code, "Your referral code");
        });
        g.MapGet("referral/points/{uuid}", (string uuid) =>
            Customer(uuid) is { } u ? Reply.Ok(Db.Points.GetValueOrDefault(u.uuid).ToString(Inv), "Your points") : Reply.Fail("Unknown customer"));

        // Lists of values and settings
        g.MapGet("offices/lov", () => Reply.Ok(Data.Offices));
        g.MapGet("applicationsettings/{id?}", () => Reply.Ok(new[] { Data.AppSettings }));
        g.MapGet("servicerisk/lov/{cover?}", (string cover) => Data.Find(Data.MotorCovers, cover) is { } c
            ? Reply.Ok(Data.Usages.Where(u => Data.CoverUsages[c.code].Contains(u.code)).ToList()) : Reply.Fail("Unknown cover"));
        g.MapGet("products/motor/lov", () => Reply.Ok(Data.MotorCovers));
        g.MapGet("currencies/lov", () => Reply.Ok(Data.Currencies));
        g.MapGet("currency/lov", () => Reply.Ok(Data.Currencies));
        g.MapGet("makemodels/lov", () => Reply.Ok(Data.Makes));
        g.MapGet("motorrisks/lov", () => Reply.Ok(Data.BodyTypes));
        g.MapGet("products/lov", () => Reply.Ok(Data.Products.Select(l => new { CODE = l.code, NAME = l.name }).ToList()));
        g.MapGet("product/lov", () => Reply.Ok(Data.Products.Select(l => new { CODE = l.code, NAME = l.name }).ToList()));
        g.MapGet("risk/lov/{product}", (string product) =>
        {
            var risks = Data.Find(Data.MotorCovers, product) is { } c ? Data.Usages.Where(u => Data.CoverUsages[c.code].Contains(u.code))
                : Db.Same(product, "FP01") ? Data.HomeCovers : null;
            return risks == null ? Reply.Fail("Unknown product") : Reply.Ok(risks.Select(l => new { CODE = l.code, NAME = l.name }).ToList());
        });
        g.MapGet("payment/option", () => Reply.Ok(Data.PayOptions));
        g.MapGet("deliveries", () => Reply.Ok(new[] { new { id = 1, charge = (double)Data.DeliveryFee } }));

        // Quotes ("P") and underwriting ("W", awaiting payment)
        g.MapPost("motorquote/process", (MotorPremium m) => Process(Premiums.Motor(m, false, out var p), p, m.id, false, true));
        g.MapPost("motorunderwriting/process", (MotorPremium m) => Process(Premiums.Motor(m, true, out var p), p, m.id, true, true));
        g.MapPost("travelquote/process", (TravelPremium t) => Process(Premiums.Travel(t, false, out var p), p, t.POL_ID ?? t.id, false));
        g.MapPost("travelunderwriting/process", (TravelPremium t) => Process(Premiums.Travel(t, true, out var p), p, t.POL_ID ?? t.id, true));
        g.MapPost("homeownersquote/process", (HomePremium h) => Process(Premiums.Home(h, false, out var p), p, h.POL_ID ?? h.id, false));
        g.MapPost("homeownersunderwriting/process", (HomePremium h) => Process(Premiums.Home(h, true, out var p), p, h.POL_ID ?? h.id, true));
        g.MapPost("personalaccidentsquote/process", (PAPremium a) => Process(Premiums.Pa(a, false, out var p), p, a.polId ?? a.id, false));
        g.MapPost("personalaccidentsunderwriting/process", (PAPremium a) => Process(Premiums.Pa(a, true, out var p), p, a.polId ?? a.id, true));
        g.MapPost("motorquote", (MotorPremium m) => Premiums.Motor(m, false, out var p) is { } err
            ? new { state = false, message = err, data = 0d } : new { state = true, message = "Premium computed", data = (double)p.premBc });
        g.MapPost("requestquote/save", (QuoteRequest q) =>
        {
            if (new[] { q.Product, q.Username, q.PhoneNumber, q.QuoteDescription }.Any(string.IsNullOrWhiteSpace))
                return Reply.Fail("Please provide the product, your name, your phone number and a description");
            if (q.SumInsured <= 0 || q.DurationInWeeks <= 0) return Reply.Fail("Please give the sum insured and the duration");
            (q.id, q.DateCreated, q.Status) = (Db.NextId(), DateTime.Now, "NEW");
            Db.QuoteRequests.Add(q);
            return Reply.Ok(null, "Quote request received");
        });
        g.MapGet("quote/customer/{phone}", (string phone) =>
            Reply.Ok(Db.Policies.Where(p => p.txtState == "P" && Db.Same(p.custPhone, phone)).Select(QuoteHeader).ToList()));
        g.MapGet("quote/headchild/{tel}", (string tel) => Db.Policies.LastOrDefault(p => p.txtState == "P" && Db.Same(p.custPhone, tel)) is { } p ? QuoteHeader(p) : null);
        g.MapGet("Quote/{id?}", (string id) => Summaries(Db.Policies.Where(p => p.txtState == "P" && (id == null || p.id.ToString(Inv) == id))));
        // A quote is completed when it goes on to underwriting.
        g.MapPost("quote/completion", ([FromBody] string quoteId) =>
        {
            var p = Db.Policies.FirstOrDefault(p => p.id.ToString(Inv) == quoteId?.Trim() && p.txtState == "P");
            if (p != null) p.txtState = "W";
            return p != null;
        });
        g.MapGet("quote/completion/{id}", (string id) => Db.Policies.FirstOrDefault(p => p.id.ToString(Inv) == id) is { } p && p.txtState != "P"
            ? new { state = true, message = "Quote completed" } : new { state = false, message = "Quote not completed" });

        // Policies and payment
        g.MapGet("policy/customer/{uuid?}", (string uuid) =>
        {
            if (Customer(uuid) is not { } u) return Reply.Fail("Unknown customer");
            var list = Db.Policies.Where(p => p.clientId == u.uuid).OrderByDescending(p => p.createdDate).ToList();
            foreach (var p in list.Where(p => p.txtState == "E" && p.toDate < DateTime.Today)) p.txtState = "L";
            return list.Count == 0 ? Reply.Ok(null, "You have no policies yet") : Reply.Ok(list);
        });
        g.MapGet("policy/payment/history/{uuid?}", (string uuid) => Customer(uuid) is { } u
            ? Reply.Ok(Db.Billing.Where(b => b.clientId == u.uuid).OrderByDescending(b => b.createdDate).ToList()) : Reply.Fail("Unknown customer"));
        g.MapGet("policy/headchild/{sysid}", (string sysid) => Db.Policies.FirstOrDefault(p => p.id.ToString(Inv) == sysid) is { } p ? Header(p) : null);
        g.MapGet("Policy/{id?}", (string id) => Summaries(Db.Policies.Where(p => id == null || p.clientId?.ToString(Inv) == id)));
        g.MapGet("policy/existingpolicy/{**reg}", (string reg) =>
        {
            var p = Db.Policies.Where(x => x.txtState is "E" or "L" && x.insMotorRisk.Any(r => Db.Same(r.regNo, reg))).MaxBy(x => x.toDate);
            if (p == null) return Reply.Fail("No policy was found for this registration number");
            var r = p.insMotorRisk[0];
            return Reply.Ok(new
            {
                p.id, fullname = p.custName, phone = p.custPhone, email = p.custEmail, polType = p.prdCode, p.curCode, vehUsage = p.rskCode, r.cc,
                r.noSeats, vehRegNo = r.regNo, yearManuf = r.manufYear?.ToString(Inv), vehicleValue = p.siFc, extraTppdAmount = r.addTppd, excess = r.buyBck
            }, "Policy found");
        });
        g.MapPost("policypayment/log", (PaymentLog l) => LogPayment(l));
        g.MapPost("payment/log", (PaymentLog l) => LogPayment(l));
        g.MapGet("payment/check/{polId}/{clientId}", (string polId, string clientId) =>
            Db.PaymentLogs.LastOrDefault(l => l.polId?.ToString(Inv) == polId && l.clientId?.ToString(Inv) == clientId) is { } l
                ? new { state = true, l.token } : new { state = false, token = (string)null });
        // ".../confirm/CONFIRMED42" (POST) or ".../confirm/CONFIRMED/{status}/{id}" (GET): the id is the number at the end.
        g.MapPost("policy/confirm/{**rest}", (string rest, ConfirmPayJson c) => Confirm(rest, c));
        g.MapGet("policy/confirm/{**rest}", (string rest) => Confirm(rest, null));

        // Claims, feedback and the rest
        g.MapPost("claims/save", (Claim c) =>
        {
            if (new[] { c.personName, c.personTel, c.polNo, c.description }.Any(string.IsNullOrWhiteSpace))
                return Reply.Fail("Please provide your name, your phone number, the policy number and a description");
            if (c.productCode is "MP01" or "MP03" && string.IsNullOrWhiteSpace(c.subProdCode)) return Reply.Fail("Please provide the vehicle registration number");
            if (c.claimDate == default || c.claimDate.Date > DateTime.Today) return Reply.Fail("Please give a claim date that is not in the future");
            c.productName = Data.Find(Data.Products, c.productCode)?.name ?? c.productName;
            (c.id, c.createdDate, c.claimStatus) = (Db.NextId(), DateTime.Now, c.claimStatus ?? "1");
            Db.Claims.Add(c);
            return Reply.Ok(new { c.id, status = c.claimStatus }, "Your claim has been received");
        });
        g.MapPost("Files/claims", async (HttpRequest r) =>
        {
            var form = r.HasFormContentType ? await r.ReadFormAsync() : null;
            var claim = int.TryParse(form?["id"], out var id) ? Db.Claims.FirstOrDefault(c => c.id == id) : null;
            if (claim == null) return Reply.Fail("Unknown claim");
            if (form.Files.Count == 0) return Reply.Fail("No files were sent");
            var docs = new List<ClaimDoc>();
            foreach (var file in form.Files)   // part names may repeat: every part is a file
            {
                var d = new ClaimDoc { id = Db.NextId(), claimId = claim.id, fileName = Path.GetFileName(file.FileName), fileSize = (int)file.Length,
                    mimeType = file.ContentType ?? "application/octet-stream" };
                d.path = d.systemPath = $"/uploads/claims/{claim.id}/{d.id}_{d.fileName}";
                Db.Files[d.path] = (await Bytes(file), d.mimeType);
                Db.ClaimDocs.Add(d);
                docs.Add(d);
            }
            return Reply.Ok(docs, "Your documents have been received");
        });
        g.MapGet("claims/customer/{uuid?}", (string uuid) => Customer(uuid) is { } u
            ? Reply.Ok(Db.Claims.Where(c => c.clientId == u.uuid.ToString(Inv)).OrderByDescending(c => c.createdDate).ToList()) : Reply.Fail("Unknown customer"));
        g.MapPost("feedbacks/save", (Feedback f) =>
        {
            if (string.IsNullOrWhiteSpace(f.message)) return Reply.Fail("Please write a message to us");
            (f.id, f.status, f.createdDate) = (Db.NextId(), "RECEIVED", DateTime.Now);
            Db.Feedback.Add(f);
            return Reply.Ok(new { f.id, f.status }, "Thank you for your feedback");
        });
        g.MapGet("notification/{id}", (string id) =>
            Db.Notifications.FirstOrDefault(n => n.Id.ToString(Inv) == id) is { } n ? Reply.Ok(n) : Reply.Fail("No such notification"));
        g.MapGet("mobileversion/check/{version}/{platform?}", (string version, string platform) =>
        {
            var least = platform != null && Data.MinVersions.TryGetValue(platform, out var v) ? v : Data.MinVersions.Values.Min();
            var current = long.TryParse(version, out var n) && n >= least;
            return new { state = current, message = current ? "Up to date" : "Please update the app", data = Data.LatestVersion };
        });
        g.MapPost("device/save", (Device d) =>
        {
            if (string.IsNullOrWhiteSpace(d.DevId)) return Reply.Fail("No device id");
            var old = Db.Devices.FindIndex(x => x.DevId == d.DevId);
            d.Id = old >= 0 ? Db.Devices[old].Id : Db.NextId();
            if (old >= 0) Db.Devices[old] = d; else Db.Devices.Add(d);
            return Reply.Ok(null, "Device registered");
        });
        g.MapPost("locations/sendlocation", async (HttpRequest r) =>
        {
            Db.Locations.Add(await new StreamReader(r.Body).ReadToEndAsync());
            return new { state = true, message = "Location received", data = true };
        });
        g.MapPost("account/email/exists", ([FromBody] string email) =>
        {
            var exists = Db.Users.Any(u => Db.Same(u.email, email));
            return new { state = exists, message = exists ? "This email is registered" : "This email is not registered", data = (object)exists };
        });
        g.MapGet("user/{id}", (string id) => Customer(id) is { } u ? new
        {
            USR_SYS_ID = u.uuid, USR_FULL_NAME = u.firstName + " " + u.lastName, USR_F_NAME = u.firstName, USR_L_NAME = u.lastName,
            USR_GENDER = u.gender, USR_BIRTH_DATE = (DateTime?)u.birthDate, USR_PROFILE_IMG = u.profilePicture, USR_EMAIL = u.email,
            USR_PHONE_NUMBER1 = u.phoneNumber, USR_RESID_ADD = u.address
        } : null);
    }

    static User Customer(string uuid) => int.TryParse(uuid, out var id) ? Db.ByUuid(id) : null;

    static object Process(string err, Policy p, string id, bool buy, bool intStatus = false)
    {
        if (err != null) return Reply.Fail(err);
        if (buy && Db.ByUuid(p.clientId) == null) return Reply.Fail("Please sign in to buy a policy");
        // Underwriting goes on from the customer's own (or an anonymous) quote or pending policy when it names one.
        var old = buy && int.TryParse(id, out var n)
            ? Db.Policies.FindIndex(x => x.id == n && x.txtState is "P" or "W" && (x.clientId == null || x.clientId == p.clientId)) : -1;
        (p.id, p.createdDate, p.txtState) = old >= 0 ? (Db.Policies[old].id, Db.Policies[old].createdDate, "W") : (Db.NextId(), DateTime.Now, buy ? "W" : "P");
        if (old >= 0) Db.Policies[old] = p; else Db.Policies.Add(p);
        var status = intStatus ? (object)(buy ? 1 : 0) : p.txtState;
        return Reply.Ok(new { p.id, netPremFc = p.premFc, netPremBc = p.premBc, fullName = p.custName, status },
            buy ? "Your policy is awaiting payment" : "Quote computed");
    }

    static object LogPayment(PaymentLog l)
    {
        var invoice = Db.Invoices.FirstOrDefault(i => i.payToken == l.token);
        if (invoice == null) return Reply.Fail("Unknown payment token");
        if (Db.PaymentLogs.Any(x => x.token == l.token)) return Reply.Fail("Payment Log Saved");   // the app goes on to pay on this text
        if (Db.ByUuid(l.clientId) == null) return Reply.Fail("Unknown customer");
        if (l.polId != null && !Db.Policies.Any(p => p.id == l.polId && p.clientId == l.clientId)) return Reply.Fail("Unknown policy");
        if (Math.Round(l.amount ?? 0, 2) != Math.Round((decimal)invoice.amount, 2)) return Reply.Fail("The amount is not the invoice's amount");
        if (l.delivYn is not ("Y" or "N")) return Reply.Fail("Please select a delivery option");
        if (l.delivYn == "Y" && string.IsNullOrWhiteSpace(l.address)) return Reply.Fail("Please provide an address to which we can send your documents");
        if (l.delivYn == "N" && Data.Find(Data.Offices, l.branch) == null) return Reply.Fail("Please select the branch from which to pick up your documents");
        (l.id, l.createdDate, l.used) = (Db.NextId(), DateTime.Now, false);
        Db.PaymentLogs.Add(l);
        return Reply.Ok(null, "Payment log created");
    }

    /// <summary>Activates a policy once a payment logged for it has been paid at the payment provider.</summary>
    static object Confirm(string rest, ConfirmPayJson c)
    {
        var m = Regex.Match(rest ?? "", @"(\d+)$");
        var p = m.Success ? Db.Policies.FirstOrDefault(x => x.id == int.Parse(m.Groups[1].Value, Inv)) : null;
        if (!m.Success && Db.Users.FirstOrDefault(u => Db.Same(u.email, c?.email)) is { } owner)   // no id: the holder's paid policy
        {
            var log = Db.PaymentLogs.LastOrDefault(l => l.clientId == owner.uuid && !l.used && Paid(l));
            p = Db.Policies.FirstOrDefault(x => x.id == log?.polId) ?? Db.Policies.LastOrDefault(x => x.clientId == owner.uuid && x.txtState == "W");
        }
        if (p == null) return Reply.Fail("Policy not found");
        if (p.txtState == "E") return new { state = true, message = "The policy is already active", data = p.polNo, PH_POL_NO = p.polNo };
        var paid = Db.PaymentLogs.LastOrDefault(l => !l.used && (l.polId == p.id || (l.polId == null && l.clientId == p.clientId)) && Paid(l));
        if (paid == null) return Reply.Fail("Payment not confirmed");
        (paid.used, paid.polId) = (true, p.id);
        (p.txtState, p.polNo, p.rcpt) = ("E", $"{p.prdCode}/{DateTime.Today.Year}/{p.id:D6}", $"RCPT{paid.id:D6}");
        (p.delivYn, p.delivAdrs, p.delivBrnch, p.referal) = (paid.delivYn, paid.address, paid.branch, paid.referral);
        (p.netPremium, p.discountAmount, p.deliveryAmount, p.roadSideAsstFee) = (paid.netPremium, paid.discountAmount, paid.deliveryAmount, paid.rdSideAsstFee);
        Db.Billing.Add(new Billing
        {
            id = Db.NextId(), polNo = p.polNo, prem = (paid.amount ?? p.premBc).ToString("0.00", Inv), si = p.siFc, clientId = p.clientId, prdCode = p.prdCode,
            prdName = p.prdName, cvrCode = p.rskCode, cvrName = p.rskName, custName = p.custName, custPhone = p.custPhone, custEmail = p.custEmail,
            channel = p.channel, custDob = p.custDob, createdDate = DateTime.Now, createdBy = "MOBILE", status = "PAID"
        });
        var referrer = Db.ReferralCodes.FirstOrDefault(r => Db.Same(r.Value, paid.referral)).Key;
        if (referrer != 0 && referrer != p.clientId) Db.Points[referrer] = Db.Points.GetValueOrDefault(referrer) + ReferralPoints;
        return new { state = true, message = "Your policy is now active", data = p.polNo, PH_POL_NO = p.polNo };
    }

    static bool Paid(PaymentLog l) => Db.Invoices.Any(i => i.payToken == l.token && i.status == "CONFIRMED");

    static async Task<byte[]> Bytes(IFormFile file)
    {
        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        return ms.ToArray();
    }

    static string ImageType(byte[] b) =>
        b.Length > 3 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' ? "image/png"
        : b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF ? "image/jpeg"
        : b.Length > 3 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F' && b[3] == '8' ? "image/gif" : null;

    static List<object> Summaries(IEnumerable<Policy> list) =>
        list.Select(p => (object)new { PH_PRD_NAME = p.prdName, PH_PREM = p.premBc, PH_SYS_ID = p.id }).ToList();

    static object QuoteHeader(Policy p) => new
    {
        QH_SYS_ID = p.id, QH_FULL_NAME = p.custName, QH_CONTACT_NO = p.custPhone, QH_EMAIL = p.custEmail, QH_PRD_CODE = p.prdCode,
        QH_PRD_NAME = p.prdName, QH_RSK_CODE = p.rskCode, QH_RSK_NAME = p.rskName, QH_CUR_CODE = p.curCode, QH_CUR_RATE = p.curRate,
        QH_FROM_DATE = p.fromDate, QH_TO_DATE = p.toDate, QH_DAYS = p.days, QH_SI = p.siFc, QH_PREM = p.premBc, QH_TXT_STATE = p.txtState,
        QH_CRTE_DATE = p.createdDate
    };

    static object Header(Policy p) => new
    {
        PH_SYS_ID = p.id, PH_CLIENT_ID = p.clientId, PH_PRD_CODE = p.prdCode, PH_RSK_CODE = p.rskCode, PH_PRD_NAME = p.prdName,
        PH_OCCUPATION = p.occupation, PH_ADDRESS = p.address, PH_RSK_NAME = p.rskName, PH_CUR_CODE = p.curCode, PH_CUR_RATE = p.curRate,
        PH_FROM_DATE = p.fromDate, PH_TO_DATE = p.toDate, PH_DAYS = p.days, PH_SI = p.siFc, PH_PREM = p.premBc, PH_TXT_STATE = p.txtState,
        PH_CRTE_DATE = p.createdDate, PH_POL_NO = p.polNo, PH_CUST_NAME = p.custName, PH_CUST_DOB = p.custDob, PH_CUST_PHONE = p.custPhone,
        PH_CUST_EMAIL = p.custEmail, PH_DELIV_YN = p.delivYn, PH_DELIV_BRNCH = p.delivBrnch, PH_DELIV_ADRS = p.delivAdrs,
        MR_REG_NO = p.insMotorRisk.FirstOrDefault()?.regNo, TR_DESTINATION = p.insTravelRisk.FirstOrDefault()?.destination
    };
}
