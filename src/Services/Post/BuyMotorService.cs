/*
 * Sends a MotorPremium to MotorbuyUrl and returns the server's premium reply. A failed request
 * yields state false, "Server Error" and null data instead of throwing.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services.Post
{
	class BuyMotorService
	{
		public async Task<PostReturnJson<MotorPremiumReturnJson>> Premium(MotorPremium jsonMotorPremium)
		{
			try
			{
				return await RestClient<MotorPremium, PostReturnJson<MotorPremiumReturnJson>>.PostAsync(ProductEndpoints.MotorbuyUrl, jsonMotorPremium);
			}
			catch (Exception)
			{
				return new PostReturnJson<MotorPremiumReturnJson>()
				{
					state = false,
					message = "Server Error",
					data = null
				};
			}
		}
	}
}
