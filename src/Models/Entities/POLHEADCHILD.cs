/*
 * Flattens a policy head and its home, motor, PA and travel risk columns into one row of
 * auto-properties, whose prefixes PH_, HR_, MR_, PR_ and TR_ match the field names of
 * INS_POLICY_HEAD, INS_HOME_RISK, INS_MOTOR_RISK, INS_PA_RISK and INS_TRAVEL_RISK. The class has
 * no logic, so it does not check that a row holds only one risk kind or that the *_PH_SYS_ID
 * fields match PH_SYS_ID. Nullability differs by group: PH_ fields are nullable, HR_, MR_ and PR_
 * numbers and dates are non-nullable and read 0 or DateTime.MinValue when absent, and TR_ fields
 * mix both.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class POLHEADCHILD
    {
        public int? PH_SYS_ID { get; set; }
        public int? PH_CLIENT_ID { get; set; }
        public string PH_PRD_CODE { get; set; }
        public string PH_RSK_CODE { get; set; }
        public string PH_PRD_NAME { get; set; }
        /// <summary>
        /// PH_OCCUPATION and PH_ADDRESS have no counterpart in INS_POLICY_HEAD, which in turn has
        /// PH_IMG_URL that this class lacks.
        /// </summary>
        public string PH_OCCUPATION { get; set; }
        public string PH_ADDRESS { get; set; }
        public string PH_RSK_NAME { get; set; }
        public string PH_CUR_CODE { get; set; }
        public decimal? PH_CUR_RATE { get; set; }
        public DateTime? PH_FROM_DATE { get; set; }
        public DateTime? PH_TO_DATE { get; set; }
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
        /// <summary>
        /// The customer and delivery fields from here to PH_DELIV_ADRS also appear only in this
        /// flattened form, not in INS_POLICY_HEAD.
        /// </summary>
        public string PH_CUST_NAME { get; set; }
        public DateTime? PH_CUST_DOB { get; set; }
        public string PH_CUST_PHONE { get; set; }
        public string PH_CUST_EMAIL { get; set; }
        public string PH_DELIV_YN { get; set; }
        public string PH_DELIV_BRNCH { get; set; }
        public string PH_DELIV_ADRS { get; set; }
        /// <summary>
        /// HR_SYS_ID is a non-nullable int, so a row with no home risk reads 0 here rather than
        /// null; 0 is the value an unset id takes, so by type alone it cannot be told apart from a
        /// stored 0.
        /// </summary>
        public int HR_SYS_ID { get; set; }
        public int HR_PH_SYS_ID { get; set; }
        public decimal HR_BUILD_VAL { get; set; }
        public decimal HR_CONTENT_VAL { get; set; }
        public decimal HR_PUB_LIAB_VAL { get; set; }
        public decimal HR_PERS_ACDNT_VAL { get; set; }
        public decimal HR_RENT_VAL { get; set; }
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
        /// <summary>
        /// HR_CRTE_DATE and HR_MOD_DATE default to DateTime.MinValue when unset, unlike the
        /// nullable PH_ dates.
        /// </summary>
        public DateTime HR_CRTE_DATE { get; set; }
        public string HR_CRTE_BY { get; set; }
        public string HR_MOD_BY { get; set; }
        public DateTime HR_MOD_DATE { get; set; }
        /// <summary>
        /// Motor fields follow INS_MOTOR_RISK one to one with the same types, so MR_TOTAL_TPPD is
        /// stored, not summed from MR_TPPD and MR_ADD_TPPD.
        /// </summary>
        public int MR_SYS_ID { get; set; }
        public int MR_NO_SEATS { get; set; }
        public string MR_ADD_TPPD_YN { get; set; }
        public decimal MR_TPPD { get; set; }
        public decimal MR_ADD_TPPD { get; set; }
        public decimal MR_TOTAL_TPPD { get; set; }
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
        /// <summary>
        /// MR_PH_SYS_ID is an int separate from PH_SYS_ID; nothing here requires the two to be
        /// equal.
        /// </summary>
        public int MR_PH_SYS_ID { get; set; }
        /// <summary>
        /// PR_ fields start as those of INS_PA_RISK and then add eight more *_YN fields from
        /// PR_MOTOR_CYCL_YN on.
        /// </summary>
        public int PR_SYS_ID { get; set; }
        public int PR_PH_SYS_ID { get; set; }
        public decimal PR_HEIGHT { get; set; }
        public decimal PR_WEIGHT { get; set; }
        public string PR_MARITAL_STATUS { get; set; }
        public string PR_WORK_NATURE { get; set; }
        public string PR_ACCIDENT_YN { get; set; }
        public string PR_ACCIDENT_DETL { get; set; }
        /// <summary>
        /// PR_ACCIDENT_DATE is non-nullable, so rows without PA data still read DateTime.MinValue
        /// here.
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
        public string PR_MOTOR_CYCL_YN { get; set; }
        public string PR_FOOTBAL_YN { get; set; }
        public string PR_GAME_HUNTING_YN { get; set; }
        public string PR_PARACHUTTING_YN { get; set; }
        public string PR_DRIVING_YN { get; set; }
        public string PR_MINING_YN { get; set; }
        /// <summary>
        /// PR_CANCELLED_YN sits beside PR_INS_CANCELLED_YN; the two are separate strings and
        /// nothing keeps them in step.
        /// </summary>
        public string PR_CANCELLED_YN { get; set; }
        public string PR_INCRS_PREM_RENEW_YN { get; set; }
        /// <summary>
        /// TR_SYS_ID is a non-nullable int while TR_TRAVELLERS, TR_PH_SYS_ID and the TR_ dates are
        /// nullable, so travel data mixes 0 and null as unset markers.
        /// </summary>
        public int TR_SYS_ID { get; set; }
        public string TR_DESTINATION { get; set; }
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
        /// <summary>
        /// TR_ADD_PERSONS_INSURED is a single string; it is not counted against TR_TRAVELLERS.
        /// </summary>
        public string TR_ADD_PERSONS_INSURED { get; set; }
        public int? TR_PH_SYS_ID { get; set; }
        public string TR_CRTE_BY { get; set; }
        public DateTime? TR_CRTE_DATE { get; set; }
        public string TR_MOD_BY { get; set; }
        public DateTime? TR_MOD_DATE { get; set; }
        public string TR_STATUS { get; set; }
    }
}
