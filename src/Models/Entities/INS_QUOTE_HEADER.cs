/*
 * Holds one quote header as plain auto-properties, all nullable and without logic; the home and
 * travel quote classes point to it through a copied QH_SYS_ID and a reference.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_QUOTE_HEADER
    {
        public int? QH_SYS_ID { get; set; }
        public string QH_FULL_NAME { get; set; }
        public string QH_CONTACT_NO { get; set; }
        public string QH_EMAIL { get; set; }
        public string QH_PRD_CODE { get; set; }
        public string QH_PRD_NAME { get; set; }
        public string QH_RSK_CODE { get; set; }
        public string QH_RSK_NAME { get; set; }
        public string QH_CUR_CODE { get; set; }
        /// <summary>
        /// The space in decimal ?QH_CUR_RATE is only layout; the type is still decimal?.
        /// </summary>
        public decimal ?QH_CUR_RATE { get; set; }
        public DateTime? QH_FROM_DATE { get; set; }
        public DateTime? QH_TO_DATE { get; set; }
        /// <summary>
        /// QH_DAYS is not derived from QH_FROM_DATE and QH_TO_DATE here; callers keep the three
        /// consistent.
        /// </summary>
        public int? QH_DAYS { get; set; }
        public decimal ?QH_SI { get; set; }
        public decimal ?QH_PREM { get; set; }
        public string QH_STATUS { get; set; }
        public string QH_TXT_STATE { get; set; }
        public DateTime? QH_CRTE_DATE { get; set; }
        public string QH_CRTE_BY { get; set; }
        public string QH_MOD_BY { get; set; }
        public DateTime? QH_MOD_DATE { get; set; }
    }
}
