/*
 * Posts personal accident premium inputs and returns the server's premium calculation reply, or a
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
    //Service class for personal accident premium ///
    //*******************///
    public class PaService
    {
        //************************************************////
        //Async task method for personal accident premium returns a responseed JSON///
        ////************************************************////
        public async Task<PostReturnJson<PAPremiumReturnJson>> Premium(PAPremium jsonPaPremium)
        {
            try
            {
                // The plugin client serializes the PAPremium object as the body, and the reply is
                // read as a PostReturnJson of PAPremiumReturnJson.
                return await RestClient<PAPremium, PostReturnJson<PAPremiumReturnJson>>.PostAsync(ProductEndpoints.PaPolicyUrl, jsonPaPremium);
            }
            catch (Exception e)
            {
                // Any exception becomes state false with the fixed Server Error text, so callers
                // check state instead of catching.
                return new PostReturnJson<PAPremiumReturnJson>
                {
                    state = false,
                    message = "Server Error",
                };
            }
        }
    }
}
