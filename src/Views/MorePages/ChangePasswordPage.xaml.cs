/*
 * Popup page for changing a password: it binds to a PasswordViewModel and styles its input frame
 * for iOS. The close tap and the cancel button both dismiss the popup on the main thread. When the
 * confirm field loses focus, it is checked against the new password.
 */
using System;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.ViewModels;
using Xamarin.Forms;

namespace PelneFen.Views.MorePages
{
    public partial class ChangePasswordPage : PopupPage
    {
        public ChangePasswordPage()
        {
            InitializeComponent();
            // The view model is handed this page's Navigation instead of its own navigation
            // object.
            BindingContext = new PasswordViewModel(Navigation);

            // On iOS only, the frame's shadow is replaced by a light grey border.
            if (Device.RuntimePlatform == "iOS")
            {
                InputFrame.HasShadow = false;
                InputFrame.BorderColor = Color.FromHex("#d3d3d3");
            }
        }

        private void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The pop is queued on the main thread, and the try only surrounds queuing it.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception exception)
            {
                _ = exception.Message;
            }
        }

        private void CancelBtn_OnClicked(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception exception)
            {
                _ = exception.Message;
            }
        }

        private void ConfirmPassword_OnUnfocused(object sender, FocusEventArgs e)
        {
            // Equal texts, including both empty, leave the field as typed; a mismatch shows a
            // 2.5-second toast and clears the confirm field so it must be typed again.
            if (ConfirmPassword.Text == NewPassword.Text) return;
            UserDialogs.Instance.Toast("Your new passwords do not match", TimeSpan.FromSeconds(2.5));
            ConfirmPassword.Text = string.Empty;
        }
    }
}
