/*
 * Holds one policy's display data as public settable strings, mostly values and colour strings,
 * plus two flags; it has no logic.
 */
namespace PelneFen.Views.DashboardPages
{
    public class Policys
    {
        public string Status { get; set; }
        public string PolicyName { get; set; }
        /// <summary>
        /// Premium, sum insured and dates are plain strings, so nothing here checks that they
        /// parse.
        /// </summary>
        public string Premium { get; set; }
        public string SumInsured { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string BgColor { get; set; }
        public string StatusBgColor { get; set; }

        public string StatusColor { get; set; }

        public string PolicyColor { get; set; }
        public string DataColor { get; set; }

        public string SmallHeadingColor { get; set; }

        /// <summary>
        /// This flag is kept apart from Status and PolStatusText, and nothing here keeps them
        /// consistent.
        /// </summary>
        public bool PolStatus { get; set; }
        public string PolStatusText { get; set; }
        public string BtnColor { get; set; }
        public string ImgUrl { get; set; }
        public string PolStatusTextColor { get; set; }
        public bool RoadsideYN { get; set; }

    }
}
