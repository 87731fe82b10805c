/*
 * Holds a motor policy's customer details, vehicle description, cover choices, dates and delivery
 * fields as plain settable members. MotorPremiumUdw repeats the vehicle and policy values under
 * upper-case names, but has no clientId, occupation, address, branch, id, platform, delivery,
 * cover note, sticker or channel counterparts. status and id are strings here, while
 * MotorPremiumReturnJson reports id and status as integers.
 */
using System;

namespace PelneFen.Models.PostModels
{
    public class MotorPremium
    {
        public int? clientId { get; set; }

        /// <summary>
        /// the persons fullname
        /// </summary>
        public string fullName { get; set; }
        
        /// <summary>
        /// the persons phone number
        /// </summary>
        public string phoneNo { get; set; }

 

        /// <summary>
        /// the persons policy days
        /// </summary>
        public int polDays { get; set; }

        /// <summary>
        /// he persons Email Address
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// The Pesons Occupation
        /// </summary>
        public string occupation { get; set; }

        /// <summary>
        /// The Persons Address
        /// </summary>
        public string address { get; set; }

        public string branch { get; set; }


        public string status { get; set; }

        public string id { get; set; }

        public string product { get; set; }
        public string currency { get; set; }
        public decimal curRate { get; set; }

        public decimal vehicalVal { get; set; }

        public string buyBackExcess { get; set; }

        public decimal additionalTtpd { get; set; }

        /// <summary>
        /// Kept as a string next to the decimal additionalTtpd amount; nothing in this class ties
        /// the flag and the amount together.
        /// </summary>
        public string additionalTtpdYn { get; set; }


        /// <summary>
        /// The number of seats the car has
        /// </summary>
        public int seatingCapacity { get; set; }

        public string riskType { get; set; }

        public string cubicCapcity { get; set; }

        public string yearManufacture { get; set; }
 

        public string registrationNumber { get; set; }
        public string vehicleMake { get; set; }
        public string vehicleModel { get; set; }
        public string bodyType { get; set; }

        public string chasisNo { get; set; }

        public DateTime startDate { get; set; }

        public DateTime endDate { get; set; }

        public string platform { get; set; }


        /// <summary>
        /// This set and the PH_DELIV_ set below are separate properties, so filling one leaves the
        /// other null.
        /// </summary>
        public string delivYn { get; set; }
        public string delivBrnch { get; set; }
        public string delivAdrs { get; set; }

        public string coverNote { get; set; }
        public string stickerNo { get; set; }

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
