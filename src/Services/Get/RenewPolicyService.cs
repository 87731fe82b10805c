/*
 * Requests renewal premium details for a vehicle registration number and returns them in a
 * RenewPolicyResponse, turning any failure into a reply with state false.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.Entities;
using PelneFen.Models.PostModels;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for policy renewal ///
    //*******************///
    public class RenewPolicyService
    {
        //************************************************////
        //Async task method for policy renewal returns a responseed JSON///
        ////************************************************////
        public async Task<RenewPolicyResponse<RenewMotorPremium>> Post(string regNumber)
        {
            try
            {
                // regNumber is appended straight onto the endpoint with no separator or escaping.
                return await RestClient<string, RenewPolicyResponse<RenewMotorPremium>>.GetSingleAsync(ProductEndpoints.RenewPolicyUrl + regNumber);
            }
            catch (Exception e)
            {
                // Only state is set on failure; the other members keep their defaults.
                return new RenewPolicyResponse<RenewMotorPremium>
                {
                    state = false,
                };
            }
        }

    }
}
