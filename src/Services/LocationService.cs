/*
 * Posts location data to the server and returns its LocationResponse; exceptions from the request
 * are caught and replaced by a reply with state false.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PostModels;
using Plugin.RestClient;
using System;

namespace PelneFen.Services
{
    public class LocationService
    {
        public async Task<LocationResponse> SendLocation(LocationData data)
        {
            LocationResponse ret;
            try
            {
                ret= await RestClient<LocationData, LocationResponse>.PostAsync(ProductEndpoints.SendLocation, data);
			}
            catch (Exception)
            {
                // The exception detail is dropped, so callers see only this generic "Error"
                // message.
                ret = new LocationResponse() { state=false,message="Error"};
            }
            return ret;
        }
    }
}
