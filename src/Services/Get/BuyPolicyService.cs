/*
 * Fetches one quote record, with its header and child data, for a telephone number through the
 * plugin REST client's single-object GET.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.Entities;
using Plugin.RestClient;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for quotes ///
    //*******************///
    public class BuyPolicyService
    {
        //************************************************////
        //Async task method for fetching a quote returns a responseed JSON///
        ////************************************************////
        public async Task<QUOTEHEADCHILD> Policy(string telnum)
        {
            // Any failure yields an empty QUOTEHEADCHILD instead of an exception, so callers
            // cannot tell an error apart from a record that has no data.
            try
            {
                return await RestClient<int, QUOTEHEADCHILD>.GetSingleAsync(ProductEndpoints.GetQuoteUrl + "/" + telnum);
            }
            catch (Exception e)
            {
                return new QUOTEHEADCHILD();
            }
        }

    }
}
