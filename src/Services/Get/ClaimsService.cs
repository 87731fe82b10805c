/*
 * Fetches a customer's claims as a Response list from the claims endpoint, keyed by client id.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.Entities;
using Plugin.RestClient;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for claims ///
    //*******************///
    public class ClaimsService
    {
        //************************************************////
        //Async task method for fetching customer claims///
        ////************************************************////
        public static async Task<Response<CLAIMS>> GetClaims(int? clientId)
        {

            // There is no try block here, so errors reach the caller. A null clientId interpolates
            // as empty and gives a URL ending in a slash, while 42 gives .../42.
            return await RestClient<int, Response<CLAIMS>>.GetListAsync($"{ProductEndpoints.CustomerClaimsUrl}/{clientId}");
        }

    }
}
