/*
 * Posts an email address to the validator endpoint through a static method and returns the reply;
 * request failures reach the caller.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;
using System;

namespace PelneFen.Services
{
    public class emailValidatorService
    {
        public static async Task<PostReturnJson<object>> ValidateEmailAsync(string email)
        {
            return await RestClient<string, PostReturnJson<object>>.PostAsync(ProductEndpoints.EmailValidatorUrl, email);

        }
    }
}
