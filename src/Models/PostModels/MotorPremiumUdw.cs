/*
 * Carries MotorPremium's policy and vehicle values under upper-case names, from full name and
 * phone through the vehicle details to the start and end dates. Numeric and date types match
 * MotorPremium, with one exception.
 */
using System;

namespace PelneFen.Models.PostModels
{
    public class MotorPremiumUdw
    {
        public string FULL_NAME { get; set; }
        public string PHONE_NO { get; set; }
        public int POL_DAYS { get; set; }
        public string EMAIL { get; set; }
        public string POL_STATUS { get; set; }
        public string POL_ID { get; set; }
        public string PRODUCT { get; set; }
        public string CURRENCY { get; set; }
        public decimal CUR_RATE { get; set; }
        public decimal VEHICAL_VAL { get; set; }
        public string BUY_BACK_EXCESS { get; set; }
        public decimal ADDITIONAL_TTPD { get; set; }
        /// <summary>
        /// A bool, whereas MotorPremium.additionalTtpdYn is a string, so copying between them needs
        /// an explicit conversion; unset, it reads false.
        /// </summary>
        public bool ADDITIONAL_TTPD_YN { get; set; }
        public int SEATING_CAPACITY { get; set; }
        public string RISK_TYPE { get; set; }
        public string CUBIC_CAPCITY { get; set; }


        /// <summary>
        /// The year of manufacture, as MotorPremium.yearManufacture carries it.
        /// </summary>
        public string YEAR_MANUFACTURE { get; set; }
        public string REGISTRATION_NUMBER { get; set; }
        public string VEHICLE_MAKE { get; set; }
        public string VEHICLE_MODEL { get; set; }
        public string BODY_TYPE { get; set; }
        public string CHASIS_NO { get; set; }
        public DateTime START_DATE { get; set; }
        public DateTime END_DATE { get; set; }
	}
}
