/*
 * Carries TravelPremium's trip, traveller and beneficiary values under upper-case names, with
 * POL_STATUS in place of status. Counts stay ints, CUR_RATE stays a decimal, and START_DATE and
 * END_DATE stay non-nullable DateTime values.
 */
using System;

namespace PelneFen.Models.PostModels
{
    public class TravelPremiumUdw
    {

        public string FULL_NAME { get; set; }
		public string PHONE { get; set; }
		public string EMAIL { get; set; }
		public string POL_STATUS { get; set; }
		public string POL_ID { get; set; }
		public int NO_TRAVELLERS { get; set; }
		public string CURRENCY { get; set; }
		public string PRODUCT { get; set; }
		public string COUNTRY { get; set; }
		/// <summary>
		/// An int of its own, not derived from START_DATE and END_DATE; unset, it reads 0.
		/// </summary>
		public int TRAVEL_DAYS { get; set; }
		public decimal CUR_RATE { get; set; }
		public DateTime START_DATE { get; set; }
		public DateTime END_DATE { get; set; }
		public string OCCUPATION { get; set; }
		public string SUB_PROD { get; set; }
		public string DES_PHONE { get; set; }
		public string DES_ADDRESS { get; set; }
		public string PASSPORT_NO { get; set; }
		public string ISSUING_COUNTRY { get; set; }
		public string CITIZENSHIP { get; set; }
		public string BENEFICIARY { get; set; }
		public string BENEFICIARY_RELATION { get; set; }
		public string BENEFICIARY_CONTACT { get; set; }
		public string ADD_PERSONS_INSURED { get; set; }

	}
}
