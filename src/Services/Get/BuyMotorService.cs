/*
 * Fetches policy summaries for the identifier held in the shared Global instance through the
 * static list GET of RESTfulClient; request and parse errors reach the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.RestClient;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for motor quotes ///
    //*******************///
    public class BuyMotorService
    {
        //************************************************////
        //Async task method for get quote from server///
        ////************************************************////
        public async Task<IEnumerable<Policy>> GetQuoteAsync()
        {
            // myData is read at call time, so it must be set before this method runs.
            var data = Global.Instance.myData;
            return await RESTfulClient<Policy>.GetOneAsync(ProductEndpoints.GetPoliciesUrl, data);
        }

    }
}
