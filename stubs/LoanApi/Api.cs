// Stand-in for the lender's main API (BaseUrl = {server}/v4): /auth/token and /api/... as the app's clients call them.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GarnoVel.LoanApi;

public static class Api
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static IResult Err(int status, string code) => Results.Json(new { Success = false, Data = new[] { code }, Message = code }, statusCode: status);
    static IResult Ok() => Results.Json(new { Success = true });
    public static string Srv(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}";

    static Session SessionOf(HttpContext c, Store s)
    {
        var h = c.Request.Headers.Authorization.ToString();
        return h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && s.Tokens.TryGetValue(h.Substring(7).Trim(), out var t) && t.Expires > DateTime.UtcNow ? t : null;
    }

    static bool Strong(string p) => p?.Length >= 8 && p.Any(char.IsUpper) && p.Any(char.IsLower) && p.Any(char.IsDigit) && p.Any("!*@#$%^&+=".Contains);
    static bool IsEmail(string e) => Regex.IsMatch(e ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    public static void Map(WebApplication app, Store s)
    {
        User Me(HttpContext c) { var t = SessionOf(c, s); return t?.UserId == null ? null : s.Users.FirstOrDefault(u => u.Id == t.UserId); }
        IEnumerable<Loan> LoansOf(User u) => s.Loans.Where(l => l.OwnerId == u.Id);
        Loan Own(User u, string branchId, string accountId) => LoansOf(u).FirstOrDefault(l => Store.Same(l.BranchId, branchId) && Store.Same(l.AccountId, accountId));
        IEnumerable<PaymentHistory> Hist(Loan l) => l.History.OrderByDescending(h => h.Date).Select(h => h with { LoanNumber = l.LoanNumber });
        TextAlertOptions Alert(Loan l) => l.TextAlert with { AccountId = l.AccountId, BranchId = l.BranchId };
        bool Active(Message m) => m.StartDate <= DateTime.Now && (m.EndDate == null || m.EndDate >= DateTime.Now);
        // Feature templates hold {server}, {userId} and {personId} placeholders
        JsonNode Fill(HttpContext c, JsonObject template, User u) =>
            JsonNode.Parse(template.ToJsonString().Replace("{server}", Srv(c)).Replace("{userId}", u?.Id.ToString()).Replace("{personId}", u?.PersonId));
        void SendConfirmation(HttpContext c, User u)
        {
            u.ConfirmCode = Guid.NewGuid().ToString("N");
            s.Send(new Mail(u.Email, "Confirm your e-mail", $"Confirm your e-mail address: {Srv(c)}/confirm/{u.ConfirmCode}"));
        }
        double Miles(double lat1, double lon1, BranchInfo b)
        {
            double lat2 = double.Parse(b.Latitude, Inv), lon2 = double.Parse(b.Longitude, Inv), r = Math.PI / 180;
            var a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lon2 - lon1) * r / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
        }
        List<BranchInfo> Near(double lat, double lon, int radius) => s.Branches.Select(b => (b, d: Miles(lat, lon, b)))
            .Where(x => x.d <= (radius > 0 ? radius : 50)).OrderBy(x => x.d).Select(x => x.b with { Distance = x.d.ToString("0.0", Inv) }).ToList();
        IResult Upload(DocumentRequest r, User u, LoanApplication a)
        {
            byte[] bytes;
            try { bytes = Convert.FromBase64String(r.Content ?? ""); } catch (FormatException) { return Err(400, "INVALID_CONTENT"); }
            if (bytes.Length == 0 || string.IsNullOrEmpty(r.Name) || !s.DocumentTypes.Any(t => t.TypeId == r.TypeId)) return Err(400, "INVALID_DOCUMENT");
            if (bytes.Length > (int?)s.AppFeatures["DocumentUploadFeature"]?["FileSizeLimitInKb"] * 1024) return Err(413, "FILE_TOO_LARGE");
            if (u != null && Own(u, r.BranchId.ToString(), r.AccountId.ToString()) == null) return Err(400, "INVALID_ACCOUNT");
            if (a != null && (r.AccountId != a.ApplicationId || r.CustomerId != a.CustomerId)) return Err(400, "INVALID_APPLICATION");
            s.Uploads.Add(new Upload(u?.Id, a?.ApplicationId, r, DateTime.Now));
            u?.UploadedTypeIds.Add(r.TypeId);
            return Ok();
        }
        Offer OfferOf(User u, Func<Offer, bool> f) => s.Offers.FirstOrDefault(o => o.UserId == u.Id && f(o));
        List<Term> Pending(User u) => s.Terms.Where(t => !u.AcceptedTermIds.Contains(t.TermId)).ToList();

        var v4 = app.MapGroup("/v4");
        var anon = v4.MapGroup("/api");
        var api = v4.MapGroup("/api").AddEndpointFilter(async (f, next) => Me(f.HttpContext) == null ? Results.Unauthorized() : await next(f));

        // Password grant
        v4.MapPost("/auth/token", async (HttpContext c) =>
        {
            if (!c.Request.HasFormContentType) return Results.Json(new { error = "invalid_request" }, statusCode: 400);
            var f = await c.Request.ReadFormAsync();
            if (f["grant_type"] != "password") return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
            var u = s.FindLogin(f["username"]);
            if (u == null || u.Password != f["password"]) return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, statusCode: 400);
            u.PasswordChanged = false;
            return Results.Json(new { access_token = s.Issue(u.Id, null), token_type = "bearer", expires_in = Session.Lifetime, refresh_token = Guid.NewGuid().ToString("N") });
        });

        // Account
        api.MapGet("/account/GetUserInfoMobile", (HttpContext c) =>
        {
            var u = Me(c);
            return Results.Json(new { PhoneNumber = u.Phone, u.Email, u.EmailConfirmed, u.PersonId, UserId = u.Id, u.AppVersion });
        });
        api.MapGet("/account/usercardinformation", (HttpContext c) => Results.Json(Me(c).Card ?? new UserCardInfo()));
        anon.MapGet("/account/loginChanged", (string userName) =>
        {
            var u = s.FindLogin(userName);
            bool email = u == null && s.Users.Any(x => x.FormerEmails.Contains(userName?.Trim(), StringComparer.OrdinalIgnoreCase)), password = u?.PasswordChanged == true;
            return Results.Json(new { LoginChanged = email || password, EmailChanged = email, PasswordChanged = password });
        });
        api.MapGet("/account/SendConfirmationEmail", (HttpContext c) => { SendConfirmation(c, Me(c)); return Ok(); });
        api.MapGet("/account/setUserNameToEmail", (HttpContext c) => { var u = Me(c); u.UserName = u.Email; return Ok(); });
        api.MapGet("/account/incrementStCardDisplayCount", (HttpContext c) => { Me(c).StCardDisplayCount++; return Ok(); });
        api.MapGet("/account/markStCardAsDefaultType", (HttpContext c) => { Me(c).StCardDefault = true; return Ok(); });
        api.MapPost("/account/changePassword", (HttpContext c, ChangePasswordRequest r) =>
        {
            var u = Me(c);
            if (!string.Equals(r.Email, u.Email, StringComparison.OrdinalIgnoreCase) || r.OldPassword != u.Password) return Err(400, "INVALID_PASSWORD");
            if (r.NewPassword != r.VerifyNewPassword || !Strong(r.NewPassword)) return Err(400, "INVALID_NEW_PASSWORD");
            u.Password = r.NewPassword;
            u.PasswordChanged = true;
            return Ok();
        });
        api.MapPost("/account/changeEmail", (HttpContext c, ChangeEmailRequest r) =>
        {
            var u = Me(c);
            var email = r.NewEmail?.Trim();
            if (!string.Equals(r.OldEmail, u.Email, StringComparison.OrdinalIgnoreCase) || !IsEmail(email)) return Err(400, "INVALID_EMAIL");
            if (s.Users.Any(x => x != u && string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase))) return Err(400, "EMAIL_EXISTS");
            u.FormerEmails.Add(u.Email);
            if (string.Equals(u.UserName, u.Email, StringComparison.OrdinalIgnoreCase)) u.UserName = email;
            u.Email = email;
            u.EmailConfirmed = false;
            SendConfirmation(c, u);
            return Ok();
        });
        anon.MapPost("/account/resetpassword", (ResetPasswordRequest r) =>
        {
            var u = s.Users.FirstOrDefault(x => string.Equals(x.Email, r.Email?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (u == null) return Err(404, "USER_NOT_FOUND");
            u.Password = "Tmp#" + Random.Shared.Next(100000, 999999) + "x";
            u.PasswordChanged = true;
            s.Send(new Mail(u.Email, "Password reset", $"Your temporary password: {u.Password}"));
            return Ok();
        });
        anon.MapPost("/account/create", (HttpContext c, CreateUserRequest r) =>
        {
            var email = r.Email?.Trim();
            var phone = new string((r.PhoneNumber ?? "").Where(char.IsDigit).ToArray());
            if (!IsEmail(email) || !Regex.IsMatch(phone, @"^[1-9]\d{9}$") || !Strong(r.Password)) return Err(400, "INVALID_USER_REGISTRATION");
            bool emailTaken = s.Users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)), phoneTaken = s.Users.Any(u => u.Phone == phone);
            if (emailTaken || phoneTaken) return Err(400, emailTaken && phoneTaken ? "EMAILANDPHONE_EXISTS" : emailTaken ? "EMAIL_EXISTS" : "PHONE_EXISTS");
            var id = s.Users.Max(u => u.Id) + 1;
            var user = new User { Id = id, PersonId = "P" + id, UserName = email, Email = email, Phone = phone, Password = r.Password };
            s.Users.Add(user);
            SendConfirmation(c, user);
            return Results.Json("Account created. Please confirm your e-mail address.");
        });

        // After login
        api.MapGet("/aggregate/afterlogin", (HttpContext c) =>
        {
            var u = Me(c);
            var loans = LoansOf(u).ToList();
            if (loans.Count == 0) return Err(404, "NOT_FOUND");
            foreach (var l in loans) l.IsDocumentUploadAvailableForBranch = s.Branch(l.BranchId).DocumentUpload;
            return Results.Json(new
            {
                UserInformation = loans[0].Borrower with { TextAlertOptions = Alert(loans[0]) },
                RecentNotifications = s.Notifications.Where(n => n.UserId == u.Id).OrderByDescending(n => n.Date),
                LoanSummary = loans,
                PaymentHistory = loans.SelectMany(Hist),
                MyBranches = loans.Select(l => s.Branch(l.BranchId)).Distinct().Select(b => new { b.Address1, b.Address2, b.City, b.State, ZipCode = b.Zipcode, PhoneNumber = b.Phone, BranchTitle = b.Title, BranchId = b.Branch }),
                ELoanOffer = OfferOf(u, o => true)?.Model
            });
        });
        api.MapPost("/userdeviceinfo/updateuserlogininfo", (HttpContext c, UserDeviceInfo d) =>
        {
            var u = Me(c);
            s.DeviceInfos.Add(new DeviceRecord(u.Id, d, DateTime.Now));
            u.AppVersion = d.AppVersion ?? u.AppVersion;
            return Results.Json(d);
        });
        api.MapGet("/feature/userloanfeatures/{branchId}/{cardToken?}", (HttpContext c, string branchId, string cardToken) =>
        {
            var u = Me(c);
            var b = s.Branch(branchId);
            if (b == null || !LoansOf(u).Any(l => Store.Same(l.BranchId, branchId))) return Err(404, "NOT_FOUND");
            var f = Fill(c, s.LoanFeatures, u);
            if (b.PayNow != null) f["PayNow"] = b.PayNow;
            var st = f["AlreBexCardFeature"];
            st["ShowStCardPopup"] = (bool)st["ShowStCardPopup"] && u.HasStCard && !u.StCardDefault && u.StCardDisplayCount < 3;
            st["UserHasStCard"] = u.HasStCard;
            return Results.Content(f.ToJsonString(), "application/json");
        });
        anon.MapGet("/feature/appfeatures", (HttpContext c) => Results.Content(Fill(c, s.AppFeatures, null).ToJsonString(), "application/json"));

        // Loans
        api.MapPost("/loan/insertuserloan", (HttpContext c, LoanOwnerRequest r) =>
        {
            var u = Me(c);
            var l = s.Loans.FirstOrDefault(l => Store.Same(l.BranchId, r.BranchId) && Store.Same(l.LoanNumber, r.LoanNumber.ToString()));
            if (l == null || l.Ssn4 != r.Last4Ssn?.Trim() || l.DateOfBirth.Date != r.DateOfBirth.Date) return Err(404, "NOT_FOUND");
            if (l.OwnerId != null && l.OwnerId != u.Id) return Err(409, "LOAN_ALREADY_CLAIMED");
            l.OwnerId = u.Id;
            return Ok();
        });
        api.MapGet("/loan/paymenthistory", (HttpContext c, string accountid) =>
        {
            var l = LoansOf(Me(c)).FirstOrDefault(l => Store.Same(l.AccountId, accountid));
            return l == null ? Err(404, "NOT_FOUND") : Results.Json(Hist(l));
        });

        // Notifications and messages
        api.MapGet("/notification/recent", (HttpContext c) => Results.Json(s.Notifications.Where(n => n.UserId == Me(c).Id).OrderByDescending(n => n.Date)));
        api.MapPost("/notification/markread", async (HttpContext c) =>
        {
            // The app sends the id as a JSON string ("17"); 17 and {"Id":17} are read too
            var m = Regex.Match(await new StreamReader(c.Request.Body).ReadToEndAsync(), @"\d+");
            int.TryParse(m.Value, out var id);
            var n = s.Notifications.FirstOrDefault(x => x.Id == id && x.UserId == Me(c).Id);
            if (n != null) n.Read = true;
            return Results.Json(new { Id = id, Success = n != null, ErrorCode = n == null ? "NOT_FOUND" : null });
        });
        // The lender's push to all users (the start's push line): the notification is stored for each, then Firebase delivers the message
        anon.MapPost("/notification/push", (PushRequest r) =>
        {
            var id = s.Notifications.Max(n => n.Id);
            s.Notifications.AddRange(s.Users.Select(u => new Notification { Id = ++id, UserId = u.Id, Subject = r.Title, Message = r.Message, Date = DateTime.Now }));
            return Ok();
        });
        api.MapGet("/message/GetUserMessages", (HttpContext c) => Results.Json(s.Messages.Where(m => m.UserId == Me(c).Id && Active(m)).OrderBy(m => m.Priority)));
        api.MapGet("/message/GetAfterPaymentMessage/{accountId}/{branchId}", (HttpContext c, string accountId, string branchId) =>
            Results.Json(s.Messages.Where(m => m.UserId == Me(c).Id && m.DisplayAfterPayment && Active(m) && (m.AccountId == 0 || Store.Same(m.AccountId.ToString(), accountId))
                                                && (m.BranchId == null || Store.Same(m.BranchId, branchId))).OrderBy(m => m.Priority)));
        IResult MessageUpdate(HttpContext c, long id, Action<Message> change)
        {
            var m = s.Messages.FirstOrDefault(x => x.MessageUserId == id && x.UserId == Me(c).Id);
            if (m != null) change(m);
            return Results.Json(new { Id = (int)id, Success = m != null, ErrorCode = m == null ? "NOT_FOUND" : null });
        }
        api.MapPost("/message/markread/{id:long}", (HttpContext c, long id) => MessageUpdate(c, id, m => m.HasRead = true));
        api.MapPost("/message/updateDisplayCount/{id:long}/{count:int}", (HttpContext c, long id, int count) => MessageUpdate(c, id, m => m.DisplayCount = count));

        // Branches (also used by guests)
        anon.MapPost("/branch/SearchBranchWithLatLong", (LatLongSearch r) => Results.Json(Near(r.Latitude, r.Longitude, r.Radius)));
        anon.MapPost("/branch/SearchBranchWithZipCode", (ZipSearch r) =>
        {
            var zip = r.ZipCode?.Trim() ?? "";
            var area = s.Zips.FirstOrDefault(z => z.Zip == zip);
            var own = s.Branches.Where(b => b.Zipcode != null && b.Zipcode.StartsWith(zip) && zip.Length == 5).ToList();
            if (area == null && own.Count == 0) return Err(404, "ZIP_NOT_FOUND");
            double lat = area?.Lat ?? own.Average(b => double.Parse(b.Latitude, Inv)), lon = area?.Lon ?? own.Average(b => double.Parse(b.Longitude, Inv));
            var radius = r.Radius > 0 ? r.Radius : 50;
            return Results.Json(new { CenterLat = lat, CenterLon = lon, Radius = radius.ToString(), ZipCode = zip, Type = "ZipCode", Branches = Near(lat, lon, radius) });
        });
        anon.MapPost("/branch/SearchBranchWithBranchId", (BranchIdSearch r) => s.Branch(r.BranchId) is { } b ? Results.Json(b) : Err(404, "INVALID_BRANCH_ID"));

        // Text alerts
        api.MapGet("/MessageConsent/TextAlertStatus/{branchId}/{accountId}", (HttpContext c, string branchId, string accountId) =>
            Own(Me(c), branchId, accountId) is { } l ? Results.Json(Alert(l)) : Err(404, "NOT_FOUND"));
        api.MapPost("/MessageConsent/TextAlertStatus", (HttpContext c, TextAlertOptions r) =>
        {
            var l = Own(Me(c), r.BranchId, r.AccountId);
            if (l == null) return Err(404, "NOT_FOUND");
            var phone = new string((r.PhoneNumber ?? "").Where(char.IsDigit).ToArray());
            if (!r.DisclaimerAccepted || !Regex.IsMatch(phone, @"^[2-9]\d{9}$")) return Err(400, "INVALID_TEXT_ALERT_OPTIONS");
            l.TextAlert = r with { PhoneNumber = phone, FormInOnBase = true };
            return Results.Json(true);
        });
        api.MapGet("/MessageConsent/TextAlertConsentPDF/{branchId}/{accountId}", (HttpContext c, string branchId, string accountId) =>
        {
            var l = Own(Me(c), branchId, accountId);
            if (l == null || !l.TextAlert.DisclaimerAccepted) return Err(404, "NOT_FOUND");
            var text = $"Text alert consent: account {l.AccountId}, phone {l.TextAlert.PhoneNumber}, account alerts {(l.TextAlert.AccountAlertsEnabled ? "on" : "off")}, marketing alerts {(l.TextAlert.MarketingAlertsEnabled ? "on" : "off")}";
            var content = $"BT /F1 12 Tf 72 720 Td ({text}) Tj ET";
            var pdf = "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 612 792]/Contents 4 0 R/Resources<</Font<</F1<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>>>>>>>endobj\n"
                      + $"4 0 obj<</Length {content.Length}>>stream\n{content}\nendstream endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n";
            return Results.File(Encoding.ASCII.GetBytes(pdf), "application/pdf", "consent.pdf");
        });

        // Documents
        anon.MapGet("/Documents/DocumentType", (HttpContext c) =>
        {
            var u = Me(c); // the application flow calls this without a user
            return Results.Json(s.DocumentTypes.Select(t => new { t.TypeName, t.TypeId, Status = u != null && u.UploadedTypeIds.Contains(t.TypeId) ? 2 : 1 }));
        });
        api.MapPost("/Documents/UploadDocument", (HttpContext c, DocumentRequest r) => Upload(r, Me(c), null));
        anon.MapGet("/Documents/CheckDocumentUploadEligibility", (int branchId) => Results.Json(s.Branch(branchId.ToString())?.DocumentUpload == true));
        api.MapGet("/Documents/GetAllDocuments", (HttpContext c, string branchId, string accountId) =>
            Results.Json(s.Documents.Where(d => d.UserId == Me(c).Id && Store.Same(d.BranchId, branchId) && Store.Same(d.AccountId?.ToString(), accountId)).OrderByDescending(d => d.CreatedOn)));
        anon.MapPost("/loanapplication/getuserapplicationbyid", (LoanApplicationRequest r) =>
        {
            var a = s.Applications.FirstOrDefault(a => a.ApplicationId == r.ApplicationId && a.BranchId == r.BranchId && a.Ssn4 == r.Last4Ssn?.Trim() && a.DateOfBirth.Date == r.DateOfBirth.Date);
            return a == null ? Err(404, "NOT_FOUND") : Results.Json(new { a.ApplicationId, a.BranchId, a.CustomerId, AccessToken = s.Issue(null, a.ApplicationId) });
        });
        anon.MapPost("/LoanApplication/UploadDocument", (HttpContext c, DocumentRequest r) =>
        {
            var a = s.Applications.FirstOrDefault(a => a.ApplicationId == SessionOf(c, s)?.ApplicationId);
            return a == null ? Results.Unauthorized() : Upload(r, null, a);
        });

        // Terms of use
        api.MapGet("/TermsOfUse/IsAvailableToUser", (HttpContext c) => Results.Json(Pending(Me(c)).Count > 0));
        api.MapGet("/TermsOfUse/PendingTerms", (HttpContext c) =>
        {
            var p = Pending(Me(c));
            return Results.Json(new { TermIds = p.Select(t => t.TermId), TermsHtml = string.Join("<hr/>", p.Select(t => t.Html)) });
        });
        api.MapPost("/TermsOfUse/SaveTerms", (HttpContext c, List<AcceptTermRequest> r) =>
        {
            var u = Me(c);
            foreach (var t in r.Where(t => s.Terms.Any(x => x.TermId == t.TermId) && !u.AcceptedTermIds.Contains(t.TermId)))
            {
                u.AcceptedTermIds.Add(t.TermId);
                s.AcceptedTerms.Add(new AcceptedTerm(u.Id, t.TermId, t.IpAddress, DateTime.Now));
            }
            return Results.Json(r);
        });

        // E-loans
        Offer ByAccount(HttpContext c, int accountId, string branchId) => OfferOf(Me(c), o => (int)o.Model["TargetedAccountId"] == accountId && Store.Same((string)o.Model["TargetedBranchId"], branchId));
        api.MapGet("/ELoan/GeneratePreviewDocument", (HttpContext c, int accountId, string branchId) =>
        {
            var o = ByAccount(c, accountId, branchId);
            if (o == null) return Err(404, "NOT_FOUND");
            var m = o.Model;
            return Results.Json($"<html><body><h2>Loan agreement preview ({o.Code})</h2><p>Borrower: {m["BorrowerName"]}</p><p>Amount financed: ${m["AmountFinanced"]}</p>"
                                + $"<p>{m["NumberOfPayments"]} payments of ${m["PaymentAmount"]}</p><p>APR: {m["AnnualPercentageRate"]}%</p><p>Finance charge: ${m["FinanceCharge"]}</p></body></html>");
        });
        api.MapGet("/ELoan/GenerateDocuSignUrl", (HttpContext c, int accountId, string branchId) =>
        {
            var o = ByAccount(c, accountId, branchId);
            if (o == null) return Err(404, "NOT_FOUND");
            return o.StatusId >= 5 && o.StatusId < 100 ? Err(409, "OFFER_NOT_ACTIVE") : Results.Json($"{Srv(c)}/esign/{o.Code}");
        });
        api.MapPost("/ELoan/UpdateViewedStatus", (HttpContext c, ViewedRequest r) =>
        {
            var o = OfferOf(Me(c), o => (long)o.Model["Id"] == r.OfferId);
            if (o == null) return Err(404, "NOT_FOUND");
            if (o.StatusId != 2) return Results.Json(false);
            o.SetStatus(3, "Viewed");
            return Results.Json(true);
        });
        api.MapGet("/ELoan/GetOfferStatus", (HttpContext c, string offerCode) => OfferOf(Me(c), o => o.Code == offerCode) is { } o ? Results.Json(o.Model) : Err(404, "NOT_FOUND"));
        api.MapGet("/ELoan/GetDisbursementStatus", (HttpContext c, string offerCode) =>
        {
            var o = OfferOf(Me(c), o => o.Code == offerCode);
            if (o == null) return Err(404, "NOT_FOUND");
            if (o.StatusId == 6) return Results.Json("funded");
            if (o.StatusId != 5) return Results.Json("not-signed");
            if (o.FundingOutcome == "funded")
            {
                o.SetStatus(6, "Funded");
                o.Model["FundedDate"] = DateTime.Now;
                o.Model["AmountFunded"] = o.Model["AmountFinanced"]?.DeepClone();
            }
            else o.Model["DisbursementFailures"] = ((int?)o.Model["DisbursementFailures"] ?? 0) + 1;
            var outcome = o.FundingOutcome;
            // After the first failure the offer can be taken again (disbursement, e-sign) and the retry funds it
            if (outcome == "funding-failed-1st") { o.SetStatus(3, "Viewed"); o.FundingOutcome = "funded"; }
            return Results.Json(outcome);
        });
        api.MapGet("/ELoan/GetSignedDocument", (HttpContext c, string envelopeId) =>
            s.Documents.Any(d => d.UserId == Me(c).Id && !string.IsNullOrEmpty(d.EnvelopeId) && string.Equals(d.EnvelopeId, envelopeId, StringComparison.OrdinalIgnoreCase))
                ? Results.Json($"{Srv(c)}/esign/doc/{envelopeId}") : Err(404, "NOT_FOUND"));
    }

    public record ChangePasswordRequest(string Email, string OldPassword, string NewPassword, string VerifyNewPassword);
    public record ChangeEmailRequest(string OldEmail, string NewEmail);
    public record ResetPasswordRequest(string Email);
    public record CreateUserRequest(string BranchId, string Email, string Password, string PhoneNumber);
    public record LoanOwnerRequest(string BranchId, long LoanNumber, string Last4Ssn, DateTime DateOfBirth);
    public record LatLongSearch(double Latitude, double Longitude, int Radius);
    public record ZipSearch(string ZipCode, int Radius);
    public record BranchIdSearch(string BranchId);
    public record LoanApplicationRequest(int ApplicationId, int BranchId, string Last4Ssn, DateTime DateOfBirth);
    public record AcceptTermRequest(int TermId, string IpAddress);
    public record ViewedRequest(long OfferId, string Note);
    public record PushRequest(string Title, string Message);
}
