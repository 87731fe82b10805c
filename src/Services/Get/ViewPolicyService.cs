using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.Entities;

namespace PelneFen.Services.Get
{
    //*******************///
    //Service class for viewing a policy ///
    //*******************///
    public class ViewPolicyService
    {
        //************************************************////
        //Async task method for fetching a policy returns a responseed JSON///
        ////************************************************////
        public async Task<POLHEADCHILD> Policy(string sysid)
        {
            try
            {
                // sysid is the last path segment after a slash.
                return await RestClient<int, POLHEADCHILD>.GetSingleAsync(ProductEndpoints.GetPolicyUrl + "/" + sysid);
            }
            catch (Exception e)
            {
                // On failure this returns an empty POLHEADCHILD rather than null. A null check
                // never detects failure; only the default-valued fields show it.
                return new POLHEADCHILD();
            }
        }

    }
}
