/*
 * Carries one billing register entry as plain auto-properties with no logic or validation, next to
 * FormattedDate, FrameHasShadow and a Xamarin.Forms Color, so the class depends on that library.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_BILLING_REGISTER
    {
        public int? id { get; set; }
        public string polNo { get; set; }
        public string prem { get; set; }
        public Decimal? si { get; set; }
        public int? clientId { get; set; }
        public string prdCode { get; set; }
        public string prdName { get; set; }
        public string cvrCode { get; set; }
        public string cvrName { get; set; }
        public string custName { get; set; }
        public string custPhone { get; set; }
        public string custEmail { get; set; }
        public string channel { get; set; }
        public DateTime? custDob { get; set; }
        public DateTime createdDate { get; set; }
        public string createdBy { get; set; }
        public string status { get; set; }
        /// <summary>
        /// FormattedDate is not derived from createdDate here; the two agree only if the caller
        /// sets both.
        /// </summary>
        public string FormattedDate { get; set; }
        public bool FrameHasShadow { get; set; }
        public Xamarin.Forms.Color BorderColor { get; set; }
    }
}
