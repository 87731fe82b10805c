/*
 * Carries home risk data as camelCase, all-nullable auto-properties with no logic, matching the
 * INS_HOME_RISK fields minus its policy-head link, status and audit columns, plus a platform
 * string.
 */
namespace PelneFen.Models.Entities
{
    public class InsHomeRisk
    {
        /// <summary>
        /// id is nullable, so an instance can exist with no id; nothing here assigns one.
        /// </summary>
        public int? id { get; set; }
        public decimal? buildVal { get; set; }
        public decimal? contentVal { get; set; }
        public decimal? pubLiabVal { get; set; }
        public decimal? persAcdntVal { get; set; }
        public decimal? rentVal { get; set; }
        public string hseholdInsYn { get; set; }
        public string fireInsYn { get; set; }
        public string burglaryInsYn { get; set; }
        public string insuranceClmYn { get; set; }
        public string residentialBldYn { get; set; }
        public string tradeInBldYn { get; set; }
        public string wallConstDetl { get; set; }
        public string roofConstDetl { get; set; }
        public string bldOcupiedYn { get; set; }
        public string insOnBldYn { get; set; }
        public string mortgageYn { get; set; }
        public string mortgageCompany { get; set; }
        public string paForSpouseYn { get; set; }
        public string platform { get; set; }

    }
}
