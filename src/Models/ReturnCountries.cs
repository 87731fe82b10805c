/*
 * Country list result with a nullable success flag and count, two message strings, and Response as
 * an IList of WorldCountries.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PelneFen.Models
{
	public class ReturnCountries
	{
		public bool? IsSuccess { get; set; }

		public string UserMessage { get; set; }

		public string TechnicalMessage { get; set; }

		public int? TotalCount { get; set; }

		public IList<WorldCountries> Response { get; set; }
	}
}
