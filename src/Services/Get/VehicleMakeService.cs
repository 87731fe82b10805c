/*
 * Loads lookup lists of code and name pairs for vehicle makes, vehicle risks, service risks by
 * cover code and vehicle products. It also loads the currency list and a country list from a
 * public endpoint. Each method is a single GET through the plugin REST client, and errors reach
 * the caller.
 */
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.GetModels;

namespace PelneFen.Services.Get
{
    public class VehicleMakeService
    {
        public async Task<Response<makelov>> GetMakeLov()
        {
            return await RestClient<int, Response<makelov>>.GetListAsync(ProductEndpoints.VehicleMakeLovUrl);
        }


        public async Task<Response<makelov>> GetMRisksLov()
        {
            return await RestClient<int, Response<makelov>>.GetListAsync(ProductEndpoints.VehicleRisksLovUrl);
        }

        public async Task<Response<makelov>> GetServiceRisksLov(string coverCode)
        {
            // coverCode becomes the final path segment and is not escaped.
            return await RestClient<int, Response<makelov>>.GetListAsync($"{ProductEndpoints.ServiceRiskLovUrl}/{coverCode}");
        }

        public async Task<Response<makelov>> GetMProductsLov()
        {
            try
            {
                return await RestClient<int, Response<makelov>>.GetListAsync(ProductEndpoints.VehicleProductsLovUrl);
            }
            catch (System.Exception e)
            {
                // Writes the message to the console; throw; then rethrows the same exception with
                // its stack trace intact.
                System.Console.WriteLine(e.Message);
                throw;
            }
        }

        public async Task<Response<CURRENCY_LOV>> GetCurrenciesLov()
        {
            return await RestClient<int, Response<CURRENCY_LOV>>.GetListAsync(ProductEndpoints.GetCurrencyUrl);
        }

        public async Task<MessageResponse> FetchCountries()
        {
            return await RestClient<int, MessageResponse>.GetSingleAsync("http://countryapi.gear.host/v1/Country/getCountries");
        }

    }
}
