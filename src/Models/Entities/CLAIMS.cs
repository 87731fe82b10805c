/*
 * Plain data class for one claim: who filed it, how to reach them, the product and policy it
 * concerns, its status and description, and two timestamps. All members are independent settable
 * properties, so nothing here checks or links them.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class CLAIMS
    {
        public int id { get; set; }

        public string personName { get; set; }

        public string claimStatus { get; set; }

        public string personEmail { get; set; }
        public string personTel { get; set; }
        public string productCode { get; set; }
        public string subProdCode { get; set; }
        public string polhCustCode { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a claim that never sets it reads DateTime.MinValue rather
        /// than null; createdDate behaves the same.
        /// </summary>
        public DateTime claimDate { get; set; }

        public string productName { get; set; }
        public string subProdName { get; set; }

        public string polNo
        {
            get;
            set;
        }

        public string description { get; set; }
        public string clientId { get; set; }
        public string branch { get; set; }

        /// <summary>
        /// When the server recorded the claim.
        /// </summary>
        public DateTime createdDate { get; set; }

        public bool FrameHasShadow { get; set; }
}
}
