/*
 * Loads the product list of values from the server as a Response wrapper.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.GetModels;

namespace PelneFen.Services.Get
{
    public class ProductGetService
    {
        //************************************************////
        //Async task method for fetching PRODUCT_LOV///
        ////************************************************////
        public async Task<Response<PRODUCT_LOV>> GetProductLov()
        {
            // Exceptions become a null return, so callers must check for null before reading the
            // Response.
            try
            {
                return await RestClient<int, Response<PRODUCT_LOV>>.GetListAsync(ProductEndpoints.ProductLovUrl);
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
