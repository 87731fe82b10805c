/*
 * Posts travel insurance premium inputs and returns the server's premium calculation reply, or a
 * made-up failure reply if the call throws.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;

namespace PelneFen.Services.Post
{
    //*******************///
    //Service class for travel premium ///
    //*******************///
    public class TravelService
    {
        //************************************************////
        //Async task method for travel premium returns a responseed JSON///
        ////************************************************////
        public async Task<PostReturnJson<TravelPremiumReturnJson>> Premium(TravelPremium jsonTravelPremium)
        {
            try
            {
                // The plugin client serializes the TravelPremium object as the body, and the reply
                // is read as a PostReturnJson of TravelPremiumReturnJson.
                return await RestClient<TravelPremium, PostReturnJson<TravelPremiumReturnJson>>.PostAsync(ProductEndpoints.TravelUrl, jsonTravelPremium);
            }
            catch (Exception e)
            {
                // Any exception becomes state false with the fixed Server Error text, so callers
                // check state instead of catching.
                return new PostReturnJson<TravelPremiumReturnJson>
                {
                    state = false,
                    message = "Server Error",
                };
            }
        }
    }
}
