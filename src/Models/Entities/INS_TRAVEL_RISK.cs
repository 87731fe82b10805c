/*
 * Holds one travel risk record as auto-properties with no logic, linked to a policy head by the
 * nullable TR_PH_SYS_ID and a reference property that nothing here keeps in step.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_TRAVEL_RISK
    {
        public int TR_SYS_ID { get; set; }
        public string TR_DESTINATION { get; set; }
        /// <summary>
        /// TR_TRAVELLERS is a nullable int, so null, not 0, means unset; it is not checked against
        /// TR_ADD_PERSONS_INSURED.
        /// </summary>
        public int? TR_TRAVELLERS { get; set; }
        public string TR_DES_PHONE { get; set; }
        public string TR_DES_ADDRESS { get; set; }
        public string TR_PASSPORT_NO { get; set; }
        public string TR_OCCUPATION { get; set; }
        public string TR_ISSUING_COUNTRY { get; set; }
        public string TR_CITIZENSHIP { get; set; }
        public string TR_BENEFICIARY { get; set; }
        public string TR_BENEFICIARY_RELATION { get; set; }
        public string TR_BENEFICIARY_CONTACT { get; set; }
        public string TR_ADD_PERSONS_INSURED { get; set; }
        public int? TR_PH_SYS_ID { get; set; }
        public string TR_CRTE_BY { get; set; }
        public DateTime? TR_CRTE_DATE { get; set; }
        public string TR_MOD_BY { get; set; }
        public DateTime? TR_MOD_DATE { get; set; }
        public string TR_STATUS { get; set; }

        public INS_POLICY_HEAD INS_POLICY_HEAD { get; set; }
    }
}
