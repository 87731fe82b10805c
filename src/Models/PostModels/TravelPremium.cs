/*
 * Holds a travel policy's customer, trip, passport, beneficiary and delivery details.
 * TravelPremiumUdw repeats the trip and beneficiary values under upper-case names, but has no
 * clientId, address, branch, id, dob, platform, delivery or channel members. travelDays is stored
 * as given rather than worked out from startDate and endDate, and like noTravellers it reads 0
 * until set.
 */
using System;
namespace PelneFen.Models.PostModels
{
    public class TravelPremium
    {
		public int? clientId { get; set; }
		public string fullName { get; set; }
		public string phone { get; set; }
		public string email { get; set; }
		public string address { get; set; }
		public string branch { get; set; }

		public string POL_ID { get; set; }
		public string status { get; set; }
		public string id { get; set; }

		public int noTravellers { get; set; }
		public string currency { get; set; }
		public string product { get; set; }
		public string country { get; set; }
		public int travelDays { get; set; }
		public decimal curRate { get; set; }
		public DateTime startDate { get; set; }
		public DateTime endDate { get; set; }
		public DateTime dob { get; set; }
		public string occupation { get; set; }
		public string subProd { get; set; }
		public string desPhone { get; set; }
		public string desAddress { get; set; }
		public string passportNo { get; set; }
		public string issuingCountry { get; set; }
		public string citizenship { get; set; }
		public string beneficiary { get; set; }
		public string beneficiaryRelation { get; set; }
		public string beneficiaryContact { get; set; }
		public string addPersonsInsured { get; set; }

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
