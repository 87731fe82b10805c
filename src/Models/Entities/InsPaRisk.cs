/*
 * Carries PA risk data as camelCase, all-nullable auto-properties with no logic; beyond the
 * INS_PA_RISK fields it adds benefit and premium pairs and further *Yn flags, and drops the
 * policy-head link, status and audit columns.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class InsPaRisk
    {
        public int? id { get; set; }
        public decimal? height { get; set; }
        public decimal? weight { get; set; }
        public string maritalStatus { get; set; }
        public string workNature { get; set; }
        public string accidentYn { get; set; }
        public string accidentDetl { get; set; }
        public DateTime? accidentDate { get; set; }
        public string acctDuration { get; set; }
        public string mainActivities { get; set; }
        public string otherActivityYn { get; set; }
        public string hazardDesc { get; set; }
        public string specialTermsYn { get; set; }
        public string insCancelledYn { get; set; }
        public string increasedPrmYn {get;set;}
        public string beneficiaryDetl {get;set;}
        /// <summary>
        /// Each benefit has its own premium field and neither is computed from the other here, so
        /// with ttdBenefit 5000 ttdPrem stays null until set.
        /// </summary>
        public decimal? ttdBenefit {get;set;}
        public decimal? ttdPrem { get; set;}
        public decimal? deathBenefit {get;set;}
        public decimal? deathPremium {get;set;}
        public decimal? medicalBenefit {get;set;}
        public decimal? medicalPremium { get; set; }
        /// <summary>
        /// These *Yn flags are strings with no fixed value set.
        /// </summary>
        public string motorCyclYn {get;set;}
        public string footbalYn {get;set;}
        public string gameHuntingYn {get;set;}
        public string parachuttingYn {get;set;}
        public string drivingYn {get;set;}
        public string miningYn { get; set; }
        public string platform {get;set;}
    }
}
