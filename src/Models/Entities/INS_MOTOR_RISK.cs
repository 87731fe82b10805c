/*
 * Holds one motor risk record as auto-properties with no logic, linked to a policy head both by
 * MR_PH_SYS_ID and by a direct reference that the class does not keep in step.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_MOTOR_RISK
    {
        public int MR_SYS_ID { get; set; }
        public int MR_NO_SEATS { get; set; }
        public string MR_ADD_TPPD_YN { get; set; }
        public decimal MR_TPPD { get; set; }
        public decimal MR_ADD_TPPD { get; set; }
        /// <summary>
        /// MR_TOTAL_TPPD is stored, not computed; with MR_TPPD 1000 and MR_ADD_TPPD 500 it stays 0
        /// until a caller sets it to 1500.
        /// </summary>
        public decimal MR_TOTAL_TPPD { get; set; }
        /// <summary>
        /// A short holds years up to 32767; unset, it reads 0.
        /// </summary>
        public short MR_MANUF_YEAR { get; set; }
        public string MR_REG_NO { get; set; }
        public string MR_MAKE_CODE { get; set; }
        public string MR_MAKE { get; set; }
        public string MR_MODEL_CODE { get; set; }
        public string MR_MODEL { get; set; }
        public string MR_BODY_TYPE { get; set; }
        public string MR_CC { get; set; }
        public string MR_CHASSIS_NO { get; set; }
        public string MR_STATUS { get; set; }
        public string MR_BUY_BCK { get; set; }
        public DateTime MR_CRTE_DATE { get; set; }
        public string MR_CRTE_BY { get; set; }
        public string MR_MOD_BY { get; set; }
        public DateTime MR_MOD_DATE { get; set; }
        public string MR_COMMENT1 { get; set; }
        public string MR_COMMENT2 { get; set; }
        public string MR_COMMENT3 { get; set; }
        public int MR_PH_SYS_ID { get; set; }

        public INS_POLICY_HEAD INS_POLICY_HEAD { get; set; }
    }
}
