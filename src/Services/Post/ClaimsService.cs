/*
 * Posts a CLAIMS entity to the save-claims endpoint and returns the server's reply. On any
 * exception it returns state false with "Server Error. Data not saved", and the reply's other
 * members keep their defaults.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.Entities;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services.Post
{
	public class ClaimsService
	{
		public async Task<ClaimsPostReturnJson<SaveClaimReturnJson>> save_claim(CLAIMS claim)
		{
			try
			{
				return await RestClient<CLAIMS, ClaimsPostReturnJson<SaveClaimReturnJson>>.PostAsync(ProductEndpoints.SaveClaimsUrl, claim);
			}
			catch (Exception)
			{
				return new ClaimsPostReturnJson<SaveClaimReturnJson>()
				{
					state = false,
					message = "Server Error. Data not saved"
				};
			}
		}
	}
}
