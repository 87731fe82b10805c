/*
 * Posts a TravelPremium, the same type that TravelQuotePageValidator checks, to TravelbuyUrl and
 * returns the premium reply. Any exception is turned into a reply with state false, message
 * "Server Error" and null data.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services.Post
{
    class BuyTravelService
    {
		public async Task<PostReturnJson<TravelPremiumReturnJson>> Premium(TravelPremium jsonBuyTravelPremium)
        {
            try
            {
				return await RestClient<TravelPremium, PostReturnJson<TravelPremiumReturnJson>>.PostAsync(ProductEndpoints.TravelbuyUrl, jsonBuyTravelPremium);
			}
            catch (Exception)
            {
                return new PostReturnJson<TravelPremiumReturnJson>()
				{
					state = false,
					message = "Server Error",
					data = null
				};
            }
        }
    }
}
