/*
 * Posts a HomePremium request to HomebuyUrl and returns the premium reply. Any exception is turned
 * into a reply with state false, message "Server Error" and null data.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services.Post
{
	class BuyHomeService
	{
		public async Task<PostReturnJson<HomePremiumReturnJson>> Premium(HomePremium jsonBuyHomePremium)
		{
			try
			{
				return await RestClient<HomePremium, PostReturnJson<HomePremiumReturnJson>>.PostAsync(ProductEndpoints.HomebuyUrl, jsonBuyHomePremium);
			}
			catch (Exception)
			{
				return new PostReturnJson<HomePremiumReturnJson>()
				{
					state = false,
					message = "Server Error",
					data = null
				};
			}
		}
	}
}
