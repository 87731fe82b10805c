using System;
using PelneFen.CustomControls;
using PelneFen.Popups;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TravelQuotePage : ContentPage
	{
		/// <summary>
		/// Pops only this page off the stack, returning the user to the screen that pushed it.
		/// </summary>
		async void PopPage () { await Navigation.PopAsync (); }
	}
}
