/*
 * Carries travel risk data as camelCase auto-properties with no logic, matching INS_TRAVEL_RISK
 * fields without the policy-head link, status or audit columns, and adding dob and platform.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class InsTravelRisk
    {
        public int? id { get; set; }
        public string destination { get; set; }
        public int? travellers { get; set; }
        public string desPhone { get; set; }
        public string desAddress { get; set; }
        public string passportNo { get; set; }
        public string issuingCountry { get; set; }
        public string citizenship { get; set; }
        public string beneficiary { get; set; }
        public string beneficiaryRelation { get; set; }
        public string beneficiaryContact { get; set; }
        public string addPersonsInsured { get; set; }
        public string occupation {get;set;}
        /// <summary>
        /// dob is the only non-nullable field, so an unset value reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime dob { get; set; }
        public string platform {get;set;}
    }
}
