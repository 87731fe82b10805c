/*
 * Checks an app version with the server by placing version_no and then platform as path segments
 * after VersionUrl, and returns the parsed reply. Exceptions are not caught.
 */
using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using Plugin.RestClient;

namespace PelneFen.Services
{
    public class VersionService
    {

        public async Task<VersionReturn<VersionClass>> check_version(string version_no, string platform)
        {
            return await RestClient<int, VersionReturn<VersionClass>>.GetSingleAsync(ProductEndpoints.VersionUrl + "/" + version_no + "/" + platform);
        }
    }
}
