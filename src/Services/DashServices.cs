/*
 * Fetches policies from the policies endpoint through RESTfulClient; there is no try/catch, so
 * request or parsing exceptions reach the caller.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelneFen.Models;
using PelneFen.RestClient;
using PelneFen.APIEnpoints.POST;


namespace PelneFen.Services
{
    public class DashServices
    {
        public async Task<IEnumerable<Policy>> GetPolicyAsync()
        {
            return await RESTfulClient<Policy>.GetAsync(ProductEndpoints.GetPoliciesUrl);
        }

    }
}
