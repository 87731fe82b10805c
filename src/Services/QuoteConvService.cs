/*
 * Makes two calls on the quote-conversion endpoint: Convert posts the quote id and reads back a
 * bool, while Conversion appends the id to the URL and fetches a GetReturnJson.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using Plugin.RestClient;
using System;

namespace PelneFen.Services
{
    public class QuoteConvService
    {

		public async Task<bool> Convert(string quoteId)
		{
			try
			{
				return await RestClient<string, bool>.PostAsync(ProductEndpoints.QuoteConvUrl, quoteId);
			}
            catch (Exception)
            {
                // False covers both a refused conversion and a failed request; Conversion has no
                // such catch.
                return false;
            }
		}

		public async Task<GetReturnJson> Conversion(string quoteId)
		{
			return await RestClient<int, GetReturnJson>.GetSingleAsync(ProductEndpoints.QuoteConvUrl+"/"+quoteId);
		}
	}
}
