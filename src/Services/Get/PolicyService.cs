/*
 * Groups the customer policy calls: listing policies, confirming payment, reading payment history,
 * checking for an existing payment token and logging a payment attempt. Each method builds its URL
 * by appending path segments to an endpoint constant and passes it to the plugin REST client. None
 * of them catches errors, so network and parse failures reach the caller. GetPolicies and
 * PaymentLog are instance methods, and the rest are static.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.Entities;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for policies ///
    //*******************///
    public class PolicyService
    {
        //************************************************////
        //Async task method for fetching customer policies///
        ////************************************************////
        public async Task<Response<PolicyHead>> GetPolicies(int? clientId)
        {
             // A null clientId leaves the last segment empty, so the URL ends in a slash.
             return await RestClient<int, Response<PolicyHead>>.GetListAsync($"{ProductEndpoints.CustomerPoliciesUrl}/{clientId}");
        }

        //************************************************////
        //Confirm policy as paid///
        ////************************************************////
        public static async Task<PolicyConfirmReturnJson> Confirm(string status, int polId)
        {
            // The path order is status, then polId; for example, status S with polId 7 gives
            // .../S/7.
            return await RestClient<int, PolicyConfirmReturnJson>.GetSingleAsync($"{ProductEndpoints.ConfirmPolicyUrl}/{status}/{polId}");
        }

        //************************************************////
        //Payment History///
        ////************************************************////
        public static async Task<Response<INS_BILLING_REGISTER>> PaymentHistory(int? clientId)
        {
            return await RestClient<int, Response<INS_BILLING_REGISTER>>.GetListAsync($"{ProductEndpoints.PaymentHistoryUrl}/{clientId}");
        }

        //***************************************************////
        //Retrieve value of existing token, if it exists////
        //***************************************************////
        public static async Task<PolicyPaymentCheckReturnJson> CheckPaymentToken(int polId, int clientId)
        {
            // The segments are polId, then clientId, and the server reads them in that order.
            return await RestClient<int, PolicyPaymentCheckReturnJson>.GetSingleAsync($"{ProductEndpoints.CheckPaymentUrl}/{polId}/{clientId}");
        }


        //***************************************************////
        //Log payment attempt////
        //***************************************************////
        public async Task<PostReturnJson<string>> PaymentLog(PaymentLogJson json)
        {
            // Posts the log body as JSON and reads the reply as a PostReturnJson of string.
            return await RestClient<PaymentLogJson, PostReturnJson<string>>.PostAsync(ProductEndpoints.PaymentLogUrl, json);
        }



    }
}
