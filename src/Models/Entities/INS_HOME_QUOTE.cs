/*
 * Holds one home quote row as auto-properties with no logic; every value-type field is
 * non-nullable, so an unset amount reads 0 and an unset date reads DateTime.MinValue.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_HOME_QUOTE
    {
        public int HQ_SYS_ID { get; set; }
        public int HQ_QH_SYS_ID { get; set; }
        public decimal HQ_BUILD_VAL { get; set; }
        public decimal HQ_CONTENT_VAL { get; set; }
        public decimal HQ_PUB_LIAB_VAL { get; set; }
        public decimal HQ_PERS_ACDNT_VAL { get; set; }
        public decimal HQ_RENT_VAL { get; set; }
        public string HQ_STATUS { get; set; }
        public DateTime HQ_CRTE_DATE { get; set; }
        public string HQ_CRTE_BY { get; set; }
        public string HQ_MOD_BY { get; set; }
        public DateTime HQ_MOD_DATE { get; set; }
        /// <summary>
        /// Nothing links this reference to HQ_QH_SYS_ID; setting one leaves the other unchanged.
        /// </summary>
        public INS_QUOTE_HEADER INS_QUOTE_HEADER { get; set; }
    }
}
