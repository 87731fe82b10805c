/*
 * Loads the risk list of values for one product code, or returns null on any failure.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.GetModels;

namespace PelneFen.Services.Get
{
    class RiskGetService
    {
        //************************************************////
        //Async task method for fetching RISK_LOV///
        ////************************************************////
        public async Task<Response<RISK_LOV>> GetRiskLov(string productCode)
        {
            try
            {
                // productCode fills the placeholders of the RiskLovUrl format string. A malformed
                // template throws FormatException, and the catch also turns that into null.
                return await RestClient<int, Response<RISK_LOV>>.GetListAsync(string.Format(ProductEndpoints.RiskLovUrl, productCode));
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
