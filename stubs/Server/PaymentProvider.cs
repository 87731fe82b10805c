// Stand-in for the SlydePay payment provider (/api/merchant/invoice/create and /checkstatus, the pay
// page /orderformpage/pay). It makes invoices for the insurer's merchant account and takes no money:
// an invoice is "NEW", "PENDING" once its pay page was shown, and paid ("CONFIRMED") only when a
// test says so through /test/invoices/{payToken}/paid.
using System.Net;
using System.Security.Cryptography;

namespace PelneFen.Server;

class InvoiceJson
{
    public double amount;
    public bool sendInvoice;
    public string emailOrMobileNumber, merchantKey, orderCode, description, customerName, customerEmail, customerMobileNumber;
}

class PaymentStatusJson
{
    public bool confirmTransaction;
    public string emailOrMobileNumber, merchantKey, payToken;
}

static class PaymentProvider
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/merchant/invoice/create", object (InvoiceJson i) =>
        {
            if (!Merchant(i.emailOrMobileNumber, i.merchantKey)) return Failure("Invalid merchant credentials", "INVALID_MERCHANT");
            if (i.amount <= 0) return Failure("The amount must be more than zero", "INVALID_AMOUNT");
            if (string.IsNullOrWhiteSpace(i.orderCode) || Db.Invoices.Any(x => x.orderCode == i.orderCode)) return Failure("The order code is missing or used", "DUPLICATE_ORDER");
            var invoice = new Invoice
            {
                payToken = Guid.NewGuid().ToString(), orderCode = i.orderCode, paymentCode = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6"),
                description = i.description, customerName = i.customerName, customerEmail = i.customerEmail,
                customerMobileNumber = i.customerMobileNumber, amount = Math.Round(i.amount, 2), status = "NEW", createdDate = DateTime.Now
            };
            Db.Invoices.Add(invoice);
            return new
            {
                success = true, errorMessage = (string)null, errorCode = (string)null,
                result = new { invoice.payToken, invoice.orderCode, invoice.paymentCode, invoice.description, qrCodeUrl = (string)null, fullDiscountAmount = 0d, discounts = Array.Empty<object>() }
            };
        });

        app.MapPost("/api/merchant/invoice/checkstatus", object (PaymentStatusJson s) =>
        {
            if (!Merchant(s.emailOrMobileNumber, s.merchantKey)) return Failure("Invalid merchant credentials", "INVALID_MERCHANT");
            if (Db.Invoices.FirstOrDefault(i => i.payToken == s.payToken) is not { } invoice) return Failure("Invalid pay token", "INVALID_TOKEN");
            return new { success = true, errorMessage = (string)null, errorCode = (string)null, result = invoice.status };
        });

        app.MapGet("/orderformpage/pay", (string paytoken) => PayPage(paytoken));
        app.MapGet("/paylive/detailsnew.aspx", (string pay_token) => PayPage(pay_token));
    }

    static bool Merchant(string email, string key) => email == Data.MerchantEmail && key == Data.MerchantKey;

    static object Failure(string message, string code) => new { success = false, errorMessage = message, errorCode = code, result = (object)null };

    static IResult PayPage(string token)
    {
        var i = Db.Invoices.FirstOrDefault(x => x.payToken == token);
        if (i == null) return Results.Content("<html><body><h1>Invoice not found</h1></body></html>", "text/html", statusCode: 404);
        if (i.status == "NEW") i.status = "PENDING";
        string E(object v) => WebUtility.HtmlEncode(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
        return Results.Content(
            $"<html><head><title>Pay invoice</title></head><body><h1>Invoice {E(i.orderCode)}</h1>" +
            $"<p>{E(i.description)}</p><p>Customer: {E(i.customerName)} ({E(i.customerEmail)}, {E(i.customerMobileNumber)})</p>" +
            $"<p>Amount: GHS {E(i.amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))}</p><p>Payment code: {E(i.paymentCode)}</p>" +
            $"<p>Status: {E(i.status)}</p><p>This payment provider stand-in takes no payment.</p></body></html>", "text/html");
    }
}
