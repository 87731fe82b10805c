/*
 * Posts motor insurance premium inputs and returns the server's premium calculation reply, or a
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
    //Service class for motor premium ///
    //*******************///
    public class MotorService
    {
        //************************************************////
        //Async task method for motor premium returns a responseed JSON///
        ////************************************************////
        public async Task<PostReturnJson<MotorPremiumReturnJson>> Premium(MotorPremium jsonMotorPremium)
        {
            try
            {
                // The plugin client serializes the MotorPremium object as the body, and the reply
                // is read as a PostReturnJson of MotorPremiumReturnJson.
                return await RestClient<MotorPremium, PostReturnJson<MotorPremiumReturnJson>>.PostAsync(ProductEndpoints.MotorQouteUrl, jsonMotorPremium);
            }
            catch (Exception e)
            {
                // Any exception becomes state false with the fixed Server Error text, so callers
                // check state instead of catching.
                return new PostReturnJson<MotorPremiumReturnJson>
                {
                    state = false,
                    message = "Server Error",
                };
            }
        }
    }
}
