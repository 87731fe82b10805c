/*
 * Shows a hosted payment form in a web view, built from the pay token in an invoice payment
 * response, with a loading dialog while each web page loads. Tapping finish clears the stored
 * policies and every quote on the shared Global instance, then swaps in a fresh dashboard.
 */
using Xamarin.Forms;

#pragma warning disable 1591

namespace PelneFen.Views.PaymentPages
{
	public partial class CheckoutPage : ContentPage
	{
		public CheckoutPage()
		{
			InitializeComponent();
			if (Device.RuntimePlatform == Device.iOS)
			{
				NavigationPage.SetTitleIcon(this, "star_logo.png");
			}
		}

		/// <summary>
		/// Reads pt.result.payToken directly, so a null pt or result throws here.
		/// </summary>
		public CheckoutPage(PelneFen.Models.PaymentJson.PayReturnJson<PelneFen.Models.PaymentJson.InvoiceReturnJson> pt)
		{
			InitializeComponent();
			if (Device.RuntimePlatform == Device.iOS)
			{
				NavigationPage.SetTitleIcon(this, "star_logo.png");
				FinishFrame.HasShadow = false;
				FinishFrame.BorderColor = Color.FromHex("#d3d3d3");
			}

			// Appends the pay token after the host-adjusted form address ending in paytoken=.
			CheckoutView.Source = new UrlWebViewSource
			{
				Url = APIEnpoints.ServerSetting.Host("https://app.slydepay.com/orderformpage/pay?paytoken=") + pt.result.payToken
			};
		}

		override protected void OnAppearing()
		{
			base.OnAppearing();
		}

		override protected void OnDisappearing()
		{
			base.OnDisappearing();
		}

		void Finish_OnTapped (object sender, System.EventArgs e)
		{
			try
			{
				Global.Instance.Policies = null;
				Global.Instance.MotorQuote = null;
				Global.Instance.TravelQuote = null;
				Global.Instance.PAQuote = null;
				Global.Instance.HomeQuote = null;
				// Replacing MainPage discards the whole navigation stack, so back cannot return to
				// checkout.
				Application.Current.MainPage = new NavigationPage(new Dashboard());
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine(ex);
				// Rethrowing with bare throw keeps the original stack trace after logging.
				throw;
			}
		}

		void CheckoutView_OnNavigating (object sender, WebNavigatingEventArgs e)
		{
			// Paired with OnNavigated below, which hides this dialog once loading ends.
			Acr.UserDialogs.UserDialogs.Instance.ShowLoading ("Please wait...");
		}

		void CheckoutView_OnNavigated(object sender, WebNavigatedEventArgs e)
		{
			Acr.UserDialogs.UserDialogs.Instance.HideLoading ();
		}
	}
}
