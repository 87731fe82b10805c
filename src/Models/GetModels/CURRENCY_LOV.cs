/*
 * Pairs a currency code and name with a double rate.
 */
namespace PelneFen.Models.GetModels
{
    public class CURRENCY_LOV
    {
		public string code { get; set; }

		public string name { get; set; }

		public double rate { get; set; }
	}
}
