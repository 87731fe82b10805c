/*
 * Records one payment log entry against a policy head and client, storing a token and status as
 * plain auto-properties with no logic.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class INS_PAYMENT_LOG
    {
        public int PL_SYS_ID { get; set; }
        public int PL_PH_SYS_ID { get; set; }
        public int PL_CLIENT_ID { get; set; }
        public string PL_TOKEN { get; set; }
        public DateTime PL_CRTE_DATA { get; set; }
        public string PL_STATUS { get; set; }

        public INS_POLICY_HEAD INS_POLICY_HEAD { get; set; }
    }
}
