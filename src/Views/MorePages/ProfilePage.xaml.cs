/*
 * Loads a profile form from values held in the shared Global.Instance object, reloads most of
 * those fields each time the page appears, and lets the user choose a gender and a profile photo.
 * The constructor sets a ProfileSettingsViewModel as binding context and picks controls per
 * platform. iOS shows the date picker and an iOS gender picker directly. Elsewhere a label sits
 * over a fully transparent date picker and passes focus to it. The camera and gallery handlers
 * store the chosen photo in a field that the image source reads later.
 */
using System;
using System.Globalization;
using Acr.UserDialogs;
using PelneFen.Services;
using PelneFen.ViewModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.MorePages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage {
        /// <summary>
        /// Holds the photo from the latest camera or gallery action; the image-source delegates
        /// read this field, not a captured copy, when they open a stream.
        /// </summary>
        private MediaFile _mediaFile;

        public ProfilePage() {
            InitializeComponent();

            BindingContext = new ProfileSettingsViewModel(Navigation);

            FirstName.Text = Global.Instance.FName;
            LastName.Text = Global.Instance.LName;
            PhoneNo.Text = Global.Instance.UserTel;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;
            DobLabel.Text =
                Global.Instance.DOB.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateOfBirth.Date = Global.Instance.DOB;
            Occupation.Text = Global.Instance.Occupation;
            // Only the codes "M" and "F" set the label; any other value, null included, leaves the
            // text defined in XAML.
            switch (Global.Instance.Gender) {
                case "M":
                    GenderLabel.Text = "MALE";
                    break;
                case "F":
                    GenderLabel.Text = "FEMALE";
                    break;
            }

            // Opacity 0 hides the date picker without removing it from layout, so it can still
            // take focus from DobLabel.
            if (Device.RuntimePlatform == Device.iOS) {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DateOfBirth.IsVisible = true;
                DobLabel.IsVisible = false;
                GenderPicker.IsVisible = false;
                iOSGenderPicker.IsVisible = true;
            } else {
                DateOfBirth.Opacity = 0;
            }
        }

        /// <summary>
        /// Repeats the constructor's field loads so that values changed in Global while the page
        /// was hidden appear again; DateOfBirth.Date and the gender label are not refreshed here.
        /// </summary>
        protected override void OnAppearing() {
            base.OnAppearing();
            
            FirstName.Text = Global.Instance.FName;
            LastName.Text = Global.Instance.LName;
            PhoneNo.Text = Global.Instance.UserTel;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;
            DobLabel.Text =
                Global.Instance.DOB.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            Occupation.Text = Global.Instance.Occupation;
        }

        /// <summary>
        /// The label never keeps focus: it hands focus to the hidden date picker, so tapping the
        /// date text opens that picker.
        /// </summary>
        private void DobLabel_OnFocused(object sender, FocusEventArgs e) {
            DobLabel.Unfocus();
            DateOfBirth.Focus();
        }

        private void GenderLabel_OnFocused(object sender, FocusEventArgs e) {
            GenderLabel.Unfocus();
            GenderPicker.IsOpen = true;
        }

        /// <summary>
        /// Each selection writes straight to the label, so the text changes before OK is pressed; a
        /// NewValue that is not a string sets null text.
        /// </summary>
        private void GenderPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e) {
            GenderLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Cancel clears the label, while OK keeps whatever text the last selection wrote; both
        /// close the picker and leave the label enabled.
        /// </summary>
        private void GenderCancel_OnClicked(object sender, EventArgs e) {
            GenderLabel.Text = "";
            GenderPicker.IsOpen = false;
            GenderLabel.IsEnabled = false;
            GenderLabel.IsEnabled = true;
        }

        private void GenderOk_OnClicked(object sender, EventArgs e) {
            GenderPicker.IsOpen = false;
            GenderLabel.IsEnabled = false;
            GenderLabel.IsEnabled = true;
        }

        private async void Camera_OnTapped(object sender, EventArgs e) {
            try {
                // Either check failing stops the handler early with a toast, before any capture is
                // attempted.
                if (CrossMedia.Current.IsCameraAvailable == false
                    || CrossMedia.Current.IsTakePhotoSupported == false) {
                    UserDialogs.Instance.Toast("Permission not granted to access your camera",
                                               TimeSpan.FromSeconds(3));
                    return;
                }

                _mediaFile = await CrossMedia.Current.TakePhotoAsync(
                    new StoreCameraMediaOptions {
                        PhotoSize = PhotoSize.Full,
                        Directory = "Sample",
                        Name = "profile_picture.png"
                    });
                

                // A null result, as when the user backs out, shows the default avatar again even
                // if a photo was shown before.
                if (_mediaFile == null) {
                    Avatar.IsVisible = true;
                    ProfilePic.IsVisible = false;
                } else {
                    // The delegate runs when the image loads, opening a new stream from the stored
                    // file.
                    ProfilePic.Source = ImageSource.FromStream(() => {
                        return _mediaFile.GetStream();
                    });

                    Avatar.IsVisible = false;
                    ProfilePic.IsVisible = true;
                }
            } catch (Exception err) {
                // Any failure from the plugin calls is logged to the console and reported to the
                // user as a generic toast.
                Console.WriteLine(err);
                UserDialogs.Instance.Toast("Something went wrong. Please try again",
                                           TimeSpan.FromSeconds(3));
            }
        }

        private async void Gallery_OnTapped(object sender, EventArgs e) {
            try {
                // Picking needs only gallery support, so the camera checks are not repeated here.
                if (CrossMedia.Current.IsPickPhotoSupported == false) {
                    UserDialogs.Instance.Toast("Permission not granted to access your photos",
                                               TimeSpan.FromSeconds(3));
                    return;
                }

                _mediaFile = await CrossMedia.Current.PickPhotoAsync(
                    new PickMediaOptions {
                        PhotoSize = PhotoSize.Full,
                    });
                

                // The result is handled the same way as in Camera_OnTapped: null shows the avatar,
                // and a file shows the picture.
                if (_mediaFile == null) {
                    Avatar.IsVisible = true;
                    ProfilePic.IsVisible = false;
                } else {
                    ProfilePic.Source = ImageSource.FromStream(() => {
                        return _mediaFile.GetStream();
                    });

                    Avatar.IsVisible = false;
                    ProfilePic.IsVisible = true;
                }
            } catch (Exception err) {
                Console.WriteLine(err);
                UserDialogs.Instance.Toast("Something went wrong. Please try again",
                                           TimeSpan.FromSeconds(3));
            }
        }
    }
}
