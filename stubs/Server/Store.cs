// Stand-in for the insurer's back-end storage: what the server stand-in keeps, in memory, while it
// runs. Field names are the JSON names the app's Newtonsoft models read and send.
using System.Security.Cryptography;
using System.Text.Json.Serialization;

namespace PelneFen.Server;

class User
{
    public int uuid;
    public string id, userName, email, phoneNumber, firstName, lastName, gender, address, occupation, channel, branch, agencyCode, profilePicture, status;
    public DateTime birthDate;
    [JsonIgnore] public byte[] salt, hash;
}

/// <summary>A quote ("P"), a policy awaiting payment ("W"), an active ("E") or expired ("L") one.</summary>
class Policy
{
    public int id;
    public int? clientId, custId;
    public string prdCode, rskCode, prdName, rskName, curCode, si, prem, txtState, polNo, custName, custPhone, custEmail, custBrnch,
        delivYn, delivBrnch, delivAdrs, channel = "CUST", rcpt, occupation, address, referal, platform;
    public decimal curRate, siFc, premFc, premBc;
    public decimal? netPremium, discountAmount, deliveryAmount, roadSideAsstFee;
    public DateTime fromDate, toDate, createdDate;
    public DateTime? custDob;
    public int days;
    public List<MotorRisk> insMotorRisk = [];
    public List<TravelRisk> insTravelRisk = [];
    public List<HomeRisk> insHomeRisk = [];
    public List<PaRisk> insPaRisk = [];
}

class MotorRisk
{
    public int? noSeats;
    public short? manufYear;
    public decimal? addTppd;
    public string regNo, make, model, bodyType, cc, chassisNo, buyBck, addTppdYn, coverNote, stickerNo;
}

class TravelRisk
{
    public int? travellers;
    public DateTime dob;
    public string destination, desPhone, desAddress, passportNo, issuingCountry, citizenship, beneficiary, beneficiaryRelation,
        beneficiaryContact, addPersonsInsured, occupation;
}

class HomeRisk
{
    public decimal? buildVal, contentVal, pubLiabVal, rentVal, persAcdntVal;
    public string hseholdInsYn, fireInsYn, burglaryInsYn, insuranceClmYn, residentialBldYn, tradeInBldYn, bldOcupiedYn, insOnBldYn,
        mortgageYn, paForSpouseYn, mortgageCompany, wallConstDetl, roofConstDetl;
}

class PaRisk
{
    public decimal? height, weight;
    public DateTime? accidentDate;
    public string workNature, maritalStatus, mainActivities, motorCyclYn, footbalYn, gameHuntingYn, parachuttingYn, drivingYn, miningYn,
        otherActivityYn, specialTermsYn, insCancelledYn, increasedPrmYn, beneficiaryDetl, hazardDesc, accidentDetl, acctDuration;
}

/// <summary>The app's CLAIMS as sent, plus what the server adds (createdDate).</summary>
class Claim
{
    public int id;
    public string personName, claimStatus, personEmail, personTel, productCode, subProdCode, polhCustCode, productName, subProdName,
        polNo, description, clientId, branch;
    public DateTime claimDate, createdDate;
}

class ClaimDoc
{
    public int id, claimId;
    public int? fileSize;
    public string fileName, path, systemPath, mimeType;
}

class Feedback
{
    public int id;
    public string status, message, phoneNumber, email;
    public DateTime createdDate;
}

class QuoteRequest
{
    public int id;
    public string Product, Username, PhoneNumber, Email, QuoteDescription, Status;
    public double SumInsured;
    public int DurationInWeeks;
    public DateTime DateCreated;
}

class Invoice
{
    public string payToken, orderCode, paymentCode, description, customerName, customerEmail, customerMobileNumber, status;
    public double amount;
    public DateTime createdDate;
}

/// <summary>The app's PaymentLogJson as sent, plus id, date and whether a confirmation used it.</summary>
class PaymentLog
{
    public int id;
    public int? polId, clientId;
    public int referralType;
    public string token, address, branch, referralBranch, delivYn, referral, status, paymentApiId, paymentMode, staffReferralCode;
    public decimal? amount, extraPrem, netPremium, discountAmount, deliveryAmount, rdSideAsstFee;
    public DateTime createdDate;
    public bool used;
}

class Billing
{
    public int id;
    public int? clientId;
    public decimal? si;
    public string polNo, prem, prdCode, prdName, cvrCode, cvrName, custName, custPhone, custEmail, channel, createdBy, status;
    public DateTime? custDob;
    public DateTime createdDate;
}

class Device
{
    public int Id;
    public int? Uuid;
    public string DevId, Username, Mobile, Email, Platform;
    public DateTime? Dob;
}

class Notification
{
    public int Id;
    public string Title, Message, Image;
}

class StaffLog
{
    public int id;
    public string code;
    public int? userId, referralType;
    public DateTime createdDate;
}

class Otp
{
    public string code;
    public bool used;
}

static class Db
{
    // PBKDF2 work factor for stored passwords.
    const int HashIterations = 100_000;
    static int _lastId = 500, _lastUuid = 1000;

    public static readonly List<User> Users = [];
    public static readonly Dictionary<string, (int uuid, DateTime expires)> Tokens = [];
    public static readonly Dictionary<int, Otp> Otps = [];
    public static readonly Dictionary<string, string> Resets = new(StringComparer.OrdinalIgnoreCase);
    public static readonly List<Policy> Policies = [Data.LegacyPolicy()];
    public static readonly List<Claim> Claims = [];
    public static readonly List<ClaimDoc> ClaimDocs = [];
    public static readonly List<Feedback> Feedback = [];
    public static readonly List<QuoteRequest> QuoteRequests = [];
    public static readonly List<Invoice> Invoices = [];
    public static readonly List<PaymentLog> PaymentLogs = [];
    public static readonly List<Billing> Billing = [];
    public static readonly List<Device> Devices = [];
    public static readonly List<Notification> Notifications = [];
    public static readonly List<StaffLog> StaffLogs = [];
    public static readonly List<string> Locations = [];
    public static readonly Dictionary<int, string> ReferralCodes = [];
    public static readonly Dictionary<int, int> Points = [];
    public static readonly Dictionary<string, (byte[] bytes, string mime)> Files = [];

    public static int NextId() => ++_lastId;
    public static int NextUuid() => ++_lastUuid;

    public static bool Same(string a, string b) =>
        !string.IsNullOrWhiteSpace(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The user whose user name, email or phone number is <paramref name="name"/>.</summary>
    public static User FindUser(string name) =>
        Users.FirstOrDefault(u => Same(u.userName, name) || Same(u.email, name) || Same(u.phoneNumber, name));

    public static User ByUuid(int? uuid) => Users.FirstOrDefault(u => u.uuid == uuid);

    public static void SetPassword(User u, string password)
    {
        u.salt = RandomNumberGenerator.GetBytes(16);
        u.hash = Rfc2898DeriveBytes.Pbkdf2(password, u.salt, HashIterations, HashAlgorithmName.SHA256, 32);
    }

    public static bool CheckPassword(User u, string password) =>
        u?.hash != null && password != null &&
        CryptographicOperations.FixedTimeEquals(u.hash, Rfc2898DeriveBytes.Pbkdf2(password, u.salt, HashIterations, HashAlgorithmName.SHA256, 32));

    public static string IssueToken(User u)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        Tokens[token] = (u.uuid, DateTime.UtcNow.AddDays(1));
        return token;
    }

    /// <summary>The user a "Bearer" header names, or null for a missing, unknown or expired token.</summary>
    public static User Bearer(HttpRequest r)
    {
        var header = r.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
        return Tokens.TryGetValue(header[7..].Trim(), out var t) && t.expires > DateTime.UtcNow ? ByUuid(t.uuid) : null;
    }
}

/// <summary>The reply envelopes: Response/PostReturnJson and friends ({state, message, data}).</summary>
static class Reply
{
    public static object Ok(object data = null, string message = "OK") => new { state = true, message, data };
    public static object Fail(string message) => new { state = false, message, data = (object)null };
}
