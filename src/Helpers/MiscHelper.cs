/*
 * Groups device- and platform-dependent UI tasks, most of which branch on Device.RuntimePlatform,
 * so on other platforms they fall through without effect. Several methods are async void: callers
 * cannot await them, and their exceptions are not passed back to the caller. For that reason the
 * version check and push registration catch their own errors, discarding or logging them. Push
 * registration copies the user's details from Global.Instance at the moment it runs.
 */
using Rg.Plugins.Popup.Extensions;
using PelneFen.CustomControls;
using PelneFen.Models;
using PelneFen.Services;
using PelneFen.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AppCenter.Push;
using Plugin.Connectivity;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Xamarin.Essentials;

namespace PelneFen.Helpers
{
    public class MiscHelper
    {
        /// <summary>
        /// Each read returns a new object, so the _navigation set through one Instance read is not
        /// visible through a later one.
        /// </summary>
        public static MiscHelper Instance
        {
            get { return new MiscHelper(); }
        }
        /// <summary>
        /// A static initializer, evaluated once when the class is first used, with the clock year
        /// at that moment.
        /// </summary>
        public static string Version = "(C) " + DateTime.Now.Year + " Harbor Mutual v 2.1.2";
        public static string Points = "";
        public static string PointsLabel = "";
        /// <summary>
        /// Sent as-is to the version service; the server's reply alone decides whether the update
        /// popup appears.
        /// </summary>
        private const string CurrentVersion = "202002081"; //(UPDATE THIS ON EVERY NEW RELEASE...(Date-year-month-date-build number))
        protected INavigation _navigation;

        public async void CheckForUpdates()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    var versionService = new VersionService();
                    var platform = string.Empty;
                    // Only iOS and Android are mapped; on any other platform an empty platform
                    // string is sent.
                    switch (Device.RuntimePlatform)
                    {
                        case "iOS":
                            platform = "iOS";
                            break;
                        case "Android":
                            platform = "ANDROID";
                            break;
                    }

                    var version = await versionService.check_version(CurrentVersion, platform);

                    // A false state shows the update popup. A null result throws here, and the
                    // empty catch below discards the exception.
                    if (version.state == false)
                    {
                        PopoutHelper.Instance.UpdatePopup();
                        return;
                    }
                }
                else
                {
                    // When offline, no update check is attempted; the toast appears only after a
                    // two-second wait.
                    await Task.Delay(TimeSpan.FromSeconds(2));
                    UserDialogs.Instance.Toast("No internet connection detected. Please connect to wifi or data.", TimeSpan.FromSeconds(5));
                }
            }
            catch (System.Exception e)
            {

            }
        }


        // Colors frame border for iOS and removes the shadows

        public void iOSUIChange(bool setColor, List<Frame> frames = null, Frame fram = null)
        {
            // On any other platform the frames are left untouched. The list and the single frame
            // are handled independently, so both can be passed in one call. Shadows are always
            // removed, but borders are recolored only when setColor is true.
            if (Device.RuntimePlatform == "iOS")
            {
                if (frames != null)
                {
                    foreach (var frame in frames)
                    {
                        frame.HasShadow = false;
                    }

                    if (setColor)
                    {
                        foreach (var frame in frames)
                        {
                            frame.BorderColor = Color.FromHex("#d3d3d3");
                        }
                    }

                } if (fram != null)
                {
                    fram.HasShadow = false;
                    if (setColor)
                    {
                        fram.BorderColor = Color.FromHex("#d3d3d3");
                    }


                }
            }
        }

        /// <summary>
        /// Only shows a toast; nothing is returned, so callers cannot branch on the connectivity
        /// result.
        /// </summary>
        public void CheckInternetConnectivity()
        {
            try
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    UserDialogs.Instance.Toast("You are not connected to the internet", TimeSpan.FromSeconds(5));
                }
            }
            catch (Exception e)
            {
            }
        }

        public void MakePhoneCall(string number)
        {
            // Android uses the Essentials dialer and iOS a tel: URI built by plain concatenation;
            // other platforms do nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    Xamarin.Essentials.PhoneDialer.Open(number);
                    break;
                case Device.iOS:
                    Device.OpenUri(new Uri("tel:" + number));
                    break;
            }
        }

        public void PickerOpener(FormEntry label, Syncfusion.SfPicker.XForms.SfPicker picker)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    label.Unfocus();
                    picker.IsOpen = true;
                    break;
                case Device.iOS:
                    // BUG in syncfusion picker control. we have to call focus and unfocus to allow ios to really open the picker, leave this alone!
                    picker.IsOpen = true;
                    label.Focus();
                    label.Unfocus();
                    break;
            }

        }

        public async void DisplayNotification(PushNotificationReceivedEventArgs e, INavigation navigation)
        {
            // The field lives only on this object, which Instance creates fresh for each use.
            _navigation = navigation;
            // The 1.5-second wait happens without blocking the caller, because this method is
            // async void.
            await Task.Delay(1500);
            await _navigation.PushPopupAsync(new NotificationPage(e));
        }

        public async void RegisterDeviceForPush()
        {
            try
            {
                // The prompt appears only on the very first launch, and the answer is saved under
                // the "Notification" key as "Y" or "N".
                if (VersionTracking.IsFirstLaunchEver)
                {
                    //Ask for notifications permission here
                    bool permission = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig()
                    {
                        Title = "Notifications",
                        CancelText = "BLOCK",
                        OkText = "ALLOW",
                        Message = "We would like to send you notifications on new features and products"
                    });
                    
                    if (permission)
                    {
                        Application.Current.Properties["Notification"] = "Y";
                        await Xamarin.Forms.Application.Current.SavePropertiesAsync();
                        // The install ID identifies the device to the notification service. If it
                        // is null, registration is skipped, but Push is still started.
                        var appCenterId = await Microsoft.AppCenter.AppCenter.GetInstallIdAsync();
                        if (appCenterId != null)
                        {
                            var appDevice = new AppDevice()
                            {
                                DevId = appCenterId.ToString(),
                                Uuid = Global.Instance.UserId,
                                Username = Global.Instance.FullName,
                                Email = Global.Instance.UserEmail,
                                Mobile = Global.Instance.UserTel,
                                Platform = Device.RuntimePlatform,
                                Dob = Global.Instance.DOB
                            };

                            await NotificationService.Instance.RegisterDevice(appDevice);
                        }
                        // Push is started only on this branch, after the user allows
                        // notifications.
                        Microsoft.AppCenter.AppCenter.Start(typeof(Push));
                    }
                    else
                    {
                        Application.Current.Properties["Notification"] = "N";
                        await Xamarin.Forms.Application.Current.SavePropertiesAsync();
                    }
                }
                else
                {
                    //register install id for push on the first launch of this version
                    if (VersionTracking.IsFirstLaunchForCurrentVersion)
                    {
                        // This path shows no prompt and does not consult the saved "Notification"
                        // value. Dob is left unset in the device record sent here.
                        var appCenterId = await Microsoft.AppCenter.AppCenter.GetInstallIdAsync();
                        if (appCenterId != null)
                        {
                            var appDevice = new AppDevice()
                            {
                                DevId = appCenterId.ToString(),
                                Uuid = Global.Instance.UserId,
                                Username = Global.Instance.FullName,
                                Email = Global.Instance.UserEmail,
                                Mobile = Global.Instance.UserTel,
                                Platform = Device.RuntimePlatform
                            };

                            await NotificationService.Instance.RegisterDevice(appDevice);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Only logged: as async void, a rethrown exception would reach the synchronization
                // context instead of the caller.
                Console.WriteLine(e);
            }
        }

    }
}
