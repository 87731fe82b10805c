/*
 * Pops the top page off this page's navigation stack; callers cannot await completion.
 */
using System;
using PelneFen.CustomControls;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
	public partial class TravelQuotePage : ContentPage
	{
		async void PopPage () { await Navigation.PopAsync (); }
	}
}
