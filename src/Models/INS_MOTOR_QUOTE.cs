/*
 * Holds the inputs of a motor quote: policy and vehicle type, cover start and end dates, vehicle
 * value, cubic capacity, year of make, seat count and currency.
 */
using System;

namespace PelneFen.Models
{
    public class INS_MOTOR_QUOTE
    {
        public int MQ_SYS_ID { get; set; }
        public string MQ_POL_TYPE { get; set; }
        public string MQ_VEH_TYPE { get; set; }
        public DateTime MQ_START_DATE { get; set; }
        public DateTime MQ_END_DATE { get; set; }
        public decimal MQ_VEH_VAL { get; set; }
        public decimal MQ_CUB_CAP { get; set; }
        public short MQ_YR_MAKE { get; set; }
        public int MA_SEAT_NO { get; set; }
        public string MQ_CUR_TYPE { get; set; }
    }
}
