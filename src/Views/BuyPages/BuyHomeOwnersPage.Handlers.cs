/*
 * Event handlers for a form in which most tappable fields are paired with a pop-up picker.
 * Focusing such a field drops its focus and opens its picker. The picker's selection handler
 * copies the chosen text into the field. OK then closes the picker and keeps that text, while
 * Cancel closes it and clears the field. The cover picker's index also decides which cost sections
 * are shown, and a mortgage answer of YES shows the company-name field. Leaving the
 * rebuilding-cost field derives the rent value from it, and start and end dates are written to
 * their labels as day/month/year text.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using PelneFen.Helpers;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace PelneFen.Views.BuyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyHomeOwnersPage : ContentPage
    {

        /// <summary>
        /// Unlike the other labels, this one opens no picker of its own. It drops focus and hands
        /// focus to the EndDate date picker, whose handlers below fill this label.
        /// </summary>
        void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        void Enddate_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The new value is read as a three-column collection: month name at index 0, day at 1,
            // year at 2. If the value is not such a collection, the null-conditional reads yield
            // null strings instead of throwing here.
            var month = (e.NewValue as ObservableCollection<Object>)?[0].ToString();
            var day = (e.NewValue as ObservableCollection<Object>)?[1].ToString();
            var year = (e.NewValue as ObservableCollection<Object>)?[2].ToString();
            // The month text becomes a number through DateHelper.GetMonthIndex before the date
            // string is built. Text that is not a valid date, such as day 31 in a 30-day month,
            // makes Convert.ToDateTime throw a FormatException.
            var monthIndex = DateHelper.GetMonthIndex(month);
            // Convert.ToDateTime reads this text month first with the invariant culture.
            var formattedDate = Convert.ToDateTime(monthIndex + "/" + day + "/" + year, CultureInfo.InvariantCulture);
            // The label shows day first, as the date pickers' handlers write it, so "3/14/2024" is
            // shown as "14/03/2024".
            DpEndLabel.Text = formattedDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        void EndDateOk_OnClicked(object sender, EventArgs e)
        {
        }

        void EndDateCancel_OnClicked(object sender, EventArgs e)
        {
        }

        void StartDateCancel_OnClicked(object sender, EventArgs e)
        {
        }

        void StartDateOk_OnClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancel closes the picker and clears the label. It does not reset the picker's own
        /// selection.
        /// </summary>
        void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.Text = "";
            // The label ends enabled. Disabling and then re-enabling leaves its enabled state as
            // it was, but the two lines must stay in this order, because reversed they would leave
            // it disabled.
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        /// <summary>
        /// OK only closes the picker. The label already holds the text written by the selection
        /// handler, so nothing is copied here.
        /// </summary>
        void CurrOk_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        /// <summary>
        /// Focus is dropped at once and the picker opened instead, so the label's value comes from
        /// the picker. The same pattern repeats for every picker-backed label below.
        /// </summary>
        void CurrencyLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CurrencyLabel.Unfocus();
            CurrencyPicker.IsOpen = true;
        }

        void CurrencyPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The "as" cast yields null when the new value is not a string.
            CurrencyLabel.Text = e.NewValue as string;
        }

        void CoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CoverLabel.Unfocus();
            CoverPicker.IsOpen = true;
        }

        void CoverPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CoverLabel.Text = e.NewValue as string;


            // Each higher index reveals one more section on top of the previous ones. For example,
            // index 2 shows rebuilding, contents and public liability while hiding rent and PA. An
            // index outside 0 to 4, such as -1 with nothing selected, matches no case and leaves
            // all visibility unchanged.
            switch (CoverPicker.SelectedIndex)
            {
                case 0:
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = false;
                    PublicLiabilityCost.IsVisible = false;
                    Rent.IsVisible = false;
                    PaCost.IsVisible = false;
                    break;
                case 1:
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    PublicLiabilityCost.IsVisible = false;
                    Rent.IsVisible = false;
                    PaCost.IsVisible = false;
                    break;

                case 2:
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    PublicLiabilityCost.IsVisible = true;
                    Rent.IsVisible = false;
                    PaCost.IsVisible = false;
                    break;

                case 3:
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    PublicLiabilityCost.IsVisible = true;
                    Rent.IsVisible = true;
                    PaCost.IsVisible = false;
                    break;

                case 4:
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    PublicLiabilityCost.IsVisible = true;
                    Rent.IsVisible = true;
                    PaCost.IsVisible = true;
                    break;
            }
        }

        void CoverCancel_OnClicked(object sender, EventArgs e)
        {
            // Besides clearing the label, cancelling hides all five cost sections, the same state
            // that no case in the switch above produces.
            CoverLabel.Text = "";
            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;

            RebuildingCost.IsVisible = false;
            ContentsCost.IsVisible = false;
            PublicLiabilityCost.IsVisible = false;
            Rent.IsVisible = false;
            PaCost.IsVisible = false;
        }

        /// <summary>
        /// OK keeps whichever sections the last selection revealed.
        /// </summary>
        void CoverOk_OnClicked(object sender, EventArgs e)
        {
            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;
        }

        void HouseholdLabel_OnFocused(object sender, FocusEventArgs e)
        {
            HouseholdLabel.Unfocus();
            HouseholdPicker.IsOpen = true;
        }

        void HouseholdPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HouseholdLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// The Household, Burglary, Claims, Residential, Trade, Occupied, Other and PaCover
        /// handlers all follow the same pattern as the currency ones: focus opens, selection copies
        /// text, Cancel clears, OK keeps.
        /// </summary>
        void HouseholdCancel_OnClicked(object sender, EventArgs e)
        {
            HouseholdLabel.Text = "";
            HouseholdPicker.IsOpen = false;
            HouseholdLabel.IsEnabled = false;
            HouseholdLabel.IsEnabled = true;
        }

        void HouseholdOk_OnClicked(object sender, EventArgs e)
        {
            HouseholdPicker.IsOpen = false;
            HouseholdLabel.IsEnabled = false;
            HouseholdLabel.IsEnabled = true;
        }

        void BurglaryLabel_OnFocused(object sender, FocusEventArgs e)
        {
            BurglaryLabel.Unfocus();
            BurglaryPicker.IsOpen = true;
        }

        void BurglaryPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BurglaryLabel.Text = e.NewValue as string;
        }

        void BurglaryCancel_OnClicked(object sender, EventArgs e)
        {
            BurglaryLabel.Text = "";
            BurglaryPicker.IsOpen = false;
            BurglaryLabel.IsEnabled = false;
            BurglaryLabel.IsEnabled = true;
        }

        void BurglaryOk_OnClicked(object sender, EventArgs e)
        {
            BurglaryPicker.IsOpen = false;
            BurglaryLabel.IsEnabled = false;
            BurglaryLabel.IsEnabled = true;
        }

        void ClaimsLabel_OnFocused(object sender, FocusEventArgs e)
        {
            ClaimsLabel.Unfocus();
            ClaimsPicker.IsOpen = true;
        }

        void ClaimsPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClaimsLabel.Text = e.NewValue as string;
        }

        void ClaimsCancel_OnClicked(object sender, EventArgs e)
        {
            ClaimsLabel.Text = "";
            ClaimsPicker.IsOpen = false;
            ClaimsLabel.IsEnabled = false;
            ClaimsLabel.IsEnabled = true;
        }

        void ClaimsOk_OnClicked(object sender, EventArgs e)
        {
            ClaimsPicker.IsOpen = false;
            ClaimsLabel.IsEnabled = false;
            ClaimsLabel.IsEnabled = true;
        }

        void ResidentialLabel_OnFocused(object sender, FocusEventArgs e)
        {
            ResidentialLabel.Unfocus();
            ResidentialPicker.IsOpen = true;
        }

        void ResidentialPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResidentialLabel.Text = e.NewValue as string;
        }

        void ResidentialCancel_OnClicked(object sender, EventArgs e)
        {
            ResidentialLabel.Text = "";
            ResidentialPicker.IsOpen = false;
            ResidentialLabel.IsEnabled = false;
            ResidentialLabel.IsEnabled = true;
        }

        void ResidentialOk_OnClicked(object sender, EventArgs e)
        {
            ResidentialPicker.IsOpen = false;
            ResidentialLabel.IsEnabled = false;
            ResidentialLabel.IsEnabled = true;
        }

        void TradeLabel_OnFocused(object sender, FocusEventArgs e)
        {
            TradeLabel.Unfocus();
            TradePicker.IsOpen = true;
        }

        void TradePicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TradeLabel.Text = e.NewValue as string;
        }

        void TradeCancel_OnClicked(object sender, EventArgs e)
        {
            TradeLabel.Text = "";
            TradePicker.IsOpen = false;
            TradeLabel.IsEnabled = false;
            TradeLabel.IsEnabled = true;
        }

        void TradeOk_OnClicked(object sender, EventArgs e)
        {
            TradePicker.IsOpen = false;
            TradeLabel.IsEnabled = false;
            TradeLabel.IsEnabled = true;
        }

        void OccupiedLabel_OnFocused(object sender, FocusEventArgs e)
        {
            OccupiedLabel.Unfocus();
            OccupiedPicker.IsOpen = true;
        }

        void OccupiedPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OccupiedLabel.Text = e.NewValue as string;
        }

        void OccupiedCancel_OnClicked(object sender, EventArgs e)
        {
            OccupiedLabel.Text = "";
            OccupiedPicker.IsOpen = false;
            OccupiedLabel.IsEnabled = false;
            OccupiedLabel.IsEnabled = true;
        }

        void OccupiedOk_OnClicked(object sender, EventArgs e)
        {
            OccupiedPicker.IsOpen = false;
            OccupiedLabel.IsEnabled = false;
            OccupiedLabel.IsEnabled = true;
        }

        void OtherLabel_OnFocused(object sender, FocusEventArgs e)
        {
            OtherLabel.Unfocus();
            OtherPicker.IsOpen = true;
        }

        void OtherPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OtherLabel.Text = e.NewValue as string;
        }

        void OtherCancel_OnClicked(object sender, EventArgs e)
        {
            OtherLabel.Text = "";
            OtherPicker.IsOpen = false;
            OtherLabel.IsEnabled = false;
            OtherLabel.IsEnabled = true;
        }

        void OtherOk_OnClicked(object sender, EventArgs e)
        {
            OtherPicker.IsOpen = false;
            OtherLabel.IsEnabled = false;
            OtherLabel.IsEnabled = true;
        }

        void MortgageLabel_OnFocused(object sender, FocusEventArgs e)
        {
            MortgageLabel.Unfocus();
            MortgagePicker.IsOpen = true;
        }

        void MortgagePicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MortgageLabel.Text = e.NewValue as string;
            // ToString throws if the new value is null. The comparison is exact and
            // case-sensitive, so only the text "YES" shows the company-name field.
            MortgageCompanyName.IsVisible = e.NewValue.ToString() == "YES";
        }

        /// <summary>
        /// Cancel clears the mortgage label but leaves MortgageCompanyName visible or hidden as the
        /// last selection set it.
        /// </summary>
        void MortgageCancel_OnClicked(object sender, EventArgs e)
        {
            MortgageLabel.Text = "";
            MortgagePicker.IsOpen = false;
            MortgageLabel.IsEnabled = false;
            MortgageLabel.IsEnabled = true;
        }

        void MortgageOk_OnClicked(object sender, EventArgs e)
        {
            MortgagePicker.IsOpen = false;
            MortgageLabel.IsEnabled = false;
            MortgageLabel.IsEnabled = true;
        }

        void PaCoverPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PaCoverLabel.Text = e.NewValue as string;
        }

        void PaCoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            PaCoverLabel.Unfocus();
            PaCoverPicker.IsOpen = true;
        }

        void PaCoverCancel_OnClicked(object sender, EventArgs e)
        {
            PaCoverLabel.Text = "";
            PaCoverPicker.IsOpen = false;
            PaCoverLabel.IsEnabled = false;
            PaCoverLabel.IsEnabled = true;
        }

        void PaCoverOk_OnClicked(object sender, EventArgs e)
        {
            PaCoverPicker.IsOpen = false;
            PaCoverLabel.IsEnabled = false;
            PaCoverLabel.IsEnabled = true;
        }

        /// <summary>
        /// Runs when the user leaves the rebuilding-cost field, so the rent value is recomputed
        /// only then, not on each keystroke.
        /// </summary>
        void RebCostVal_OnUnfocused(object sender, FocusEventArgs e)
        {
            // An empty or null entry is replaced by "0". It then parses, so the rent becomes 0
            // formatted, for example "0.00".
            if (String.IsNullOrEmpty(RebCostVal.Text))
            {
                RebCostVal.Text = "0";
            }
            // Text that is not a number leaves the rent as it was.
            if (double.TryParse(RebCostVal.Text, out var rebuildingCost))
                RentValue.Text = (rebuildingCost * 0.2).ToString("F");
        }

        /// <summary>
        /// DateSelected fires only when the date actually changes. The unfocus handler below covers
        /// a picker closed with its date unchanged, so the label still shows that date.
        /// </summary>
        void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            // The invariant culture keeps the slashes literal, so 14 March 2024 is always written
            // as "14/03/2024".
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Both this handler and the SfPicker handler Enddate_OnSelectionChanged write DpEndLabel,
        /// so whichever runs last sets its text.
        /// </summary>
        void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As with the start date, this also fills the label when the picker closes without a
        /// change, for example on the first open with its default date.
        /// </summary>
        void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
