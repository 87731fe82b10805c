/*
 * Renewal data for a motor policy; apart from the int id and three nullable numbers, every value
 * is a string.
 */
using System;

namespace PelneFen.Models.PostModels
{
	public class RenewMotorPremium
	{
		public int id { get; set; }
		public string fullname { get; set; }
		public string phone { get; set; }
		public string email { get; set; }
		public string polType { get; set; }
		public string curCode { get; set; }
		public string vehUsage { get; set; }
		public string cc { get; set; }
		/// <summary>
		/// Nullable&lt;int&gt; is the same type as int?, so null here means no seat count was set.
		/// </summary>
		public Nullable<int> noSeats { get; set; }
		public string vehRegNo { get; set; }
		public string yearManuf { get; set; }
		public Nullable<decimal> vehicleValue { get; set; }
		public Nullable<decimal> extraTppdAmount { get; set; }
		public string excess { get; set; }
	}
}
