/*
 * Carries HomePremium's policy values under upper-case names, with matching DateTime dates,
 * decimal sums insured and currency rate, and int policy days. It names the status POL_STATUS and
 * keeps POL_ID a string, as HomePremium does.
 */
using System;
namespace PelneFen.Models.PostModels
{
    public class HomePremiumUdw
    {
        /// <summary>
        /// Both PHONE_NO and PHONE_NUMBER exist here, while HomePremium has only phoneNumber, so
        /// which one gets a value is decided by the code that fills this class.
        /// </summary>
        public string PHONE_NO { get; set; }
		public string EMAIL { get; set; }
		public string FULL_NAME { get; set; }
		public string PHONE_NUMBER { get; set; }
		public DateTime START_DATE { get; set; }
		public DateTime END_DATE { get; set; }
		public string PROD_CODE { get; set; }
		public string COVER_CODE { get; set; }
		public decimal BUILDING_SI { get; set; }
		public decimal CONTENT_SI { get; set; }

		public decimal PL_SI { get; set; }

		public decimal RENT_SI { get; set; }

		public decimal PA_SI { get; set; }

		public decimal TOTAL_SI { get; set; }

		public string CURRENCY_CODE { get; set; }
		public string POL_STATUS { get; set; }
		public string POL_ID { get; set; }
		public decimal CURR_RATE { get; set; }
		public int POL_DAYS { get; set; }
		public string HSEHOLD_INS_YN { get; set; }
		public string FIRE_INS_YN { get; set; }
		public string BURGLARY_INS_YN { get; set; }
		public string INSURANCE_CLM_YN { get; set; }
		public string RESIDENTIAL_BLD_YN { get; set; }
		public string TRADE_IN_BLD_YN { get; set; }
		public string WALL_CONST_DETL { get; set; }
		public string ROOF_CONST_DETL { get; set; }
		public string BLD_OCUPIED_YN { get; set; }
		public string INS_ON_BLD_YN { get; set; }
		public string MORTGAGE_YN { get; set; }
		public string MORTGAGE_COMPANY { get; set; }
		public string PA_FOR_SPOUSE_YN { get; set; }
	}
}
