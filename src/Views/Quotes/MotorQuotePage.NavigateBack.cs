/*
 * Pops the current page off the navigation stack, which returns the user to the previous page.
 */
using System;
using Acr.UserDialogs;
using Flurl.Http;
using Newtonsoft.Json;
using PelneFen.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
    public partial class MotorQuotePage : ContentPage
    {
        /// <summary>
        /// Because the method is async void, callers cannot await the pop or catch its exceptions.
        /// </summary>
        private async void NavigateBack()
        {
            await Navigation.PopAsync();
        }
    }
}
