/*
 * Runs a password-reset popup. The constructor binds a PasswordViewModel that is given this page's
 * Navigation, pre-fills the email field with the stored user email, and restyles the email frame
 * on iOS. The close tap and the cancel button both dismiss the popup the same way.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.MorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
            BindingContext = new ViewModels.PasswordViewModel(Navigation);
            ResetEmail.Text = Global.Instance.UserEmail;
            // On iOS the frame's shadow is swapped for a light grey border.
            if (Device.RuntimePlatform == "iOS")
            {
                EmailFrame.HasShadow = false;
                EmailFrame.BorderColor = Color.FromHex("#d3d3d3");
            }
        }

        private void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The try only covers scheduling; errors thrown later inside the awaited pop do
                // not reach this catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception exception)
            {
                var show_exception = exception.Message;
            }
        }

        private void CancelBtn_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Same dismissal as Close_OnTapped: pops the topmost popup on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception exception)
            {
                var show_exception = exception.Message;
            }
        }
    }
}
