// Stand-in for the insurer's rating and underwriting: turns the app's MotorPremium, TravelPremium,
// HomePremium and PAPremium into a priced Policy, with the simple rates below. Amounts fixed in cedis
// are converted to the policy currency (FC) at the currency's rate; netPremBc = netPremFc x rate.
using System.Globalization;

namespace PelneFen.Server;

class MotorPremium
{
    public int? clientId;
    public int seatingCapacity;
    public decimal vehicalVal, additionalTtpd;
    public DateTime startDate, endDate;
    public string id, fullName, phoneNo, email, occupation, address, branch, product, currency, buyBackExcess, additionalTtpdYn, riskType,
        cubicCapcity, yearManufacture, registrationNumber, vehicleMake, vehicleModel, bodyType, chasisNo, platform, delivYn, delivBrnch,
        delivAdrs, coverNote, stickerNo;
}

class TravelPremium
{
    public int? clientId;
    public int noTravellers;
    public DateTime startDate, endDate, dob;
    public string id, POL_ID, fullName, phone, email, address, branch, currency, product, subProd, country, occupation, desPhone, desAddress,
        passportNo, issuingCountry, citizenship, beneficiary, beneficiaryRelation, beneficiaryContact, addPersonsInsured, platform;
}

class HomePremium
{
    public int? clientId;
    public decimal buildingSi, contentSi, plSi, rentSi, paSi;
    public DateTime startDate, endDate;
    public string id, POL_ID, phoneNumber, email, occupation, address, fullName, coverCode, currencyCode, hseholdInsYn, fireInsYn,
        burglaryInsYn, insuranceClmYn, residentialBldYn, tradeInBldYn, wallConstDetl, roofConstDetl, bldOcupiedYn, insOnBldYn, mortgageYn,
        mortgageCompany, paForSpouseYn, platform;
}

class PAPremium
{
    public int? clientId;
    public DateTime startDate, endDate, accidentDate;
    public string id, polId, product, currency, fullName, occupation, address, workNature, maritalStatus, mainActivities, email, phone,
        subProd, sumInsured, accidentDetl, accidentDuration, beneficiaryDetl, hazardDesc, height, weight, increasedPrmYn, insCancldYn,
        otherActivityYn, specialTermsYn, motorCyclYn, footbalYn, gameHuntingYn, parachuttingYn, drivingYn, miningYn, delivYn, delivBrnch,
        delivAdrs, platform;
}

static class Premiums
{
    // Motor: third-party base per year in cedis by usage, loaded by cubic capacity and by seats over five.
    static readonly Dictionary<string, decimal> MotorThirdPartyBaseGhs = new() { ["PRV"] = 350m, ["COM"] = 500m, ["TAXI"] = 600m, ["MC"] = 150m };
    static readonly Dictionary<string, decimal> MotorCcFactor = new() { ["CC1"] = 1.00m, ["CC2"] = 1.15m, ["CC3"] = 1.30m };
    const int MotorSeatsIncluded = 5;
    const decimal MotorExtraSeatGhs = 15m;
    // Motor: own damage per year as a share of the vehicle value, by cover (third party only has none).
    static readonly Dictionary<string, decimal> MotorOwnDamageRate = new() { ["MP01"] = 0.04m, ["MP02"] = 0m, ["MP03"] = 0.02m };
    const decimal MotorBuyBackLoading = 0.10m;      // on own damage when the excess is bought back
    const int MotorOldVehicleYears = 10;
    const decimal MotorOldVehicleLoading = 0.15m;   // on the whole premium of a vehicle older than that
    const decimal MotorExtraTppdRate = 0.01m;       // of the additional third-party property damage limit

    // Travel: per traveller per day in cedis, with a minimum per policy and a loading from age 65.
    const decimal TravelDailyGhs = 24m;
    const decimal TravelMinimumGhs = 240m;
    const int TravelSeniorAge = 65;
    const decimal TravelSeniorLoading = 0.25m;

    // Home owners: per year, as a share of each sum insured.
    const decimal HomeBuildingRate = 0.0015m, HomeContentRate = 0.003m, HomeLiabilityRate = 0.001m, HomeRentRate = 0.002m, HomePaRate = 0.005m;

    // Personal accident: per year, as a share of the sum insured, by work nature, plus a loading per hazardous activity.
    const decimal PaClericalRate = 0.003m, PaManualRate = 0.006m, PaActivityRate = 0.001m;

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static string Motor(MotorPremium m, bool buy, out Policy p)
    {
        p = null;
        var cover = Data.Find(Data.MotorCovers, m.product);
        var usage = Data.Find(Data.Usages, m.riskType);
        var cc = Data.Find(Data.CcBands, m.cubicCapcity);
        var missing = Missing(("your name", m.fullName), ("your phone number", m.phoneNo), ("the year of manufacture", m.yearManufacture));
        if (buy) missing += Missing(("the vehicle make", m.vehicleMake), ("the vehicle model", m.vehicleModel), ("the body type", m.bodyType),
            ("the chassis number", m.chasisNo), ("the registration number", m.registrationNumber));
        if (missing != "") return "Please provide" + missing.TrimEnd(',');
        if (cover == null) return "Please select a cover";
        if (usage == null || !Data.CoverUsages[cover.code].Contains(usage.code)) return "Please select a vehicle usage offered for this cover";
        if (cc == null) return "Please select the cubic capacity";
        if (m.seatingCapacity < 1) return "Please enter the number of seats";
        if (!short.TryParse(m.yearManufacture, out var year) || year < 1950 || year > DateTime.Today.Year + 1) return "Please give a valid year of manufacture";
        if (cover.code != "MP02" && m.vehicalVal <= 0) return "Please enter the vehicle value";
        if (m.additionalTtpdYn == "Y" && m.additionalTtpd <= 0) return "Please enter the additional TPPD amount";
        if (buy && Db.Policies.Any(x => x.txtState == "E" && x.toDate >= DateTime.Today && x.insMotorRisk.Any(r => Db.Same(r.regNo, m.registrationNumber))))
            return "This vehicle already has an active policy";
        var err = Head(m.clientId, m.fullName, m.phoneNo, m.email, m.address, m.occupation, m.currency, m.startDate, m.endDate, m.platform, out p);
        if (err != null) return err;

        var value = cover.code == "MP02" ? 0 : m.vehicalVal;
        var thirdParty = MotorThirdPartyBaseGhs[usage.code] * MotorCcFactor[cc.code] + MotorExtraSeatGhs * Math.Max(0, m.seatingCapacity - MotorSeatsIncluded);
        var ownDamage = value * MotorOwnDamageRate[cover.code] * (m.buyBackExcess == "Y" && value > 0 ? 1 + MotorBuyBackLoading : 1);
        var annual = thirdParty / p.curRate + ownDamage + (m.additionalTtpdYn == "Y" ? m.additionalTtpd * MotorExtraTppdRate : 0);
        if (DateTime.Today.Year - year > MotorOldVehicleYears) annual *= 1 + MotorOldVehicleLoading;
        Price(p, annual * p.days / 365m, value);
        (p.prdCode, p.prdName, p.rskCode, p.rskName, p.delivYn, p.delivBrnch, p.delivAdrs, p.custBrnch) =
            (cover.code, cover.name, usage.code, usage.name, m.delivYn, m.delivBrnch, m.delivAdrs, m.branch);
        p.insMotorRisk.Add(new MotorRisk
        {
            regNo = m.registrationNumber?.Trim(), make = m.vehicleMake, model = m.vehicleModel, bodyType = m.bodyType, cc = cc.code,
            chassisNo = m.chasisNo, noSeats = m.seatingCapacity, manufYear = year, buyBck = m.buyBackExcess, addTppdYn = m.additionalTtpdYn,
            addTppd = m.additionalTtpd, coverNote = m.coverNote, stickerNo = m.stickerNo
        });
        return null;
    }

    public static string Travel(TravelPremium t, bool buy, out Policy p)
    {
        p = null;
        var missing = Missing(("your name", t.fullName), ("your phone number", t.phone), ("the destination", t.country));
        if (buy) missing += Missing(("the passport number", t.passportNo), ("the address at the destination", t.desAddress), ("the beneficiary", t.beneficiary));
        if (missing != "") return "Please provide" + missing.TrimEnd(',');
        var err = Head(t.clientId, t.fullName, t.phone, t.email, t.address, t.occupation, t.currency, t.startDate, t.endDate, t.platform, out p);
        if (err != null) return err;

        var travellers = Math.Max(1, t.noTravellers);
        var ghs = Math.Max(TravelMinimumGhs, TravelDailyGhs * p.days * travellers);
        if (t.dob != default && t.dob.AddYears(TravelSeniorAge) <= DateTime.Today) ghs *= 1 + TravelSeniorLoading;
        Price(p, ghs / p.curRate, 0);
        (p.prdCode, p.prdName, p.rskCode, p.rskName, p.custBrnch) = ("TV001", "TRAVEL", t.subProd ?? t.product, t.country, t.branch);
        p.insTravelRisk.Add(new TravelRisk
        {
            destination = t.country, travellers = travellers, desPhone = t.desPhone, desAddress = t.desAddress, passportNo = t.passportNo,
            issuingCountry = t.issuingCountry, citizenship = t.citizenship, beneficiary = t.beneficiary, beneficiaryRelation = t.beneficiaryRelation,
            beneficiaryContact = t.beneficiaryContact, addPersonsInsured = t.addPersonsInsured, occupation = t.occupation, dob = t.dob
        });
        return null;
    }

    public static string Home(HomePremium h, bool buy, out Policy p)
    {
        p = null;
        var cover = Data.Find(Data.HomeCovers, h.coverCode);
        var missing = Missing(("your name", h.fullName), ("your phone number", h.phoneNumber));
        if (buy) missing += Missing(("the household insurance answer", h.hseholdInsYn), ("the burglary insurance answer", h.burglaryInsYn),
            ("the previous claims answer", h.insuranceClmYn), ("the residential building answer", h.residentialBldYn),
            ("the trade in building answer", h.tradeInBldYn), ("the occupancy answer", h.bldOcupiedYn), ("the other insurance answer", h.insOnBldYn),
            ("the mortgage answer", h.mortgageYn), ("the spouse cover answer", h.paForSpouseYn), ("the wall construction", h.wallConstDetl),
            ("the roof construction", h.roofConstDetl));
        if (missing != "") return "Please provide" + missing.TrimEnd(',');
        if (cover == null) return "Please choose a cover";
        var level = Data.HomeCovers.IndexOf(cover) + 1;
        if (h.buildingSi <= 0) return "Please enter the building value";
        if (level >= 2 && h.contentSi <= 0) return "Please enter the content value";
        if (level >= 3 && h.plSi <= 0) return "Please enter the public liability value";
        if (level >= 5 && h.paSi <= 0) return "Please enter the personal accident value";
        var err = Head(h.clientId, h.fullName, h.phoneNumber, h.email, h.address, h.occupation, h.currencyCode, h.startDate, h.endDate, h.platform, out p);
        if (err != null) return err;

        var risk = new HomeRisk
        {
            buildVal = h.buildingSi, contentVal = level >= 2 ? h.contentSi : 0, pubLiabVal = level >= 3 ? h.plSi : 0,
            rentVal = level >= 4 ? h.rentSi : 0, persAcdntVal = level >= 5 ? h.paSi : 0,
            hseholdInsYn = h.hseholdInsYn, fireInsYn = h.fireInsYn, burglaryInsYn = h.burglaryInsYn, insuranceClmYn = h.insuranceClmYn,
            residentialBldYn = h.residentialBldYn, tradeInBldYn = h.tradeInBldYn, bldOcupiedYn = h.bldOcupiedYn, insOnBldYn = h.insOnBldYn,
            mortgageYn = h.mortgageYn, mortgageCompany = h.mortgageCompany, paForSpouseYn = h.paForSpouseYn, wallConstDetl = h.wallConstDetl,
            roofConstDetl = h.roofConstDetl
        };
        var annual = risk.buildVal.Value * HomeBuildingRate + risk.contentVal.Value * HomeContentRate + risk.pubLiabVal.Value * HomeLiabilityRate
            + risk.rentVal.Value * HomeRentRate + risk.persAcdntVal.Value * HomePaRate;
        Price(p, annual * p.days / 365m, risk.buildVal.Value + risk.contentVal.Value + risk.pubLiabVal.Value + risk.rentVal.Value + risk.persAcdntVal.Value);
        (p.prdCode, p.prdName, p.rskCode, p.rskName) = ("FP01", "HOME OWNERS", cover.code, cover.name);
        p.insHomeRisk.Add(risk);
        return null;
    }

    public static string Pa(PAPremium a, bool buy, out Policy p)
    {
        p = null;
        var missing = Missing(("your name", a.fullName), ("your phone number", a.phone), ("the nature of your work", a.workNature));
        if (buy) missing += Missing(("your marital status", a.maritalStatus), ("the beneficiary details", a.beneficiaryDetl));
        if (missing != "") return "Please provide" + missing.TrimEnd(',');
        if (!decimal.TryParse(a.sumInsured, NumberStyles.Number, Inv, out var si) || si <= 0) return "Please enter the sum insured";
        var err = Head(a.clientId, a.fullName, a.phone, a.email, a.address, a.occupation, a.currency, a.startDate, a.endDate, a.platform, out p);
        if (err != null) return err;

        var activities = new[] { a.motorCyclYn, a.footbalYn, a.gameHuntingYn, a.parachuttingYn, a.drivingYn, a.miningYn }.Count(f => f == "Y");
        var rate = (a.workNature == "CLR" ? PaClericalRate : PaManualRate) + PaActivityRate * activities;
        Price(p, si * rate * p.days / 365m, si);
        (p.prdCode, p.prdName, p.rskCode, p.rskName, p.delivYn, p.delivBrnch, p.delivAdrs) =
            ("PA001", "PERSONAL ACCIDENT", a.workNature, a.workNature == "CLR" ? "CLERICAL" : "NON-CLERICAL", a.delivYn, a.delivBrnch, a.delivAdrs);
        p.insPaRisk.Add(new PaRisk
        {
            workNature = a.workNature, maritalStatus = a.maritalStatus, mainActivities = a.mainActivities, height = Number(a.height),
            weight = Number(a.weight), motorCyclYn = a.motorCyclYn, footbalYn = a.footbalYn, gameHuntingYn = a.gameHuntingYn,
            parachuttingYn = a.parachuttingYn, drivingYn = a.drivingYn, miningYn = a.miningYn, otherActivityYn = a.otherActivityYn,
            specialTermsYn = a.specialTermsYn, insCancelledYn = a.insCancldYn, increasedPrmYn = a.increasedPrmYn, beneficiaryDetl = a.beneficiaryDetl,
            hazardDesc = a.hazardDesc, accidentDetl = a.accidentDetl, acctDuration = a.accidentDuration,
            accidentDate = a.accidentDate == default ? null : a.accidentDate
        });
        return null;
    }

    /// <summary>The holder, currency and period every product shares; an error text when one is not valid.</summary>
    static string Head(int? clientId, string name, string phone, string email, string address, string occupation, string currency,
        DateTime start, DateTime end, string platform, out Policy p)
    {
        p = null;
        var cur = Data.Currencies.FirstOrDefault(c => Db.Same(c.code, currency) || Db.Same(c.name, currency));
        if (cur == null) return "Please select a currency";
        if (start == default || end == default) return "Please select the start and end dates";
        if (start.Date < DateTime.Today) return "Your start date should be from today";
        if (end.Date < start.Date) return "Your end date cannot be before your start date";
        if (end.Date > start.Date.AddYears(1)) return "A policy cannot run for more than a year";
        p = new Policy
        {
            clientId = clientId, custId = clientId, custName = name, custPhone = phone, custEmail = email, address = address, occupation = occupation,
            curCode = cur.code, curRate = (decimal)cur.rate, fromDate = start.Date, toDate = end.Date, days = (end.Date - start.Date).Days + 1,
            platform = platform, custDob = Db.ByUuid(clientId)?.birthDate
        };
        return null;
    }

    static void Price(Policy p, decimal premiumFc, decimal sumInsuredFc)
    {
        p.premFc = Math.Round(premiumFc, 2);
        p.premBc = Math.Round(premiumFc * p.curRate, 2);
        p.prem = p.premBc.ToString("0.00", Inv);
        p.siFc = sumInsuredFc;
        p.si = sumInsuredFc.ToString("0.##", Inv);
    }

    static string Missing(params (string what, string value)[] fields) =>
        string.Concat(fields.Where(f => string.IsNullOrWhiteSpace(f.value)).Select(f => " " + f.what + ","));

    static decimal? Number(string s) => decimal.TryParse(s, NumberStyles.Number, Inv, out var d) ? d : null;
}
