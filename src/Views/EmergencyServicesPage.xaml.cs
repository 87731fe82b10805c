/*
 * A popup that either sends the device's current position, or dials the first listed branch's
 * phone. The position is sent with the signed-in user's id, name and phone from Global, tagged
 * with a service code. The service code and heading come through the protected constructor, so a
 * subclass such as RoadSidePage reuses these handlers for another kind of request. A confirmed
 * send closes this popup before showing the success popup. A refusal or any exception leaves it
 * open and shows the error popup.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models.PostModels;
using PelneFen.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    /// <summary>
    /// Sends the customer's location to the insurer for help, or calls the head office.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmergencyServicesPage : PopupPage
    {
        private readonly string _service;

        public EmergencyServicesPage() : this("EMERGENCY", "Emergency Services")
        {
        }

        protected EmergencyServicesPage(string service, string title)
        {
            InitializeComponent();
            _service = service;
            TitleLabel.Text = title;
        }

        private async void SendLocationBtn_OnClicked(object sender, EventArgs e)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                var location = await Geolocation.GetLocationAsync();
                // Trim drops the joining space when one name part is empty: first name "Ann" with
                // a null last name gives "Ann " and then "Ann".
                var sent = await new LocationService().SendLocation(new LocationData
                {
                    uuid = Global.Instance.UserId,
                    name = $"{Global.Instance.FName} {Global.Instance.LName}".Trim(),
                    phone = Global.Instance.UserTel,
                    latitude = location.Latitude,
                    longitude = location.Longitude,
                    service = _service
                });
                UserDialogs.Instance.HideLoading();
                // Both the call's state flag and its data flag must be true to count as sent.
                if (sent.state && sent.data)
                {
                    await Navigation.PopPopupAsync();
                    PopoutHelper.Instance.LocationSuccessPopup();
                }
                else
                {
                    PopoutHelper.Instance.ErrorPopup();
                }
            }
            catch (Exception)
            {
                // An exception from the location lookup or the send skips the HideLoading above,
                // so the spinner is hidden again here.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        private void CallBtn_OnClicked(object sender, EventArgs e)
        {
            // First throws on an empty branch list, and this handler has no catch.
            MiscHelper.Instance.MakePhoneCall(new BranchesServices().GetBranches().First().Tel);
        }

        private async void CloseBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
