/*
 * A popup shows a quoted premium and sends the user either to payment or to sign-in. The
 * constructor stores the premium and policy id and shows the premium in a label. The buy handler
 * reads two flags from Global.Instance: the login state, and ContinueUnderwriting. That flag is
 * set when a purchase starts logged out and is cleared when the purchase is resumed. Each
 * navigation path pushes the next page before closing this popup.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;

namespace PelneFen.Views.PaymentPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumDisplayPage : PopupPage
    {
        /// <summary>
        /// These values are handed unchanged to every PaymentPage this popup creates.
        /// </summary>
        string _premium;
        string _policyId;

        public string Premium
        {
            get { return _premium; }
            // Passing null to OnPropertyChanged signals that all properties changed, not just
            // Premium; PremiumLabel is not refreshed by this setter.
            set { _premium = value; OnPropertyChanged(null); }
        }

        public string PolicyId
        {
            get { return _policyId; }
            set { _policyId = value; OnPropertyChanged(null); }
        }
        public PremiumDisplayPage(string premium, string policyId)
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                MainFrame.HasShadow = false;
            }

            // The fields are assigned directly rather than through the properties, so no change
            // notification fires during construction; the label text is set only here.
            _premium = premium;
            _policyId = policyId;
            PremiumLabel.Text = premium;

        }

        private async void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The popup is removed first, then the page underneath it, so closing leaves two
                // levels of the stack.
                await Navigation.PopPopupAsync(true);
                await Navigation.PopAsync();
            }
            catch (Exception exception)
            {
                var message = exception.Message;
            }
        }
        
        private async void BuyNow_OnClicked(object sender, EventArgs e)
        {
            try
            {
                if (Global.Instance.IsLoggedIn)
                {
                    // A true flag means this purchase began logged out, so the one-off resume path
                    // runs and the flag is cleared so later purchases take the normal path.
                    if (Global.Instance.ContinueUnderwriting)
                    {
                        Global.Instance.ContinueUnderwriting = false;

                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                            {
                                await Navigation.PushAsync(new PaymentPage(_premium, _policyId));
                                // Only this resume path also pops a modal after pushing
                                // PaymentPage.
                                await Navigation.PopModalAsync();
                                await Navigation.PopPopupAsync(true);
                                break;
                            }
                            case Device.iOS:
                            {
                                await Navigation.PushAsync(new PaymentPage(_premium, _policyId));
                                await Navigation.PopModalAsync();
                                await Navigation.PopPopupAsync(true);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // On a platform other than Android or iOS, no case matches and no
                        // navigation happens, here or in the other switches.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                            {
                                await Navigation.PushAsync(new PaymentPage(_premium, _policyId));
                                await Navigation.PopPopupAsync(true);
                                break;
                            }
                            case Device.iOS:
                            {
                                await Navigation.PushAsync(new PaymentPage(_premium, _policyId));
                                // iOS clears every open popup here, while Android removes only the
                                // topmost one.
                                await Navigation.PopAllPopupAsync(true);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The flag is raised before sign-in is pushed, so the next logged-in tap takes
                    // the resume path above.
                    Global.Instance.ContinueUnderwriting = true;
                    UserDialogs.Instance.Toast("Please login to complete your purchase.",
                        TimeSpan.FromSeconds(4));

                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                        {
                            await Navigation.PushAsync(new SigninPage());
                            await Navigation.PopPopupAsync(true);
                            break;
                        }
                        case Device.iOS:
                        {
                            await Navigation.PushAsync(new SigninPage());
                            await Navigation.PopPopupAsync(true);
                            UserDialogs.Instance.Toast("Please login to complete your purchase.",
                                TimeSpan.FromSeconds(4));
                            break;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // Any exception from the flags or navigation ends in the same generic error popup.
                Helpers.PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
