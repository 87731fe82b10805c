// The app's start on the phone stand-in: points PelneFen at the server and the phone's data folder, then starts it.
// As the Android host does, it hands each push that AppCenter receives to the app as the "Notification" message.
using System;
using System.Linq;
using Microsoft.AppCenter.Push;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace StandIns
{
    public partial class Phone
    {
        static readonly EventHandler<PushNotificationReceivedEventArgs> ForwardPush = (s, e) =>
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<object, PushNotificationReceivedEventArgs>(Application.Current, "Notification", e));

        public void Start(string serverRoot, string dataFolder)
        {
            PelneFen.APIEnpoints.ServerSetting.Root = serverRoot;
            PhoneState.DataFolder = dataFolder;
            PhoneState.Reset();
            TopPopup = () => PopupNavigation.Instance.PopupStack.LastOrDefault();
            Push.PushNotificationReceived -= ForwardPush;
            Push.PushNotificationReceived += ForwardPush;
            Start(() =>
            {
                // The popup stack is process-wide: a new start shows none left by an earlier app.
                if (PopupNavigation.Instance.PopupStack.Count > 0) PopupNavigation.Instance.PopAllAsync(false);
                return new PelneFen.App();
            });
        }
    }
}
