// Stand-in for the lender's servers: the in-memory data (seeded from data.json) and what the server received.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace GarnoVel.LoanApi;

/// <summary>Server-side field: read from data.json, never sent to the app.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class HiddenAttribute : Attribute { }

public class Store
{
    public List<User> Users = new();
    public List<Loan> Loans = new();
    public List<BranchInfo> Branches = new();
    public List<ZipArea> Zips = new();
    public List<Notification> Notifications = new();
    public List<Message> Messages = new();
    public List<Document> Documents = new();
    public List<DocumentType> DocumentTypes = new();
    public List<Offer> Offers = new();
    public List<Term> Terms = new();
    public List<LoanApplication> Applications = new();
    public JsonObject AppFeatures = new(), LoanFeatures = new();
    public Availability Availability = new();
    public string RepayAppToken;

    // What the server received, for tests to read
    public List<Payment> Payments = new();
    public List<Upload> Uploads = new();
    public List<DeviceRecord> DeviceInfos = new();
    public List<Mail> Mails = new();
    public List<AcceptedTerm> AcceptedTerms = new();
    public List<CheckoutForm> CheckoutForms = new();
    public Dictionary<string, Session> Tokens = new();
    /// <summary>Held while a request runs; take it to read the lists while the app is still calling.</summary>
    public readonly SemaphoreSlim Gate = new(1, 1);

    /// <summary>Sends a mail: kept in Mails and written to the console, where the user reads it.</summary>
    public void Send(Mail mail)
    {
        Mails.Add(mail);
        Console.WriteLine($"mail to {mail.To}: {mail.Subject}: {mail.Body}");
    }

    public static readonly JsonSerializerOptions DataOptions = new(JsonSerializerDefaults.Web) { IncludeFields = true, PropertyNamingPolicy = null };

    public static Store Load(string json) => JsonSerializer.Deserialize<Store>(json, DataOptions);

    /// <summary>Response options: the C# names, fields included, [Hidden] members left out.</summary>
    public static void ResponseOptions(JsonSerializerOptions o)
    {
        o.IncludeFields = true;
        o.PropertyNamingPolicy = null;
        o.TypeInfoResolver = new DefaultJsonTypeInfoResolver
        {
            Modifiers = { ti => { foreach (var p in ti.Properties.Where(p => p.AttributeProvider?.IsDefined(typeof(HiddenAttribute), true) == true).ToList()) ti.Properties.Remove(p); } }
        };
    }

    /// <summary>User name is an e-mail (or the user's user name) or a 10-digit phone number.</summary>
    public User FindLogin(string name)
    {
        name = name?.Trim() ?? "";
        var digits = new string(name.Where(char.IsDigit).ToArray());
        return Users.FirstOrDefault(u => string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase) || string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase)
                                         || (!name.Contains('@') && digits.Length == 10 && u.Phone == digits));
    }

    public BranchInfo Branch(string id) => Branches.FirstOrDefault(b => Same(b.Branch, id));

    public string Issue(long? userId, int? applicationId)
    {
        var token = Convert.ToBase64String(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        Tokens[token] = new Session(userId, applicationId, DateTime.UtcNow.AddSeconds(Session.Lifetime));
        return token;
    }

    /// <summary>Ids compare as numbers written as text ("0101" is "101").</summary>
    public static bool Same(string a, string b) => a != null && b != null && a.Trim().TrimStart('0') == b.Trim().TrimStart('0');
}

public record Session(long? UserId, int? ApplicationId, DateTime Expires) { public const int Lifetime = 3600; }

public class User
{
    public long Id;
    public string UserName, Email, Phone, Password, PersonId, AppVersion, ConfirmCode;
    public bool EmailConfirmed, PasswordChanged, HasStCard, StCardDefault;
    public int StCardDisplayCount;
    public UserCardInfo Card;
    public List<string> FormerEmails = new();
    public List<int> AcceptedTermIds = new();
    public List<long> UploadedTypeIds = new();
}

public record UserCardInfo { public string CardToken, CardBrand, CardLast4; }

public class Loan
{
    public string LoanNumber, AccountId, BranchId;
    public decimal Balance, OriginationAmount, LastPaymentAmount, NextPaymentAmount, MaxPaymentAmount;
    public DateTime OriginationDate, LastPaymentDate, NextPaymentDate;
    public bool CanRenew, IsAccountLocked, IsDocumentUploadAvailableForBranch;
    public decimal? RenewalAmount, LatePaymentFee, PastDueAmount, DefaultPayment, MinPayment;
    public int Status;
    [Hidden] public long? OwnerId;
    [Hidden] public string Ssn4;
    [Hidden] public DateTime DateOfBirth;
    [Hidden] public Borrower Borrower;
    [Hidden] public TextAlertOptions TextAlert = new();
    [Hidden] public List<PaymentHistory> History = new();
}

public record Borrower { public string FirstName, LastName, Address1, Address2, City, State, ZipCode, Country; public bool Cease; public TextAlertOptions TextAlertOptions; }

public record TextAlertOptions { public string AccountId, BranchId, PhoneNumber; public bool DisclaimerAccepted, AccountAlertsEnabled, MarketingAlertsEnabled, FormInOnBase; }

public record PaymentHistory { public string LoanNumber, Status; public DateTime Date; public decimal Amount; }

public record BranchInfo
{
    public string Branch, Title, Address, Address1, Address2, City, State, Zipcode, Phone, Fax, Link, Marker, Latitude, Longitude, Distance;
    public List<Hour> Hours = new();
    [Hidden] public int? PayNow;
    [Hidden] public bool DocumentUpload;
}

public record Hour { public string DayofWeek, Open, Close; public bool IsClosed; }

public record ZipArea { public string Zip; public double Lat, Lon; }

public class Notification { public int Id; public string Subject, Message; public DateTime Date; public bool Read; [Hidden] public long UserId; }

public class Message
{
    public long MessageId, MessageUserId, UserId, AccountId;
    public string Title, Description, Image, ImageType, BranchId;
    public int TypeId, Priority, DisplayTypeId;
    public int? DisplayCount;
    public DateTime StartDate;
    public DateTime? EndDate, UsedDate;
    public bool HasRead, HasTags, HasDetail, DisplayAfterPayment, DisplayAfterLogin, DisplayinBanner, IsUsed, IsRenewal;
}

public class Document { public string BranchId, Name, EnvelopeId; public int? AccountId; public DateTime CreatedOn; [Hidden] public long UserId; [Hidden] public string Html; }

public record DocumentType { public int TypeId; public string TypeName; }

/// <summary>An e-loan offer: Model is the ELoanOfferModel the app gets; FundingOutcome is what funding answers once signed (funded, funding-failed-1st, funding-failed-2nd).</summary>
public class Offer
{
    public long UserId;
    public string FundingOutcome = "funded";
    public JsonObject Model;
    public string Code => (string)Model["OfferCode"];
    public int StatusId => (int)Model["OfferStatusId"];
    public void SetStatus(int id, string name) { Model["OfferStatusId"] = id; Model["OfferStatus"] = name; }
}

public record Term { public int TermId; public string Html; }

public record LoanApplication { public int ApplicationId, BranchId, CustomerId; public string Ssn4; public DateTime DateOfBirth; }

/// <summary>Availability answer: app versions below MinVersion must upgrade, below LatestVersion may.</summary>
public class Availability { public string App, Message, RequiredUpgradeMessage, OptionalUpgradeMessage; public bool IsAvailable; public int MinVersion, LatestVersion; }

// Received
public record Payment(string Source, string LoanNumber, string AccountId, string BranchId, decimal Amount, string CardLast4, DateTime Date);
public record DocumentRequest(long TypeId, string Name, string Content, string ContentType, long CustomerId, int AccountId, int BranchId);
public record Upload(long? UserId, int? ApplicationId, DocumentRequest Request, DateTime Date);
public record UserDeviceInfo(string DeviceType, string DeviceOs, string DeviceName, string AppVersion, string OsVersion, bool? PushNotificationsEnabled);
public record DeviceRecord(long UserId, UserDeviceInfo Info, DateTime Date);
public record Mail(string To, string Subject, string Body);
public record AcceptedTerm(long UserId, int TermId, string IpAddress, DateTime Date);

public record CardSale
{
    [JsonPropertyName("amount")] public string Amount { get; init; }
    [JsonPropertyName("customer_id")] public string CustomerId { get; init; }
    public string CustomerName { get; init; }
    [JsonPropertyName("amount_max")] public string AmountMax { get; init; }
    [JsonPropertyName("amount_min")] public string AmountMin { get; init; }
    public string LoanNumber { get; init; }
    [JsonPropertyName("account_id")] public string AccountId { get; init; }
    public string BranchId { get; init; }
    public string Description { get; init; }
    [JsonPropertyName("card_token")] public string CardToken { get; init; }
    [JsonPropertyName("card_brand")] public string CardBrand { get; init; }
    [JsonPropertyName("card_last_four")] public string CardLastFour { get; init; }
}

/// <summary>A Repay checkout form: Sale and the one-time URL id are set by the one-time-use-url call.</summary>
public class CheckoutForm { public string Id, PaymentMethod, OneTimeId; public CardSale Sale; public bool Used; }
