/*
 * Posts a Feedback object to the save-feedback endpoint and returns the reply. A failed request
 * becomes state false with "Server Error. Data not saved", and the reply's other members are left
 * at their defaults.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services.Post
{
	public class FeedbackService
	{
		public async Task<FeedbackPostReturnJson<SaveFeedbackReturnJson>> save_feedback(Feedback feedback)
		{
			try
			{
				return await RestClient<Feedback, FeedbackPostReturnJson<SaveFeedbackReturnJson>>.PostAsync(ProductEndpoints.SaveFeedbackUrl, feedback);
			}
			catch (Exception)
			{
				return new FeedbackPostReturnJson<SaveFeedbackReturnJson>()
				{
					state = false,
					message = "Server Error. Data not saved"
				};
			}
		}
	}
}
