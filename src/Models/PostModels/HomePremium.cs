/*
 * Holds a home policy's customer details, dates, cover codes, sums insured and building answers in
 * camelCase properties. HomePremiumUdw repeats most of the policy values under upper-case names,
 * but has no clientId, occupation, address, id, platform, delivery or channel members. Sums
 * insured are decimals, and totalSi is stored on its own rather than computed from the other five.
 * clientId is nullable, while id and POL_ID are strings.
 */
using System;
namespace PelneFen.Models.PostModels
{
    public class HomePremium
    {
		public int? clientId { get; set; }

		public string phoneNumber { get; set; }

		public string email { get; set; }

		public string occupation { get; set; }
		public string address { get; set; }
		public string fullName { get; set; }
		public DateTime startDate { get; set; }
		public DateTime endDate { get; set; }

		public string prodCode { get; set; }
		public string coverCode { get; set; }
		public decimal buildingSi { get; set; }
		public decimal contentSi { get; set; }

		public decimal plSi { get; set; }

		public decimal rentSi { get; set; }
		public decimal paSi { get; set; }
		public decimal totalSi { get; set; }
		public string currencyCode { get; set; }
		public string status { get; set; }
		public string id { get; set; }

		public string POL_ID { get; set; }
		public decimal currRate { get; set; }
		public int polDays { get; set; }

		public string hseholdInsYn { get; set; }
		public string fireInsYn { get; set; }
		public string burglaryInsYn { get; set; }
		public string insuranceClmYn { get; set; }
		public string residentialBldYn { get; set; }
		public string tradeInBldYn { get; set; }
		public string wallConstDetl { get; set; }
		public string roofConstDetl { get; set; }
		public string bldOcupiedYn { get; set; }
		public string insOnBldYn { get; set; }
		public string mortgageYn { get; set; }
		public string mortgageCompany { get; set; }
		public string paForSpouseYn { get; set; }
		public string platform { get; set; }
		public string PH_DELIV_YN { get; set; }
		public string PH_DELIV_BRNCH { get; set; }
		public string PH_DELIV_ADRS { get; set; }

		/// <summary>
		/// A public field rather than a property, set to CUST on every new instance; serializers
		/// that skip fields by default will leave it out.
		/// </summary>
		public string channel = "CUST";
	}
}
