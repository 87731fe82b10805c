/*
 * Holds one policy as a data record: product and risk codes, cover period, amounts, customer and
 * intermediary contacts, delivery details, and four collections of risk records. The properties
 * after the risk collections hold display values rather than policy data: colors, status and
 * button text, a button image, formatted dates and a shadow flag. These let one object carry both
 * the record and how it is drawn, which is why Xamarin.Forms is imported.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PelneFen.Models.Entities
{
    public class PolicyHead
    {
        /// <summary>
        /// Nullable, so a record without an id reads null rather than 0.
        /// </summary>
        public int? id { get; set; }
        public string prdCode { get; set; }

        public string rskCode { get; set; }

        public string prdName { get; set; }

        public string rskName { get; set; }

        public string curCode { get; set; }

        public decimal? curRate { get; set; }

        /// <summary>
        /// fromDate and toDate are not nullable and default to DateTime.MinValue when unset, unlike
        /// custDob.
        /// </summary>
        public DateTime fromDate { get; set; }

        public DateTime toDate { get; set; }

        public int? days { get; set; }

        /// <summary>
        /// si and prem are strings, while siFc, premFc and the other amounts are nullable decimals,
        /// so moving values between them needs parsing or formatting.
        /// </summary>
        public string si { get; set; }

        public decimal? siFc { get; set; }

        public string prem { get; set; }

        public decimal? extraPremFc { get; set; }

        public decimal? extraPremBc { get; set; }

        public decimal? premFc { get; set; }

        public string txtState { get; set; }

        public string polNo { get; set; }

        public string custName { get; set; }

        public DateTime? custDob { get; set; }

        public string custPhone { get; set; }

        public string custEmail { get; set; }

        public string custBrnch { get; set; }

        public string intName { get; set; }

        public string intEmail { get; set; }

        public string intPhone { get; set; }

        public string delivYn { get; set; }

        public string channel { get; set; }

        public string rcpt { get; set; }

        public int? custId { get; set; }

        public string delivBrnch { get; set; }

        public string delivAdrs { get; set; }

        public string occupation { get; set; }

        public string address { get; set; }

        public string referal { get; set; }

        public string platform { get; set; }

        public string processedYn { get; set; }

        public int? clientId { get; set; }

        public decimal? netPremium { get; set; }

        public decimal? discountAmount { get; set; }

        public decimal? deliveryAmount { get; set; }

        public decimal? roadSideAsstFee { get; set; }

        /// <summary>
        /// The four risk collections start null, so code reading them has to check for null before
        /// enumerating.
        /// </summary>
        public IEnumerable<InsMotorRisk> insMotorRisk { get; set; }

        public IEnumerable<InsTravelRisk> insTravelRisk { get; set; }

        public IEnumerable<InsHomeRisk> insHomeRisk { get; set; }

        public IEnumerable<InsPaRisk> insPaRisk { get; set; }
        public string PolicyStatus { get; set; }
        public Color PolicyBackgroundColor { get; set; }
        public Color PolicyStatusBackgroundColor { get; set; }
        public Color PolicyStatusTextColor { get; set; }
        public Color PolicyTextColor { get; set; }
        public Color PolicySmallHeadingTextColor { get; set; }
        public string PolicyButtonText { get; set; }
        public Color PolicyButtonTextColor { get; set; }
        public string PolicyButtonImage { get; set; }
        public Color PolicyButtonBackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        /// <summary>
        /// RoadSideYN is a bool, unlike the string flags delivYn and processedYn.
        /// </summary>
        public bool RoadSideYN { get; set; }
        public string FormattedStartDate { get; set; }
        public string FormattedEndDate { get; set; }
        public bool FrameHasShadow { get; set; }
    }
}
