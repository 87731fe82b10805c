// Stand-in for Microsoft.AppCenter and Microsoft.AppCenter.Push (not served here): the install id is made once per
// install and kept in StandIns.PhoneState.DataFolder/appcenter.json; started services are recorded in
// PhoneState.AppCenterStarted; a push comes in through PhoneState.ReceivePush.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIns;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>True once started with an app secret; the app never gives one, so it stays false.</summary>
        public static bool Configured { get; private set; }

        public static void Start(params Type[] services)
        {
            foreach (var service in services) PhoneState.Record(PhoneState.AppCenterStarted, service);
        }

        public static Task<Guid?> GetInstallIdAsync()
        {
            var state = PhoneState.Load<Dictionary<string, Guid>>("appcenter.json");
            if (!state.TryGetValue("installId", out var id))
            {
                state["installId"] = id = Guid.NewGuid();
                PhoneState.Save("appcenter.json", state);
            }
            return Task.FromResult<Guid?>(id);
        }
    }
}

namespace Microsoft.AppCenter.Push
{
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public IDictionary<string, string> CustomData { get; set; }
    }

    public static class Push
    {
        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        internal static void Receive(PushNotificationReceivedEventArgs e) => PushNotificationReceived?.Invoke(null, e);
    }
}
