/*
 * Posts a newly constructed, empty TaskModel to the save-motor-quote endpoint and returns the
 * server's reply parsed as a MotorQuoteResponse.
 */
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;

namespace PelneFen.RestClient.Post
{
    public class ProductPostService
    {
        public async Task<MotorQuoteResponse> SaveProduct()
        {
            return await Plugin.RestClient.RestClient<TaskModel, MotorQuoteResponse>.PostAsync(ProductEndpoints.SaveMotorQuoteUrl, new TaskModel());

        }
    }
}
