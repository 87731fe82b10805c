/*
 * Stores one home risk record as auto-properties with no behaviour: five decimal amounts, a set of
 * *_YN and detail strings, status and audit fields, and a reference to its policy head.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_HOME_RISK
    {
        public int HR_SYS_ID { get; set; }
        public int HR_PH_SYS_ID { get; set; }
        public decimal HR_BUILD_VAL { get; set; }
        public decimal HR_CONTENT_VAL { get; set; }
        public decimal HR_PUB_LIAB_VAL { get; set; }
        public decimal HR_PERS_ACDNT_VAL { get; set; }
        public decimal HR_RENT_VAL { get; set; }
        /// <summary>
        /// The *_YN fields are plain strings; this type does not restrict them to any fixed set of
        /// values.
        /// </summary>
        public string HR_HSEHOLD_INS_YN { get; set; }
        public string HR_FIRE_INS_YN { get; set; }
        public string HR_BURGLARY_INS_YN { get; set; }
        public string HR_INSURANCE_CLM_YN { get; set; }
        public string HR_RESIDENTIAL_BLD_YN { get; set; }
        public string HR_TRADE_IN_BLD_YN { get; set; }
        public string HR_WALL_CONST_DETL { get; set; }
        public string HR_ROOF_CONST_DETL { get; set; }
        public string HR_BLD_OCUPIED_YN { get; set; }
        public string HR_INS_ON_BLD_YN { get; set; }
        public string HR_MORTGAGE_YN { get; set; }
        public string HR_MORTGAGE_COMPANY { get; set; }
        public string HR_PA_FOR_SPOUSE_YN { get; set; }
        public string HR_STATUS { get; set; }
        public DateTime HR_CRTE_DATE { get; set; }
        public string HR_CRTE_BY { get; set; }
        public string HR_MOD_BY { get; set; }
        public DateTime HR_MOD_DATE { get; set; }

        /// <summary>
        /// Declared virtual, so a derived type can override it; HR_PH_SYS_ID is held separately and
        /// is not synced with this reference.
        /// </summary>
        public virtual INS_POLICY_HEAD INS_POLICY_HEAD { get; set; }
    }
}
