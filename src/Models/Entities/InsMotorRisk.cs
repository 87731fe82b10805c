/*
 * Carries motor risk data as camelCase, all-nullable auto-properties with no logic, matching
 * INS_MOTOR_RISK fields without its policy-head link, status or audit columns, and adding
 * motorCertNo, platform, coverNote and stickerNo.
 */
namespace PelneFen.Models.Entities
{
    public class InsMotorRisk
    {
        public int? id { get; set; }
        public int? noSeats { get; set; }
        public string addTppdYn { get; set; }
        public decimal? tppd { get; set; }
        public decimal? addTppd { get; set; }
        /// <summary>
        /// totalTppd is stored as given; it is not summed from tppd and addTppd.
        /// </summary>
        public decimal? totalTppd{ get; set; }
        public short? manufYear { get; set; }
        public string regNo{ get; set; }
        public string makeCode{ get; set; }
        public string make{ get; set; }
        public string modelCode{ get; set; }
        public string model{ get; set; }
        public string bodyType{ get; set; }
        public string cc{ get; set; }
        public string chassisNo{ get; set; }
        public string buyBck { get; set; }
        public string comment1{ get; set; }
        public string comment2{ get; set; }
        public string comment3{ get; set; }
        public string motorCertNo {get;set;}
        public string platform {get;set;}
        public string coverNote { get; set; }
        public string stickerNo { get; set; }
    }
}
