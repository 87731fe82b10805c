/*
 * Flattens a quote header and its child rows into one record. Property names keep an upper-case
 * column style and are grouped by prefix: QH_ for the header, then TQ_, HQ_, MQ_ and PQ_ groups.
 * Each group carries its own SYS_ID, a *_QH_SYS_ID field named after the header key, audit fields
 * and a status.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class QUOTEHEADCHILD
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
        public decimal? QH_CUR_RATE { get; set; }
        public DateTime? QH_FROM_DATE { get; set; }
        public DateTime? QH_TO_DATE { get; set; }
        public int? QH_DAYS { get; set; }
        /// <summary>
        /// QH_SI and QH_PREM are nullable decimals here, whereas PolicyHead holds si and prem as
        /// strings.
        /// </summary>
        public decimal? QH_SI { get; set; }
        public decimal? QH_PREM { get; set; }
        public string QH_STATUS { get; set; }
        public string QH_TXT_STATE { get; set; }
        public DateTime? QH_CRTE_DATE { get; set; }
        public string QH_CRTE_BY { get; set; }
        public string QH_MOD_BY { get; set; }
        public DateTime? QH_MOD_DATE { get; set; }
        public int? TQ_SYS_ID { get; set; }
        public string TQ_DESTINATION { get; set; }
        public int? TQ_NO_TRAVELING { get; set; }
        public int? TQ_QH_SYS_ID { get; set; }
        public string TQ_CRTE_BY { get; set; }
        /// <summary>
        /// Unlike the other audit dates in this record, TQ_CRTE_DATE is not nullable, so it reads
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime TQ_CRTE_DATE { get; set; }
        public string TQ_MOD_BY { get; set; }
        public DateTime? TQ_MOD_DATE { get; set; }
        public string TQ_STATUS { get; set; }
        public string TQ_OCCUPATION { get; set; }
        /// <summary>
        /// The HQ_ group is non-nullable throughout. A record with no such data still reports 0 for
        /// ids and values and DateTime.MinValue for dates, so those defaults cannot be told apart
        /// from real zeros.
        /// </summary>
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
        /// MQ_SYS_ID and PQ_SYS_ID are plain int and default to 0, while most other fields in their
        /// groups are nullable.
        /// </summary>
        public int MQ_SYS_ID { get; set; }
        public int? MQ_NO_SEATS { get; set; }
        /// <summary>
        /// Fields ending in _YN are strings, not bools.
        /// </summary>
        public string MQ_ADD_TPPD_YN { get; set; }
        public decimal? MQ_ADD_TPPD { get; set; }
        /// <summary>
        /// The manufacture year is a short?, while DateHelper.GetManufactureYears yields strings,
        /// so a picked year needs parsing before it is stored here.
        /// </summary>
        public short? MQ_MANUF_YEAR { get; set; }
        public string MQ_STATUS { get; set; }
        public DateTime? MQ_CRTE_DATE { get; set; }
        public string MQ_CRTE_BY { get; set; }
        public string MQ_MOD_BY { get; set; }
        public DateTime? MQ_MOD_DATE { get; set; }
        public int? MQ_QH_SYS_ID { get; set; }
        public string MQ_CC { get; set; }
        public string MQ_REG_NO { get; set; }
        public string MQ_BUY_BACK { get; set; }
        public int PQ_SYS_ID { get; set; }
        public int? PQ_QH_SYS_ID { get; set; }
        public decimal? PQ_HEIGHT { get; set; }
        public decimal? PQ_WEIGHT { get; set; }
        public string PQ_MARITAL_STATUS { get; set; }
        public string PQ_WORK_NATURE { get; set; }
        public string PQ_ACCIDENT_YN { get; set; }
        public string PQ_ACCIDENT_DETL { get; set; }
        public DateTime? PQ_ACCIDENT_DATE { get; set; }
        public string PQ_ACCT_DURATION { get; set; }
        public string PQ_MAIN_ACTIVITIES { get; set; }
        public string PQ_OTHER_ACTIVITY_YN { get; set; }
        public string PQ_HAZARD_DESC { get; set; }
        public string PQ_SPECIAL_TERMS_YN { get; set; }
        public string PQ_INS_CANCELLED_YN { get; set; }
        public string PQ_INCREASED_PRM_YN { get; set; }
        public string PQ_CRTE_BY { get; set; }
        public DateTime? PQ_CRTE_DATE { get; set; }
        public string PQ_MOD_BY { get; set; }
        public DateTime? PQ_MOD_DATE { get; set; }
        public string PQ_STATUS { get; set; }
        /// <summary>
        /// Each PQ_ benefit amount sits next to a matching PQ_ premium amount, and all of these are
        /// nullable decimals.
        /// </summary>
        public decimal? PQ_TTD_BENEFIT { get; set; }
        public decimal? PQ_TTD_PREM { get; set; }
        public decimal? PQ_DEATH_BENEFIT { get; set; }
        public decimal? PQ_DEATH_PREM { get; set; }
        public decimal? PQ_MEDICAL_BENEFIT { get; set; }
        public decimal? PQ_MEDICAL_PREM { get; set; }

    }
}
