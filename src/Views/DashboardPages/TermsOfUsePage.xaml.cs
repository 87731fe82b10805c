/*
 * Handles the taps for a page shown as a popup: the close handler removes the top popup through
 * Navigation.PopPopupAsync, and the privacy policy handler opens a fixed web address through the
 * shared CustomBrowserHelper instance.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.DashboardPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsOfUsePage
	{
		public TermsOfUsePage()
		{
			InitializeComponent();
		}

		private void Close_OnTapped(object sender, EventArgs e)
        {
		    {
		        try {
		            // The pop is queued on the UI thread with BeginInvokeOnMainThread, so this
		            // handler returns at once without waiting for the popup to close.
		            Device.BeginInvokeOnMainThread(async () => {await this.Navigation.PopPopupAsync();});
		        }
		        catch (Exception ex) {
		            var msg = ex.Message;
		        }
		    }
        }

		private void PrivacyPolicy_OnTapped(object sender, EventArgs e) {
            CustomBrowserHelper.Instance.OpenBrowser("https://www.contoso-insurance.example/privacy-policy.html");
        }
	}
}
