/*
 * Requests a password reset by email and changes a password using a token. Each method returns a
 * Response whose state is false when the call throws.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.Models;
using PelneFen.Models.PostModels;

namespace PelneFen.Services.Post
{
    //*******************///
    //Service class for password ///
    //*******************///
    public class PasswordService
    {
        //************************************************////
        //Async task method for password reset returns a responseed JSON///
        ////************************************************////
        public async Task<Response<object>> ResetPassword(string email)
        {
            try
            {
                return await RestClient<string, Response<object>>.GetSingleAsync(
                    APIEnpoints.POST.ProductEndpoints.ResetPasswordUrl + "?email=" + Uri.EscapeDataString(email));
            }
            catch (Exception e)
            {
                return new Response<object>
                {
                    state = false,
                };
            }
        }

        public async Task<Response<object>> ChangePassword(ChangePasswordJson json, string token)
        {
            try
            {
                // The token goes to the plugin client together with the JSON body.
                return await RestClient<ChangePasswordJson, Response<object>>.ChangePassword(APIEnpoints.POST.ProductEndpoints.ChangePasswordUrl, json, token);
            }
            catch (Exception e)
            {
                return new Response<object>
                {
                    state = false,
                };
            }
        }
    }
}
