/*
 * Submits new registrations, updates existing user details with a token, and logs staff or
 * referral entries, all through the plugin REST client. Failures are caught and returned as reply
 * objects, but each method flags a failure differently.
 */
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using System;
using System.Threading.Tasks;

namespace PelneFen.Services.Post
{
    //*******************///
    //Service class for register ///
    //*******************///
    public class SignupService
    {

        //************************************************////
        //Async task method for submitting registration data///
        //returns a responseed JSON///
        ////************************************************////
        public async Task<PostUserReturnJson<ReturnUserData>> Register(UserInfo jsonSignup)
        {
            try
            {
                // Posts the registration data as JSON to the register endpoint.
                return await RestClient<UserInfo, PostUserReturnJson<ReturnUserData>>.PostAsync(ProductEndpoints.RegisterUrl, jsonSignup);
            }
            catch (Exception e)
            {
                // The exception message is copied into message so the caller can show why the
                // request failed, and data is null.
                return new PostUserReturnJson<ReturnUserData>
                {
                    state = false,
                    message = e.Message,
                    data = null
                };
            }
        }


        //************************************************////
        //Async task method for submitting registration data to Update///
        //returns a responseed JSON///
        ////************************************************////
        public async Task<PostUserReturnJson<ReturnUserData>> Update(UserInfo jsonSignup, string token)
        {
            try
            {
                // Update uses the token-bearing UpdateUserInfoAsync call instead of a plain post.
                return await RestClient<UserInfo, PostUserReturnJson<ReturnUserData>>.UpdateUserInfoAsync(ProductEndpoints.UpdateUserUrl, jsonSignup, token);
            }
            catch (Exception e)
            {
                // Failure sets succeeded rather than state, so callers of Update must check
                // succeeded; state keeps its default value.
                return new PostUserReturnJson<ReturnUserData>
                {
                    succeeded = false
                };
            }
        }




        //**************************************///
        //Async task method for Staff and Referral///
        //logs adding///
        ////**************************************///
        public async Task<Response<bool>> LogStaffReferral(StaffReferralLog log)
        {
            try
            {
                // Posts the log entry and reads a Response of bool; exceptions become state false
                // with no data.
                return await RestClient<StaffReferralLog, Response<bool>>.PostAsync(ProductEndpoints.StaffReferralLog, log);
            }
            catch (Exception e)
            {
                return new Response<bool>
                {
                    state = false
                };
            }
        }

    }
}
