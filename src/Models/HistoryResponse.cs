/*
 * Wraps a list of billing register entries that are returned as payment history.
 */
using System.Collections.Generic;
using System.Net.Http;
using PelneFen.Models.Entities;

namespace PelneFen.Models
{
    public class HistoryResponse
    {
        public IList<INS_BILLING_REGISTER> PayHistory { get; set; }
    }
}
