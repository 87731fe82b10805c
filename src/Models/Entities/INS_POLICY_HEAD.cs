/*
 * Describes one policy head as plain auto-properties, all nullable, with no logic; the risk
 * classes refer back to it by a *_PH_SYS_ID field and a reference property.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_POLICY_HEAD
    {
        public int? PH_SYS_ID { get; set; }
        public int? PH_CLIENT_ID { get; set; }
        public string PH_PRD_CODE { get; set; }
        public string PH_IMG_URL { get; set; }
        public string PH_RSK_CODE { get; set; }
        public string PH_PRD_NAME { get; set; }
        public string PH_RSK_NAME { get; set; }
        public string PH_CUR_CODE { get; set; }
        public decimal? PH_CUR_RATE { get; set; }
        public DateTime? PH_FROM_DATE { get; set; }
        public DateTime? PH_TO_DATE { get; set; }
        /// <summary>
        /// PH_DAYS is stored beside PH_FROM_DATE and PH_TO_DATE but not computed from them; a
        /// 10-day gap between the dates leaves it null until set.
        /// </summary>
        public int? PH_DAYS { get; set; }
        public decimal? PH_SI { get; set; }
        public decimal? PH_PREM { get; set; }
        public string PH_STATUS { get; set; }
        public string PH_TXT_STATE { get; set; }
        public DateTime? PH_CRTE_DATE { get; set; }
        public string PH_CRTE_BY { get; set; }
        public string PH_MOD_BY { get; set; }
        public string PH_POL_NO { get; set; }
        public DateTime? PH_MOD_DATE { get; set; }


    }
}
