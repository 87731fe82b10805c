/*
 * Drives a quote form page: it attaches a MainHomePremiumViewModel built from the page's
 * Navigation as the binding context, then handles the controls directly in code. Start and end
 * DatePickers are mirrored into read-only date labels in dd/MM/yyyy format. Currency and cover
 * choices use Syncfusion SfPicker popups that open when their labels take focus. The chosen cover
 * index decides how many value fields are shown. Back buttons pop the navigation stack, and a
 * further button pushes SigninPage.
 */
using System;
using System.Globalization;
using PelneFen.Models;
using PelneFen.ViewModels;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using PelneFen.Helpers;


namespace PelneFen.Views.Quotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeQuotePage : ContentPage
    {
        decimal Total_SI = 0;
        decimal Building_SI = 0;
        decimal Content_SI = 0;
        decimal PL_SI = 0;
        decimal Rent_SI = 0;
        decimal PA_SI = 0;

        public HomeQuotePage()
        {
            // Must run before any named element below is touched, because the XAML-generated
            // fields are only assigned here.
            InitializeComponent();

            this.BindingContext = new MainHomePremiumViewModel(Navigation);

            // Both pickers share the current moment as their lower bound, so neither can be set to
            // an earlier day.
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;

            StartDate.Date = DateTime.Now;
            // InvariantCulture keeps slashes as the separators whatever the device culture is,
            // matching every other place the labels are written.
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            // One year minus one day gives an inclusive one-year period, so a start on the 1st of
            // January ends on the 31st of December of the same year.
            EndDate.Date = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            // Unlike the start label, the end label stays blank until EndDate_OnDateSelected or
            // EndDate_OnUnfocused writes the picker's date into it.
            DpEndLabel.Text = string.Empty;

            CurrencyLabel.Text = "GHANA CEDIS";

            // On iOS the native pickers are shown and the labels are hidden. On other platforms the
            // pickers stay in the layout but at zero opacity, and the labels show the dates.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;

                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
            }
            else
            {
                // The transparent pickers are still focusable, and DpLabel_OnFocused and
                // DpEndLabel_OnFocused call Focus on them to open their dialogs.
                StartDate.Opacity = 0;
                EndDate.Opacity = 0;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void CoverPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void eaddSI_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void EContent_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void EPLiabilty_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void EPAccident_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void PCurrency_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedIndex = ((Picker)sender).SelectedIndex;
        }

        private void EFName_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void EFName_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void ECNumber_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void ECNumber_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void EEmail_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void EEmail_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        private void EBuilding_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void EContent_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void EPLiabilty_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void EPAccident_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void StartDatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        private async void LState_OnTextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void LPremium_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void EID_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pushes onto the stack, so this page stays underneath and back navigation returns to it.
        /// </summary>
        private async void btnBN_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SigninPage());
        }

        private async void btnBL_OnClicked(object sender, EventArgs e)
        {

            await Navigation.PopAsync();
        }

        private void btnC_OnClicked(object sender, EventArgs e)
        {
        }

        private void EeEP_OnFocused(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }

        private void EeSP_OnFocused(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }

        /// <summary>
        /// DateTime.Parse reads the string in the current culture, so the same text can pass on one
        /// device and fail on another. Any exception, including the one raised for null, is turned
        /// into false.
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



        private void DSDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pops this page and returns to whatever page pushed it.
        /// </summary>
        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Cancel closes the popup and blanks the label but leaves the picker's own selection as it
        /// was. After the disable and enable steps the label is always left enabled.
        /// </summary>
        private void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.Text = "";

            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        /// <summary>
        /// The label already holds the choice, written live by CurrencyPicker_OnSelectionChanged,
        /// so OK only has to close the popup.
        /// </summary>
        private void CurrOk_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        /// <summary>
        /// Focus is dropped at once, so the label only works as a trigger for opening the popup.
        /// </summary>
        private void CurrencyLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CurrencyLabel.Unfocus();
            CurrencyPicker.IsOpen = true;
        }

        private void CurrencyPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // The as cast gives null when the new value is not a string, and that null then
            // becomes the label text.
            CurrencyLabel.Text = e.NewValue as string;
        }

        private void CoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CoverLabel.Unfocus();
            CoverPicker.IsOpen = true;

        }


        /// <summary>
        /// Each higher index reveals one more field on top of the previous ones. Index 0 shows
        /// building only, 1 adds content, 2 public liability, 3 rent and 4 personal accident. For
        /// example, index 2 shows three fields. Any other index, such as -1, leaves the visibility
        /// as it was.
        /// </summary>
        private void CoverPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CoverLabel.Text = e.NewValue as string;
            switch (CoverPicker.SelectedIndex)
            {
                case 0:
                    BuildingValue.IsVisible = true;
                    ContentValue.IsVisible = false;
                    PublicLiabilityValue.IsVisible = false;
                    Rent.IsVisible = false;
                    PaValue.IsVisible = false;

                    break;
                case 1:
                    BuildingValue.IsVisible = true;
                    ContentValue.IsVisible = true;
                    PublicLiabilityValue.IsVisible = false;
                    Rent.IsVisible = false;
                    PaValue.IsVisible = false;

                    break;
                case 2:
                    BuildingValue.IsVisible = true;
                    ContentValue.IsVisible = true;
                    PublicLiabilityValue.IsVisible = true;
                    Rent.IsVisible = false;
                    PaValue.IsVisible = false;
                    break;
                case 3:
                    BuildingValue.IsVisible = true;
                    ContentValue.IsVisible = true;
                    PublicLiabilityValue.IsVisible = true;
                    Rent.IsVisible = true;
                    PaValue.IsVisible = false;
                    break;

                case 4:

                    BuildingValue.IsVisible = true;
                    ContentValue.IsVisible = true;
                    PublicLiabilityValue.IsVisible = true;
                    Rent.IsVisible = true;
                    PaValue.IsVisible = true;
                    break;
            }

        }

        /// <summary>
        /// Cancel returns the form to the state with no cover chosen: the label is empty and all
        /// five value fields are hidden, whatever index was selected.
        /// </summary>
        private void CoverCancel_OnClicked(object sender, EventArgs e)
        {

            CoverLabel.Text = "";
            CoverPicker.IsOpen = false;

            CoverLabel.IsEnabled = false;

            CoverLabel.IsEnabled = true;
            BuildingValue.IsVisible = false;
            ContentValue.IsVisible = false;
            PublicLiabilityValue.IsVisible = false;
            Rent.IsVisible = false;
            PaValue.IsVisible = false;

        }

        /// <summary>
        /// OK closes the popup and keeps the field visibility that the last selection change set.
        /// </summary>
        private void CoverOk_OnClicked(object sender, EventArgs e)
        {

            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;

            CoverLabel.IsEnabled = true;

        }

        /// <summary>
        /// Hands focus from the visible label to the picker, which opens the native date dialog on
        /// platforms where the picker sits at zero opacity.
        /// </summary>
        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }

        private void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        /// <summary>
        /// Runs only when the date actually changes.
        /// </summary>
        private void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        private void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Also writes the label when the user confirms the preselected date without changing it, a
        /// case where DateSelected is not raised.
        /// </summary>
        private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// This is what first fills the end label when the user accepts the default end date
        /// unchanged.
        /// </summary>
        private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }


    }
}
