/*
 * Posts a PAPremium request to PaUrl and returns the server's reply. Any exception becomes a reply
 * with state false, message "Server Error" and null data, so callers should check state before
 * reading data.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services
{
    public class PaQuoteService
    {
        public async Task<PostReturnJson<PAPremiumReturnJson>> Premium(PAPremium jsonPaPremium)
        {
            try
            {
                return await RestClient<PAPremium, PostReturnJson<PAPremiumReturnJson>>.PostAsync(ProductEndpoints.PaUrl, jsonPaPremium);
			}
            catch (Exception)
            {
                return new PostReturnJson<PAPremiumReturnJson>()
                {
                    state=false,
                    message = "Server Error",
                    data = null
                };
            }
        }
    }
}
