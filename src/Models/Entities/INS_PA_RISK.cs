/*
 * Holds one PA risk record for a policy head as auto-properties with no logic, linked by
 * PR_PH_SYS_ID and a reference property that nothing here keeps in step.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_PA_RISK
    {
        public int PR_SYS_ID { get; set; }
        public int PR_PH_SYS_ID { get; set; }
        /// <summary>
        /// Height and weight are non-nullable decimals, so an unset value reads 0 rather than null.
        /// </summary>
        public decimal PR_HEIGHT { get; set; }
        public decimal PR_WEIGHT { get; set; }
        public string PR_MARITAL_STATUS { get; set; }
        public string PR_WORK_NATURE { get; set; }
        public string PR_ACCIDENT_YN { get; set; }
        public string PR_ACCIDENT_DETL { get; set; }
        /// <summary>
        /// PR_ACCIDENT_DATE is non-nullable, so a record with no accident still carries a date,
        /// DateTime.MinValue when unset; read it together with PR_ACCIDENT_YN.
        /// </summary>
        public DateTime PR_ACCIDENT_DATE { get; set; }
        public string PR_ACCT_DURATION { get; set; }
        public string PR_MAIN_ACTIVITIES { get; set; }
        public string PR_OTHER_ACTIVITY_YN { get; set; }
        public string PR_HAZARD_DESC { get; set; }
        public string PR_SPECIAL_TERMS_YN { get; set; }
        public string PR_INS_CANCELLED_YN { get; set; }
        public string PR_INCREASED_PRM_YN { get; set; }
        public string PR_BENEFICIARY_DETL { get; set; }
        public string PR_CRTE_BY { get; set; }
        public DateTime PR_CRTE_DATE { get; set; }
        public string PR_MOD_BY { get; set; }
        public DateTime PR_MOD_DATE { get; set; }
        public string PR_STATUS { get; set; }

        public INS_POLICY_HEAD INS_POLICY_HEAD { get; set; }
    }
}
