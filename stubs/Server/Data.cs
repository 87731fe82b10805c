// Stand-in for the insurer's reference data: the lists of values, settings and old-portal customers
// its web service holds. Plain data, read by the handlers.
namespace PelneFen.Server;

record Lov(string code, string name);
record CurrencyLov(string code, string name, double rate);
record OldUser(int id, string firstName, string lastName, string fullName, string gender, DateTime birthDate, string email, string phone,
    string profileImg, string mscCode, string residentialAddress, string postalAddress);

static class Data
{
    public const string MerchantEmail = "accounts@insurer.example", MerchantKey = "stand-in-merchant-key";
    // Fees in cedis the app adds to a premium: delivery of the documents and roadside assistance.
    public const decimal DeliveryFee = 20m, RoadsideFee = 50m, ReferralDiscountPercent = 5m;

    // In the order the app's cover picker expects: index 1 is third party only (no vehicle value).
    public static readonly List<Lov> MotorCovers =
        [new("MP01", "MOTOR COMPREHENSIVE"), new("MP02", "MOTOR THIRD PARTY ONLY"), new("MP03", "MOTOR THIRD PARTY FIRE AND THEFT")];

    public static readonly List<Lov> Usages = [new("PRV", "PRIVATE"), new("COM", "COMMERCIAL"), new("TAXI", "TAXI / HIRING"), new("MC", "MOTOR CYCLE")];

    public static readonly Dictionary<string, string[]> CoverUsages = new()
    {
        ["MP01"] = ["PRV", "COM", "TAXI"],
        ["MP02"] = ["PRV", "COM", "TAXI", "MC"],
        ["MP03"] = ["PRV", "COM", "TAXI"]
    };

    public static readonly List<Lov> CcBands = [new("CC1", "Less than 1600"), new("CC2", "Between 1600 and 2000"), new("CC3", "(Above 2000)")];

    public static readonly List<Lov> Products =
        [.. MotorCovers, new("TV001", "TRAVEL"), new("FP01", "HOME OWNERS"), new("PA001", "PERSONAL ACCIDENT")];

    // Each cover adds one sum insured to the one before: building, contents, public liability, rent, personal accident.
    public static readonly List<Lov> HomeCovers =
    [
        new("HC01", "Building"), new("HC02", "Building and Content"), new("HC03", "Building, Content and Public Liability"),
        new("HC04", "Building, Content, Public Liability and Rent"), new("HC05", "Building, Content, Public Liabilty, Rent and Personal Accident")
    ];

    public static readonly List<CurrencyLov> Currencies = [new("GH", "GHANA CEDIS", 1), new("USD", "US DOLLARS", 12), new("GBP", "POUNDS STERLING", 15)];

    public static readonly List<Lov> Offices =
    [
        new("HO", "Head Office"), new("KKM", "Kokomlemle"), new("RDG", "Ridge"), new("RRC", "Ring Road Central"), new("TEM", "Tema"),
        new("SPX", "Spintex"), new("ACH", "Achimota"), new("MAD", "Madina"), new("DAN", "Dansoman"), new("ASH", "Ashaiman"),
        new("WHL", "West Hills"), new("OSU", "Osu"), new("APC", "Airport City"), new("KAS", "Kasoa"), new("KSI", "Kumasi"),
        new("DNY", "Danyame"), new("SUN", "Sunyani"), new("TAM", "Tamale"), new("NKW", "Nkawkaw"), new("KOF", "Koforidua"),
        new("HOV", "Ho"), new("TAK", "Takoradi")
    ];

    public static readonly List<Lov> Makes =
        [new("TOY", "TOYOTA"), new("HYU", "HYUNDAI"), new("NIS", "NISSAN"), new("KIA", "KIA"), new("HON", "HONDA"), new("MBZ", "MERCEDES-BENZ")];

    public static readonly List<Lov> BodyTypes =
        [new("SAL", "SALOON"), new("SUV", "SUV"), new("PCK", "PICK-UP"), new("BUS", "BUS"), new("MCY", "MOTOR CYCLE")];

    public static readonly object AppSettings = new
    {
        id = 1, deliveryFee = DeliveryFee, refSenderDisct = ReferralDiscountPercent, refRecvDisct = ReferralDiscountPercent, rdSIdeAsstFee = RoadsideFee, applicationAppName = "PelneFen",
        paymentApi = "SLYDEPAY", merchantEmail = MerchantEmail, merchantKey = MerchantKey, clientSecret = (string)null,
        merchantNumber = (string)null, clientId = (string)null
    };

    public static readonly object[] PayOptions =
    [
        new { name = "MTN Mobile Money", shortName = "MTN_MONEY", maximumAmount = (double?)null, active = true, reason = (string)null, logourl = (string)null },
        new { name = "Vodafone Cash", shortName = "VODAFONE_CASH", maximumAmount = (double?)null, active = true, reason = (string)null, logourl = (string)null },
        new { name = "VISA / MasterCard", shortName = "VISA", maximumAmount = (double?)null, active = true, reason = (string)null, logourl = (string)null }
    ];

    // Least app version each platform may run; an empty platform gets the lowest of them.
    public static readonly Dictionary<string, long> MinVersions = new(StringComparer.OrdinalIgnoreCase) { ["ANDROID"] = 202002081, ["iOS"] = 202002081 };
    public static readonly object LatestVersion = new { latest_version = 202002081m, version_name = "2.0.2", new_in_version = "Payments by mobile money" };

    public static readonly string[] StaffCodes = ["STF001", "STF002"];

    // Customers of the old portal, found by M1 and moved by M2 on their first sign-in.
    public static readonly List<OldUser> OldUsers =
    [
        new(501, "Ama", "Mensah", "Ama Mensah", "F", new DateTime(1985, 4, 12), "ama.mensah@example.com", "0244000001", null, "CUST",
            "1 Example Road, Sample City", "P.O. Box 1, Sample City"),
        new(502, "Kofi", "Owusu", "Kofi Owusu", "M", new DateTime(1979, 9, 3), "kofi.owusu@example.com", "0244000002", null, "CUST",
            "2 Example Lane, Sample Town", "P.O. Box 2, Sample Town")
    ];

    /// <summary>The old portal's motor policy of customer 501, active for another six months.</summary>
    public static Policy LegacyPolicy()
    {
        var from = DateTime.Today.AddMonths(-6);
        return new Policy
        {
            id = 1, clientId = 501, prdCode = "MP01", prdName = "MOTOR COMPREHENSIVE", rskCode = "PRV", rskName = "PRIVATE", curCode = "GH",
            curRate = 1, fromDate = from, toDate = from.AddYears(1).AddDays(-1), days = 365, si = "40000", siFc = 40000, prem = "1950.00",
            premFc = 1950, premBc = 1950, txtState = "E", polNo = "MP01/2019/000001", custName = "Ama Mensah", custPhone = "0244000001",
            custEmail = "ama.mensah@example.com", createdDate = from,
            insMotorRisk = [new() { regNo = "GR 1234-19", make = "TOYOTA", model = "COROLLA", bodyType = "SALOON", cc = "CC1", noSeats = 5, manufYear = 2015, chassisNo = "JTD0000000001", buyBck = "N", addTppdYn = "N" }]
        };
    }

    public static Lov Find(IEnumerable<Lov> list, string value) => list.FirstOrDefault(l => Db.Same(l.code, value) || Db.Same(l.name, value));
}
