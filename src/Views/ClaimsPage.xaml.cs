/*
 * A claims form page that fills the user's name, phone and email from the shared Global singleton
 * and lets the user attach a photo from the camera or gallery, a document from the file picker, or
 * both. Whatever is attached is posted as multipart form data when the send button is pressed. The
 * camera and gallery handlers both write _mediaFile, so the later choice replaces the earlier one.
 * The file picker writes _fileData. A successful upload clears both fields, while a failed one
 * keeps them for a retry. A product picker opens when its label is focused and copies the chosen
 * value back into that label.
 */
using System;
using System.Net.Http;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PelneFen.ViewModels;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LeoJHarris.FilePicker;
using LeoJHarris.FilePicker.Abstractions;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsPage : ContentPage
    {
        /// <summary>
        /// Photo from the camera or gallery, kept until an upload succeeds.
        /// </summary>
        private MediaFile _mediaFile;
        /// <summary>
        /// Document from the file picker, kept until an upload succeeds.
        /// </summary>
        private FileData _fileData;
        public ClaimsPage()
        {
            InitializeComponent();
            BindingContext = new ClaimsViewModel(Navigation);
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Email.Text = Global.Instance.UserEmail;
        }

        private async void TapImgCamera_OnTapped(object sender, EventArgs e)
        {
            // Both checks must pass, since a device may report a camera yet not support taking
            // photos through the plugin.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Camera", ":( No camera avaialble.", "OK");
                return;
            }

            _mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                Directory = "Sample",
                Name = "claimdocx.jpg"
            });
            // A cancelled capture returns null, and the assignment above has already replaced any
            // earlier photo with that null.
            if (_mediaFile == null)
                return;
            await DisplayAlert("File Location", _mediaFile.Path, "OK");
            var httpClient = new HttpClient();
        }

        private async void TapImgUpload_OnTapped(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }

            _mediaFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions {PhotoSize = PhotoSize.Medium});

            // A cancelled pick likewise leaves _mediaFile null, dropping any photo chosen before.
            if (_mediaFile == null)
                return;

            var content = new MultipartFormDataContent();
            content.Add(new StreamContent(_mediaFile.GetStream()), "\"File\"", $"\"{_mediaFile.Path}\"");
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // With nothing attached, no request is made.
            if (_mediaFile == null && _fileData == null)
                return;

            try
            {
                // Both attachments share the form field name "File" and use their quoted full path
                // as the file name, so the request carries one or two parts under that name.
                using var content = new MultipartFormDataContent();
                if (_mediaFile != null)
                    content.Add(new StreamContent(_mediaFile.GetStream()), "\"File\"", $"\"{_mediaFile.Path}\"");
                if (_fileData != null)
                    content.Add(new StreamContent(_fileData.GetStream()), "\"File\"", $"\"{_fileData.FilePath}\"");
                using var client = new HttpClient();

                const string url = "https://uploads.example:1000/api/mobileuploads/files";

                // An error status fails the upload as a lost connection does.
                (await client.PostAsync(url, content)).EnsureSuccessStatusCode();

                // This is reached only after a success status, and clearing both fields stops the
                // same files from being sent again.
                _mediaFile?.Dispose();
                _mediaFile = null;
                _fileData = null;
            }
            catch (Exception)
            {
                // Any failure, whether network or status, ends here with both attachments still
                // held, so tapping again retries the same files.
                await DisplayAlert("Upload", "Your files were not uploaded. Please try again.", "OK");
            }
        }

        private void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private void ProductLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // The label only opens the picker, giving up focus at once.
            ProductLabel.Unfocus();
            ProductPicker.IsOpen = true;
        }

        private void ProductPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // Each selection is copied into the label as it changes, so the label already holds
            // the value when OK is pressed.
            ProductLabel.Text = e.NewValue.ToString();
        }

        private void ProductCancel_OnClicked(object sender, EventArgs e)
        {
            // Cancel empties the label and discards the selection copied in while choosing,
            // whereas OK keeps it.
            ProductLabel.Text = "";
            ProductPicker.IsOpen = false;
            ProductLabel.IsEnabled = false;
            ProductLabel.IsEnabled = true;
        }

        private void ProductOk_OnClicked(object sender, EventArgs e)
        {
            ProductPicker.IsOpen = false;
            ProductLabel.IsEnabled = false;
            ProductLabel.IsEnabled = true;
        }

        private async void Handle_Clicked(object sender, EventArgs args)
        {
            try
            {
                // ConfigureAwait(true) resumes on the UI thread, where the Filename label update
                // below must run.
                FileData fileData = await CrossFilePicker.Current.PickFileAsync().ConfigureAwait(true);

                // Unlike the camera and gallery handlers, a cancelled pick here returns before the
                // field is assigned, so any earlier document is kept.
                if (fileData == null)
                    return;

                Filename.Text = fileData.FileName;
                _fileData = fileData;

                var content = new MultipartFormDataContent
                {
                    {
                        new StreamContent(fileData.GetStream()), "\"File\"", $"\"{fileData.FilePath}\""
                    }
                };
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }
    }
}
