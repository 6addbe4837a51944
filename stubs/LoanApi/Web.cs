// Stand-in for the lender's other hosts: availability check, Repay checkout and card page, hosted pages (HPG, e-sign, links).
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarnoVel.LoanApi;

public static class Web
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static string E(object v) => WebUtility.HtmlEncode(v?.ToString());
    static IResult Page(string title, string body, int status = 200) =>
        Results.Content($"<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"width=device-width\"><title>{E(title)}</title></head><body><h2>{E(title)}</h2>{body}</body></html>", "text/html", Encoding.UTF8, status);
    /// <summary>Script that passes a message to the app's web view bridge, once the app has defined the bridge (after the page loaded).</summary>
    static string Bridge(string message) =>
        $"<script>(function send(tries) {{ if (typeof invokeCSharpAction === 'function') invokeCSharpAction({JsonSerializer.Serialize(message)}); else if (tries > 0) setTimeout(function () {{ send(tries - 1); }}, 100); }})(50);</script>";
    static string Hidden(string name, object value) => $"<input type=\"hidden\" name=\"{name}\" value=\"{E(value)}\">";
    static string Last4(string card) { var d = new string((card ?? "").Where(char.IsDigit).ToArray()); return d.Length is >= 13 and <= 19 ? d[^4..] : null; }

    /// <summary>Records a card payment as a pending entry of the loan's history; returns an error text or null.</summary>
    static string Pay(Store s, string source, Loan l, string amountText, decimal min, decimal max, string last4)
    {
        max = Math.Min(max, l.MaxPaymentAmount - l.History.Where(h => h.Status == "Pending").Sum(h => h.Amount));
        min = Math.Max(min, 0.01m);
        if (last4 == null) return "Enter a valid card number.";
        if (!decimal.TryParse(amountText, NumberStyles.Number, Inv, out var amount) || amount < min || amount > max) return $"The amount must be between {min.ToString("0.00", Inv)} and {max.ToString("0.00", Inv)}.";
        s.Payments.Add(new Payment(source, l.LoanNumber, l.AccountId, l.BranchId, amount, last4, DateTime.Now));
        l.History.Add(new PaymentHistory { Date = DateTime.Now, Amount = amount, Status = "Pending" });
        return null;
    }

    public static void Map(WebApplication app, Store s)
    {
        Loan LoanOf(string accountId, string branchId) => s.Loans.FirstOrDefault(l => Store.Same(l.AccountId, accountId) && Store.Same(l.BranchId, branchId));
        decimal Dec(string v, decimal fallback) => decimal.TryParse(v, NumberStyles.Number, Inv, out var d) ? d : fallback;

        // Availability, e.g. /api/availability/v41/selrinia-mobile/en?code=...
        app.MapGet("/api/availability/v{version:int}/{name}/{language}", (int version, string name, string language) =>
        {
            var a = s.Availability;
            if (name != a.App) return Results.NotFound();
            var allowed = version >= a.MinVersion;
            return Results.Json(new { isAvailable = a.IsAvailable, message = a.Message ?? "", isVersionAvailable = allowed,
                                      versionMessage = !allowed ? a.RequiredUpgradeMessage : version < a.LatestVersion ? a.OptionalUpgradeMessage : "" });
        });

        // Repay checkout (Authorization: apptoken <RepayAppToken>)
        bool AppToken(HttpContext c) => c.Request.Headers.Authorization.ToString() == "apptoken " + s.RepayAppToken;
        IResult Fail(int status, string error) => Results.Json(new { error }, statusCode: status);
        app.MapPost("/checkout/merchant/api/v1/checkout", (HttpContext c, CheckoutRequest r) =>
        {
            if (!AppToken(c)) return Fail(401, "unauthorized");
            if (r.PaymentMethod is not ("card" or "card_token")) return Fail(400, "invalid payment_method");
            var f = new CheckoutForm { Id = "cf_" + Guid.NewGuid().ToString("N")[..16], PaymentMethod = r.PaymentMethod };
            s.CheckoutForms.Add(f);
            return Results.Json(new { checkout_form_id = f.Id });
        });
        app.MapPost("/checkout/merchant/api/v1/checkout-forms/{formId}/one-time-use-url", (HttpContext c, string formId, CardSale r) =>
        {
            if (!AppToken(c)) return Fail(401, "unauthorized");
            var f = s.CheckoutForms.FirstOrDefault(x => x.Id == formId);
            if (f == null || f.Sale != null) return Fail(404, "checkout form not found");
            var l = LoanOf(r.AccountId, r.BranchId);
            if (l == null || !Store.Same(l.LoanNumber, r.LoanNumber) || Dec(r.Amount, -1) <= 0) return Fail(400, "invalid sale");
            if (f.PaymentMethod == "card_token" && (r.CardToken == null || s.Users.FirstOrDefault(u => u.Id == l.OwnerId)?.Card?.CardToken != r.CardToken)) return Fail(400, "invalid card_token");
            f.Sale = r;
            f.OneTimeId = Guid.NewGuid().ToString("N");
            return Results.Json(new { url = $"{Api.Srv(c)}/checkout/pay/{f.OneTimeId}" });
        });

        // W-Repay: the one-time card page
        IResult CardPage(CheckoutForm f, string error, int status = 200)
        {
            var r = f.Sale;
            var card = f.PaymentMethod == "card_token" ? $"<p>Card: {E(r.CardBrand)} ending in {E(r.CardLastFour)}</p>"
                : "<p><label>Card number <input name=\"card_number\" inputmode=\"numeric\"></label></p><p><label>Expiry (MM/YY) <input name=\"expiry\"></label></p><p><label>CVV <input name=\"cvv\"></label></p>";
            return Page("Pay with card", (error == null ? "" : $"<p class=\"error\">{E(error)}</p>")
                + $"<p>{E(r.CustomerName)}, loan {E(r.LoanNumber)}</p><form method=\"post\"><p><label>Amount <input name=\"amount\" value=\"{E(r.Amount)}\"></label> (from {E(r.AmountMin)} to {E(r.AmountMax)})</p>{card}<button type=\"submit\">Pay</button></form>", status);
        }
        CheckoutForm OneTime(string id) => s.CheckoutForms.FirstOrDefault(x => x.OneTimeId == id && !x.Used);
        app.MapGet("/checkout/pay/{id}", (string id) => OneTime(id) is { } f ? CardPage(f, null) : Page("Link expired", "<p>This payment link is no longer valid.</p>", 410));
        app.MapPost("/checkout/pay/{id}", async (HttpContext c, string id) =>
        {
            var f = OneTime(id);
            if (f == null) return Page("Link expired", "<p>This payment link is no longer valid.</p>", 410);
            var form = await c.Request.ReadFormAsync();
            var l = LoanOf(f.Sale.AccountId, f.Sale.BranchId);
            var error = Pay(s, "repay", l, form["amount"], Dec(f.Sale.AmountMin, 0), Dec(f.Sale.AmountMax, decimal.MaxValue), f.PaymentMethod == "card_token" ? f.Sale.CardLastFour : Last4(form["card_number"]));
            if (error != null) return CardPage(f, error, 400);
            f.Used = true;
            return Page("Payment received", $"<p>Thank you. Your payment of ${E(s.Payments[^1].Amount.ToString("0.00", Inv))} on loan {E(l.LoanNumber)} was received.</p>" + Bridge("PAYMENT_SUCCESS"));
        });

        // HPG checkout (form post from the app) and saved cards
        app.MapPost("/hpg/checkout", async (HttpContext c) =>
        {
            var f = await c.Request.ReadFormAsync();
            var l = LoanOf(f["AccountId"], f["BranchId"]);
            if (l == null) return Page("Payment unavailable", "<p>The loan was not found.</p>", 404);
            return Page("Make a payment", $"<p>{E(f["CustomerName"])}, loan {E(l.LoanNumber)}, balance ${E(l.Balance.ToString("0.00", Inv))}</p><form method=\"post\" action=\"/hpg/checkout/pay\">"
                + Hidden("AccountId", l.AccountId) + Hidden("BranchId", l.BranchId) + Hidden("AmountMin", f["AmountMin"]) + Hidden("AmountMax", f["AmountMax"])
                + $"<p><label>Amount <input name=\"Amount\" value=\"{E(f["Amount"])}\"></label></p><p><label>Card number <input name=\"CardNumber\"></label></p><button type=\"submit\">Pay</button></form>");
        });
        app.MapPost("/hpg/checkout/pay", async (HttpContext c) =>
        {
            var f = await c.Request.ReadFormAsync();
            var l = LoanOf(f["AccountId"], f["BranchId"]);
            var error = l == null ? "The loan was not found." : Pay(s, "hpg", l, f["Amount"], Dec(f["AmountMin"], 0), Dec(f["AmountMax"], decimal.MaxValue), Last4(f["CardNumber"]));
            return error != null ? Page("Payment failed", $"<p>{E(error)}</p>", 400) : Page("Payment received", "<p>Thank you. Your payment was received.</p>" + Bridge("PAYMENT_SUCCESS"));
        });
        app.MapPost("/hpg/cards", async (HttpContext c) =>
        {
            var f = await c.Request.ReadFormAsync();
            var u = s.Users.FirstOrDefault(u => u.Id.ToString() == f["GlobalUserId"]);
            if (u == null) return Page("Payment methods", "<p>Unknown user.</p>", 404);
            if (f["Action"] == "add" && Last4(f["CardNumber"]) is { } last4)
                u.Card = new UserCardInfo { CardToken = "tok_" + Guid.NewGuid().ToString("N")[..12], CardBrand = f["CardNumber"].ToString().TrimStart().StartsWith('4') ? "Visa" : "Mastercard", CardLast4 = last4 };
            if (f["Action"] == "remove") u.Card = null;
            var list = u.Card == null ? "<p>No saved cards.</p>" : $"<p>{E(u.Card.CardBrand)} ending in {E(u.Card.CardLast4)}</p><form method=\"post\">{Hidden("GlobalUserId", u.Id)}{Hidden("Action", "remove")}<button type=\"submit\">Remove card</button></form>";
            return Page("Payment methods", list + $"<form method=\"post\">{Hidden("GlobalUserId", u.Id)}{Hidden("Action", "add")}<p><label>Card number <input name=\"CardNumber\"></label></p><button type=\"submit\">Save card</button></form>");
        });

        // Choosing the disbursement method (query offerCode); the choice is passed to the app as an hpgexit message
        Offer OfferByCode(string code) => s.Offers.FirstOrDefault(o => o.Code == code);
        app.MapGet("/hpg/disbursement", (string offerCode) =>
        {
            if (OfferByCode(offerCode) == null) return Page("Disbursement", "<p>Offer not found.</p>", 404);
            var buttons = string.Concat(new[] { ("branch", "Pick up a check at the branch"), ("debit", "Debit card"), ("alrebex", "AlreBex card") }
                .Select(m => $"<form method=\"post\">{Hidden("offerCode", offerCode)}{Hidden("Fm", m.Item1)}<button type=\"submit\">{E(m.Item2)}</button></form>"));
            return Page("How would you like to receive your money?", buttons + Bridge("hpgpageloadsuccessful"));
        });
        app.MapPost("/hpg/disbursement", async (HttpContext c) =>
        {
            var f = await c.Request.ReadFormAsync();
            var o = OfferByCode(f["offerCode"]);
            if (o == null || o.StatusId is not (2 or 3 or 4)) return Page("Disbursement", "<p>This offer can't be changed.</p>", 409);
            o.SetStatus(4, "FundingSelected");
            o.Model["DisbursementMethod"] = f["Fm"].ToString();
            return Page("Disbursement", $"<p>Selected: {E(f["Fm"])}</p>" + Bridge(JsonSerializer.Serialize(new { EventType = "hpgexit", Fm = f["Fm"].ToString(), Code = "", Msg = "" })));
        });

        // E-sign page from GenerateDocuSignUrl (signing ends on /esign/{code}/signed) and the signed document
        app.MapGet("/esign/{code}", (string code) =>
        {
            var o = OfferByCode(code);
            if (o == null) return Page("Sign documents", "<p>Offer not found.</p>", 404);
            if (o.StatusId is 5 or 6) return Page("Sign documents", "<p>These documents are already signed.</p>");
            var m = o.Model;
            return Page("Sign documents", $"<p>Loan agreement for {E(m["BorrowerName"])}: amount financed ${E(m["AmountFinanced"])}, {E(m["NumberOfPayments"])} payments of ${E(m["PaymentAmount"])}.</p>"
                + "<form method=\"post\"><button type=\"submit\">Sign</button></form>");
        });
        app.MapPost("/esign/{code}", (string code) =>
        {
            var o = OfferByCode(code);
            if (o == null || o.StatusId is 5 or 6 or >= 9) return Page("Sign documents", "<p>This offer can't be signed.</p>", 409);
            var envelope = Guid.NewGuid().ToString();
            o.SetStatus(5, "Signed");
            o.Model["ESignEnvelopeId"] = envelope;
            var m = o.Model;
            s.Documents.Add(new Document { UserId = o.UserId, BranchId = (string)m["TargetedBranchId"], AccountId = (int)m["TargetedAccountId"], Name = $"Loan Agreement {code}", CreatedOn = DateTime.Now, EnvelopeId = envelope,
                                           Html = $"<p>Loan agreement {E(code)} signed by {E(m["BorrowerName"])} on {DateTime.Now.ToString("d", Inv)}.</p>" });
            return Results.Redirect($"/esign/{code}/signed?event=signing_complete", false);
        });
        app.MapGet("/esign/{code}/signed", (string code) => Page("Signing complete", "<p>Thank you. Your documents are signed.</p>" + Bridge("signing_complete")));
        app.MapGet("/esign/doc/{envelopeId}", (string envelopeId) =>
            s.Documents.FirstOrDefault(d => string.Equals(d.EnvelopeId, envelopeId, StringComparison.OrdinalIgnoreCase)) is { } d ? Page(d.Name, d.Html) : Page("Document", "<p>Not found.</p>", 404));

        // E-mail confirmation link from the mails, and the plain pages the feature URLs point to
        app.MapGet("/confirm/{code}", (string code) =>
        {
            var u = s.Users.FirstOrDefault(u => u.ConfirmCode == code);
            if (u == null) return Page("E-mail confirmation", "<p>This link is no longer valid.</p>", 404);
            u.EmailConfirmed = true;
            u.ConfirmCode = null;
            return Page("E-mail confirmation", $"<p>{E(u.Email)} is confirmed.</p>");
        });
        app.MapGet("/pages/{name}", (string name) => Page(name, $"<p>{E(name)} page of the lender's web site.</p>"));
    }

    public record CheckoutRequest([property: JsonPropertyName("payment_method")] string PaymentMethod);
}
