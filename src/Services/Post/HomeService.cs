/*
 * Posts home insurance premium inputs and returns the server's premium calculation reply, or a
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
    //Service class for home premium ///
    //*******************///
    public class HomeService
    {
        //************************************************////
        //Async task method for home premium returns a responseed JSON///
        ////************************************************////
        public async Task<PostReturnJson<HomePremiumReturnJson>> Premium(HomePremium jsonHomePremium)
        {
            try
            {
                // The plugin client serializes the HomePremium object as the request body, and the
                // reply is read as a PostReturnJson of HomePremiumReturnJson.
                return await RestClient<HomePremium, PostReturnJson<HomePremiumReturnJson>>.PostAsync(ProductEndpoints.HomeUrl, jsonHomePremium);
            }
            catch (Exception e)
            {
                // Every exception maps to state false with a fixed Server Error message, so the
                // original cause is lost.
                return new PostReturnJson<HomePremiumReturnJson>
                {
                    state = false,
                    message = "Server Error",
                };
            }
        }
    }
}
