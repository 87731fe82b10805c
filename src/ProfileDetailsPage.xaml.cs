/*
 * Displays the signed-in user's profile from the shared Global instance and lets them edit it or
 * replace their photo. The constructor and OnAppearing both copy the same Global fields into the
 * controls, so returning to the page shows values changed elsewhere. Picking or taking a photo
 * previews it, uploads it as multipart form data, writes a trimmed server reply into
 * lRemotePathLabel, and switches the form into edit mode. Editing is gated by sEdit: the details
 * grid and update button are enabled only while it is on. The date-of-birth entry hands off to a
 * hidden DatePicker and shows the chosen date as day/month/year.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileDetailsPage : ContentPage
    {
        /// <summary>
        /// Holds the most recently picked or taken photo. Each pick or capture replaces it, and it
        /// is disposed after its upload.
        /// </summary>
        private MediaFile _mediaFile;

        public ProfileDetailsPage()
        {
            InitializeComponent();
            // The view model is given this page's Navigation object.
            BindingContext = new ProfileSettingsViewModel(Navigation);
            // The upload indicator stays hidden until an upload starts.
            cvupload.IsVisible = false;
            //Picker Section
            Pmstatus.ItemsSource = new List<string>
            {
                "Single", "Married", "Divorced", "Widowed"
            };
            Pidoptions.ItemsSource = new List<string>
            {
                "Voters ID", "Health Insurance", "Drivers' License", "Passport"
            };
            //Fetch User Deatils
            gUserDetails.IsEnabled = false;
            // Fields start read-only with no update button. Turning on sEdit or uploading a new
            // photo enables editing.
            bUpdate.IsVisible = false;
            efname.Text = Global.Instance.FName;
            elname.Text = Global.Instance.LName;
            eemail.Text = Global.Instance.UserEmail;
            DateTime DOB = Global.Instance.DOB.Date;
            dDOB.Date = Global.Instance.DOB;
            // The date is not zero-padded: 5 March 1990 becomes "5/3/1990".
            eDOB.Text = DOB.Day+"/"+DOB.Month+"/"+DOB.Year;
            // Only "M" and "F" are mapped. Any other value leaves egender with whatever text it
            // already had.
            if (Global.Instance.Gender == "M")
            {
                egender.Text = "MALE";
            }
            if (Global.Instance.Gender == "F")
            {
                egender.Text = "FEMALE";
            }
            epnumber.Text = Global.Instance.UserTel;
            iProfile.Source = Global.Instance.UserImgUrl;
            Pmstatus.SelectedItem = Global.Instance.MaritalStatus;
            epAddress.Text = Global.Instance.PAddress;
            Pidoptions.SelectedItem = Global.Instance.Id_Type;
            eidnumber.Text = Global.Instance.Id_No;
            enkin.Text = Global.Instance.NextOfKin;
            
        }

        /// <summary>
        /// Refreshes every field from Global each time the page appears, so edits saved while away
        /// show on return. It repeats the constructor's reads but not its picker and edit-state
        /// setup.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            //Fetch User Deatils
            efname.Text = Global.Instance.FName;
            elname.Text = Global.Instance.LName;
            eemail.Text = Global.Instance.UserEmail;
            DateTime DOB = Global.Instance.DOB.Date;
            dDOB.Date = Global.Instance.DOB;
            eDOB.Text = DOB.Day + "/" + DOB.Month + "/" + DOB.Year;
            if (Global.Instance.Gender == "M")
            {
                egender.Text = "MALE";
            }
            if (Global.Instance.Gender == "F")
            {
                egender.Text = "FEMALE";
            }
            epnumber.Text = Global.Instance.UserTel;
            iProfile.Source = Global.Instance.UserImgUrl;
            Pmstatus.SelectedItem = Global.Instance.MaritalStatus;
            epAddress.Text = Global.Instance.PAddress;
            Pidoptions.SelectedItem = Global.Instance.Id_Type;
            eidnumber.Text = Global.Instance.Id_No;
            enkin.Text = Global.Instance.NextOfKin;
        }

        private async void back_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private async void pick_OnTapped(object sender, EventArgs e)
        {
            // Returns before any upload when the device cannot pick photos.
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }
            _mediaFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium
            });
            //Uplaod Image
            if (_mediaFile == null)
                return;
            // The preview asks _mediaFile for a new stream each time the image loads, separate
            // from the stream used for the upload.
            iProfile.Source = ImageSource.FromStream(() =>
            {
                return _mediaFile.GetStream();
            });
            using var content = new MultipartFormDataContent();
            // The photo is sent under the form field name File. A null path becomes an empty file
            // name.
            content.Add(new StreamContent(_mediaFile.GetStream()), "File", _mediaFile.Path ?? "");
            HttpClient httpClient = new HttpClient();
            string uri = "https://eportal.insurer.example/webservice/api/Files/Upload"; 
            // The indicator is shown only for the duration of the request.
            cvupload.IsVisible = true;
            var response = await httpClient.PostAsync(uri, content);
            string responseBody = await response.Content.ReadAsStringAsync();
            // Keeps the body without its first two characters and its last one. For example, a
            // 10-character reply yields the 7 characters from index 2 to 8.
            lRemotePathLabel.Text = responseBody.Substring(2, responseBody.Length - 3);
            _mediaFile.Dispose();

            ///Update User's Details
            sEdit.IsToggled = true;
            // After the upload, the form opens for editing, matching the state the switch handler
            // sets when sEdit is on, so the new image can be saved with the update button.
            gUserDetails.IsEnabled = true;
            bUpdate.IsVisible = true;
            cvupload.IsVisible = false;

        }

        /// <summary>
        /// Follows the same flow as pick_OnTapped, but the photo comes from the camera and is
        /// stored in the Sample directory as profile-picture.png.
        /// </summary>
        private async void take_OnTapped(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Camera", ":( No camera avaialble.", "OK");
                return;
            }

            _mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                Directory = "Sample",
                Name = "profile-picture.png"
            });
            //Uplaod Image
            if (_mediaFile == null)
                return;
            iProfile.Source = ImageSource.FromStream(() =>
            {
                return _mediaFile.GetStream();
            });
            using var content = new MultipartFormDataContent();
            content.Add(new StreamContent(_mediaFile.GetStream()), "File", _mediaFile.Path ?? "");
            HttpClient httpClient = new HttpClient();
            string uri = "https://eportal.insurer.example/webservice/api/Files/Upload"; 
            cvupload.IsVisible = true;
            var response = await httpClient.PostAsync(uri, content);
            string responseBody = await response.Content.ReadAsStringAsync();
            lRemotePathLabel.Text = responseBody.Substring(2, responseBody.Length-3);
            _mediaFile.Dispose();

            ///Update User's Details
            sEdit.IsToggled = true;
            gUserDetails.IsEnabled = true;
            bUpdate.IsVisible = true;
            cvupload.IsVisible = false;
        }

        private void Switch_OnToggled(object sender, ToggledEventArgs e)
        {
            // Keeps the details grid and update button in step with the switch, both enabled or
            // both hidden.
            if (sEdit.IsToggled == true)
            { 
                gUserDetails.IsEnabled = true;
                bUpdate.IsVisible = true;
            }
            else
            {
                gUserDetails.IsEnabled = false;
                bUpdate.IsVisible = false;
            } 
        }

        private void EDOB_OnFocused(object sender, FocusEventArgs e)
        {
            // Queued to the main thread so the picker is shown and focused after the entry's focus
            // event finishes.
            Device.BeginInvokeOnMainThread(() =>
            {
                dDOB.IsVisible = true;
                dDOB.IsEnabled = true;
                dDOB.Focus();
            });
        }

        private void DDOB_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            //Date: Birthday
            DateTime dobdt = dDOB.Date;
            // Uses the same unpadded day/month/year format as the initial fill.
            eDOB.Text = dobdt.Day + "/" + dobdt.Month + "/" + dobdt.Year;
            dDOB.IsVisible = false;
            dDOB.IsEnabled = false;
            // Unfocusing the entry lets a later tap focus it again and reopen the picker.
            eDOB.Unfocus();
        }
    }
}
