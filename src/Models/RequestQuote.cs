/*
 * Captures a customer's quote request: product, contact details, description, sum insured, cover
 * duration counted in weeks, creation time and a status string.
 */
using System;

namespace PelneFen.Models
{
    public class RequestQuote
    {
        public string Product { get; set; }
        public string Username { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string QuoteDescription { get; set; }
        public double SumInsured { get; set; }
        public int DurationInWeeks { get; set; }
        public DateTime DateCreated { get; set; }
        public string Status { get; set; }
    }
}
