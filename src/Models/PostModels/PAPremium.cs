/*
 * Holds a policy's customer details, cover, dates, health and activity answers and delivery fields
 * as plain settable members. Everything is a string apart from the nullable clientId, the decimal
 * curRate, the three DateTime values and the channel field.
 */
using System;

namespace PelneFen.Models.PostModels
{
    public class PAPremium
    {
		public int? clientId { get; set; }

		public string product { get; set; }
		public string currency { get; set; }

		public decimal curRate { get; set; }

		public DateTime startDate { get; set; }

		public DateTime endDate { get; set; }

		public string fullName { get; set; }

		public string occupation { get; set; }

		public string address { get; set; }

		public string workNature { get; set; }

		public string maritalStatus { get; set; }

		/// <summary>
		/// mainActivities and mainActvities further down are two distinct string properties;
		/// setting one leaves the other null.
		/// </summary>
		public string mainActivities { get; set; }

		public string email { get; set; }
		public string phone { get; set; }

		public string subProd { 
			get; 
			set; }
		/// <summary>
		/// polStatus and polId are separate from status and id below; nothing copies one pair into
		/// the other.
		/// </summary>
		public string polStatus
		{
			get;
			set;
		}
		public string polId
		{
			get;
			set;
		}
		public string status { get; set; }
		public string id
		{
			get;
			set;
		}
		public string cover { get; set; }

		public string txnState { get; set; }
		public string sumInsured { get; set; }
		/// <summary>
		/// Non-nullable, so a record with no accident date reads DateTime.MinValue.
		/// </summary>
		public DateTime accidentDate { get; set; }
		public string accidentDetl { get; set; }
		public string accidentDuration { get; set; }
		public string beneficiaryDetl { get; set; }
		public string hazardDesc { get; set; }
		public string height { get; set; }

		public string increasedPrmYn { get; set; }
		public string insCancldYn { get; set; }

		public string mainActvities { get; set; }

		public string otherActivityYn { get; set; }
		public string specialTermsYn { get; set; }
		public string weight { get; set; }

		public string motorCyclYn { get; set; }

		public string footbalYn { get; set; }

		public string gameHuntingYn { get; set; }
		public string parachuttingYn { get; set; }
		public string drivingYn { get; set; }
		public string miningYn { get; set; }
		public string cancelledYn { get; set; }
		public string incrsPremRenewYn { get; set; }
		public string delivYn { get; set; }
		public string delivBrnch { get; set; }
		public string delivAdrs { get; set; }
		public string platform { get; set; }

		/// <summary>
		/// A public field rather than a property, set to CUST on every new instance; serializers
		/// that skip fields by default will leave it out.
		/// </summary>
		public string channel = "CUST";
    }
}
