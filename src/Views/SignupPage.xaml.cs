/*
 * Code-behind for a signup form that gives a SignUpViewModel the page's navigation and adjusts
 * controls per platform. On iOS, some fields are swapped for alternatives; on other platforms, the
 * date picker stays in place but is invisible. Tapping the gender label opens a picker that writes
 * its selection into the label. Tapping the birth-date label hands focus to the date picker, whose
 * date is copied into the label when it loses focus. A mismatched password confirmation clears
 * both password fields.
 */
using System;
using System.Globalization;
using Acr.UserDialogs;
using PelneFen.ViewModels;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace PelneFen.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupPage : ContentPage {
        public SignupPage() {
            InitializeComponent();
            BindingContext = new SignUpViewModel(Navigation);
            if (Device.RuntimePlatform == Device.iOS) {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                MainFrame.HasShadow = false;
                DobLabel.IsVisible = false;
                DateOfBirth.IsVisible = true;
                AddressiOS.IsVisible = true;
                Address.IsVisible = false;
                Gender.IsVisible = false;
            }
            else {
                // Zero opacity keeps the date picker in the layout and focusable, while DobLabel
                // shows the formatted date instead.
                DateOfBirth.Opacity = 0;
            }

            DateOfBirth.MinimumDate = new DateTime(1930, 1, 1);
        }

        private void ConfirmPassword_OnUnfocused(object sender, FocusEventArgs e) {
            // An empty confirmation returns early, so leaving the field blank shows no toast and
            // clears nothing.
            if (string.IsNullOrEmpty(ConfirmPassword.Text))
                return;

            if (Password.Text == ConfirmPassword.Text)
                return;

            UserDialogs.Instance.Toast("Your passwords do not match",
                TimeSpan.FromSeconds(3));
            Password.Text = "";
            ConfirmPassword.Text = "";
        }

        #region Gender Controls

        private void GenderLabel_OnFocused(object sender, FocusEventArgs e) {
            // Focus is dropped from the label so the picker opens in its place.
            GenderLabel.Unfocus();
            GenderPicker.IsOpen = true;
        }

        private void GenderPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // NewValue is cast with as, so a non-string selection sets the label text to null.
            GenderLabel.Text = e.NewValue as string;
        }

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

        #endregion

        #region DateTime Controls

        private void DobLabel_OnFocused(object sender, FocusEventArgs e) {
            DobLabel.Unfocus();
            DateOfBirth.Focus();
        }

        private void DateOfBirth_OnUnfocused(object sender, FocusEventArgs e) {
            // InvariantCulture keeps the slash separators whatever the device culture; for
            // example, 5 March 1990 becomes 05/03/1990.
            DobLabel.Text = DateOfBirth.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
