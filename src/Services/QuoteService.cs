/*
 * Lists a customer's quote headers by appending the phone number to the customer-quotes URL. The
 * method is static, so no instance is needed, and exceptions propagate.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.Entities;
using PelneFen.Models.PaymentJson;
using Newtonsoft.Json;
using Plugin.RestClient;

namespace PelneFen.Services
{
	class QuoteService
	{
		public static async Task<Response<INS_QUOTE_HEADER>> CustomerQuotes(string phone)
		{
			return await RestClient<int, Response<INS_QUOTE_HEADER>>.GetListAsync(ProductEndpoints.CustomerQuotesUrl+"/"+phone);
		}
	}
}
