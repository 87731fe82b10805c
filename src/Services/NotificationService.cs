/*
 * Wraps two notification calls: one fetches a notification by appending the id to the URL, the
 * other registers a device by posting it. Neither catches exceptions.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using Plugin.RestClient;

namespace PelneFen.Services
{
    public class NotificationService
    {

        /// <summary>
        /// Each read of Instance builds a new, stateless service object rather than returning a
        /// shared one.
        /// </summary>
        public static NotificationService Instance => new NotificationService();

        public async Task<NotificationResponse> GetNotification(string id)
        {
            return await RestClient<int, NotificationResponse>.GetSingleAsync(ProductEndpoints.GetNotification + "/" + id);
        }

        public async Task<AppDeviceResponse> RegisterDevice(AppDevice device)
        {
            return await RestClient<AppDevice, AppDeviceResponse>.PostAsync(ProductEndpoints.RegisterDevice, device);
        }
    }
}
