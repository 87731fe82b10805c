/*
 * Loads the currency list of values from the server as a Response wrapper.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.GetModels;

namespace PelneFen.Services.Get
{
    class CurrencyService
    {
        //************************************************////
        //Async task method for fetching CURRENCY_LOV///
        ////************************************************////
        public static async Task<Response<CURRENCY_LOV>> GetCurrency()
        {
            // Any exception is swallowed and turned into a null result, so callers must check for
            // null before reading state or data.
            try
            {
                return await RestClient<int, Response<CURRENCY_LOV>>.GetListAsync(ProductEndpoints.GetCurrencyUrl);
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
