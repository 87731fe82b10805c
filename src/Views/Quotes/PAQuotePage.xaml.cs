/*
 * Code-behind for a quote form that binds to a MainPaPremiumViewModel and wires its input controls
 * to pickers. Dates are shown as dd/MM/yyyy text in labels; focusing a label hands focus to a
 * matching date picker, and the picker's selection or unfocus writes the date back to the label.
 * Currency and job labels work the same way with Syncfusion pickers, whose selection goes straight
 * into the label text.
 */
using System;
using System.Globalization;
using Syncfusion.SfPicker.XForms;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace PelneFen.Views.Quotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAQuotePage : ContentPage
    {
        public PAQuotePage()
        {
            InitializeComponent();
            
            BindingContext = new MainPaPremiumViewModel(Navigation);
            
            StartDate.Date = DateTime.Now;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // The default end date is one year after today, less one day. A start on the 10th of a
            // month gives an end on the 9th of that month a year later.
            EndDate.Date = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture);
            // The end label starts empty even though EndDate holds a default. It is filled only
            // when that picker reports a selection or loses focus.
            DpEndLabel.Text = string.Empty;
            
            CurrencyLabel.Text = "GHANA CEDIS";
            SumInsured.Text = string.Empty;
            
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = false;
            }
            else
            {
                // Opacity 0 keeps the date pickers in place and focusable but invisible, so the
                // labels show the text while the pickers still receive focus.
                StartDate.Opacity = 0;
                EndDate.Opacity = 0;
            }
        }

        protected override void OnAppearing()
        {
           base.OnAppearing();
        }

        /// <summary>
        /// DateTime.Parse uses the current culture. Any exception, including one for null input,
        /// makes this return false.
        /// </summary>
        public bool IsDate(string date)
        {
            try
            {
                DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // The pop is queued on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                });
            }
            catch (Exception exception)
            {
               var message = exception.Message;
            }
        }
        
         void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            // Cancel clears the label, while OK keeps the text the selection handler already
            // wrote.
            CurrencyLabel.Text = "";
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }
         void CurrOk_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }
         void CurrencyLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // Drops the label's focus and opens the picker instead, so the label serves only as a
            // trigger.
            CurrencyLabel.Unfocus();
            CurrencyPicker.IsOpen = true;
        }
         void CurrencyPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Becomes null if the picker's new value is not a string.
            CurrencyLabel.Text = e.NewValue as string;
        }

         void JobLabel_OnFocused(object sender, FocusEventArgs e)
        {
            JobLabel.Unfocus();
            JobPicker.IsOpen = true;
        }
         void JobPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JobLabel.Text = e.NewValue as string;
        }

         void JobCancel_OnClicked(object sender, EventArgs e)
        {
            JobLabel.Text = "";
            JobPicker.IsOpen = false;
            JobLabel.IsEnabled = false;
            JobLabel.IsEnabled = true;
        }
         void JobOk_OnClicked(object sender, EventArgs e)
        {
            JobPicker.IsOpen = false;
            JobLabel.IsEnabled = false;
            JobLabel.IsEnabled = true;
        }

        // Start Date
        void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // Forwards focus to the StartDate picker, which holds the actual value.
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }
        
        // End Date 
        void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
        void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            // This also covers accepting an unchanged date. If the user confirms the default, no
            // selection event fires, and this handler still fills the label.
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
        void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
