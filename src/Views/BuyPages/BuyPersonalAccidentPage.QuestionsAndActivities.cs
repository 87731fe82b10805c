/*
 * Handles the events behind the personal accident purchase page's question fields, activity
 * checkboxes and date pickers. Each question field follows the same cycle. Focusing its label
 * opens a picker, and each selection writes the chosen string into the label. Cancel clears the
 * label and closes the picker, while OK keeps the text and closes it. Activity checkboxes show
 * their checked state as "Y" or "N" in a matching label. The start and end date pickers copy their
 * date into labels as dd/MM/yyyy text. The handlers share no fields and communicate only through
 * the XAML controls they read and write.
 */
using System;
using System.Globalization;
using Flurl.Http;
using ImageCircle.Forms.Plugin.Abstractions;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.CustomControls;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;
using StateChangedEventArgs = Syncfusion.XForms.Buttons.StateChangedEventArgs;

namespace PelneFen.Views.BuyPages
{
    public partial class BuyPersonalAccidentPage : ContentPage
    {
        /// <summary>
        /// The label already holds the picked value from live selection, so OK only needs to close
        /// the picker. Switching IsEnabled off and back on leaves the label enabled, so it can be
        /// focused again to reopen the picker.
        /// </summary>
        private void WorkOk_OnClicked(object sender, EventArgs e)
        {
            WorkPicker.IsOpen = false;
            WorkLabel.IsEnabled = false;
            WorkLabel.IsEnabled = true;
        }

        /// <summary>
        /// Unfocus runs before opening the picker so the label does not stay focused. A focused
        /// control raises no new Focused event, so a later tap would not reopen the picker.
        /// </summary>
        private void OaLabel_OnFocused(object sender, FocusEventArgs e)
        {
            OaLabel.Unfocus();
            OaPicker.IsOpen = true;
        }

        /// <summary>
        /// Runs on every selection change, not only on OK, so the label tracks the picker while the
        /// user scrolls. A NewValue that is not a string becomes null text.
        /// </summary>
        private void OaPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OaLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Clearing to "" throws away any value the selection handler wrote, including one
        /// confirmed earlier with OK.
        /// </summary>
        private void OaCancel_OnClicked(object sender, EventArgs e)
        {
            OaLabel.Text = "";
            OaPicker.IsOpen = false;
            OaLabel.IsEnabled = false;
            OaLabel.IsEnabled = true;
        }

        /// <summary>
        /// Confirms by closing only, because the text was set during selection. The disable/enable
        /// pair ends with the label enabled.
        /// </summary>
        private void OaOk_OnClicked(object sender, EventArgs e)
        {
            OaPicker.IsOpen = false;
            OaLabel.IsEnabled = false;
            OaLabel.IsEnabled = true;
        }

        /// <summary>
        /// Same open-on-focus pattern as the Oa field, for the special terms picker.
        /// </summary>
        private void SpecialTermsLabel_OnFocused(object sender, FocusEventArgs e)
        {
            SpecialTermsLabel.Unfocus();
            SpecialTermsPicker.IsOpen = true;
        }

        /// <summary>
        /// Mirrors the current special terms selection into the label as it changes.
        /// </summary>
        private void SpecialTermsPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SpecialTermsLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Cancel for special terms clears the label, so no answer remains, then closes the picker.
        /// </summary>
        private void StCancel_OnClicked(object sender, EventArgs e)
        {
            SpecialTermsLabel.Text = "";
            SpecialTermsPicker.IsOpen = false;
            SpecialTermsLabel.IsEnabled = false;
            SpecialTermsLabel.IsEnabled = true;
        }

        private void StOk_OnClicked(object sender, EventArgs e)
        {
            SpecialTermsPicker.IsOpen = false;
            SpecialTermsLabel.IsEnabled = false;
            SpecialTermsLabel.IsEnabled = true;
        }

        /// <summary>
        /// Opens the refused picker; the Unfocus call keeps a later tap able to raise Focused
        /// again.
        /// </summary>
        private void RefusedLabel_OnFocused(object sender, FocusEventArgs e)
        {
            RefusedLabel.Unfocus();
            RefusedPicker.IsOpen = true;
        }

        private void RefusedPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefusedLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Clears the refused answer to "" before closing, which discards the live-selected value.
        /// </summary>
        private void RefusedCancel_OnClicked(object sender, EventArgs e)
        {
            RefusedLabel.Text = "";
            RefusedPicker.IsOpen = false;
            RefusedLabel.IsEnabled = false;
            RefusedLabel.IsEnabled = true;
        }

        private void RefusedOk_OnClicked(object sender, EventArgs e)
        {
            RefusedPicker.IsOpen = false;
            RefusedLabel.IsEnabled = false;
            RefusedLabel.IsEnabled = true;
        }

        /// <summary>
        /// Opens the increased picker with the same unfocus-then-open order as the other questions.
        /// </summary>
        private void IncreasedLabel_OnFocused(object sender, FocusEventArgs e)
        {
            IncreasedLabel.Unfocus();
            IncreasedPicker.IsOpen = true;
        }

        private void IncreasedPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IncreasedLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Cancel empties the increased answer, then closes the picker.
        /// </summary>
        private void IncreasedCancel_OnClicked(object sender, EventArgs e)
        {
            IncreasedLabel.Text = "";
            IncreasedPicker.IsOpen = false;
            IncreasedLabel.IsEnabled = false;
            IncreasedLabel.IsEnabled = true;
        }

        private void IncreasedOk_OnClicked(object sender, EventArgs e)
        {
            IncreasedPicker.IsOpen = false;
            IncreasedLabel.IsEnabled = false;
            IncreasedLabel.IsEnabled = true;
        }


        //InterestedActivities
        private void MotorCycling_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void Football_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void BigGameHunting_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void Parachuting_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void Driving_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void Mining_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void MotorCycling_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            // IsChecked is tested against true and false separately. A null, indeterminate state
            // matches neither branch and leaves the label's previous text in place.
            if (MotorCycling.IsChecked == true)
            {
                MotorCyclingLabel.Text = "Y";
            }
            else if (MotorCycling.IsChecked == false)
            {
                MotorCyclingLabel.Text = "N";
            }
        }

        /// <summary>
        /// Football's checked state becomes "Y", unchecked becomes "N", and null changes nothing.
        /// </summary>
        private void Football_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (Football.IsChecked == true)
            {
                FootballLabel.Text = "Y";
            }
            else if (Football.IsChecked == false)
            {
                FootballLabel.Text = "N";
            }
        }

        /// <summary>
        /// Writes to BigGameLabel, whose name differs from the checkbox's name.
        /// </summary>
        private void BigGameHunting_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (BigGameHunting.IsChecked == true)
            {
                BigGameLabel.Text = "Y";
            }
            else if (BigGameHunting.IsChecked == false)
            {
                BigGameLabel.Text = "N";
            }
        }

        private void Parachuting_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (Parachuting.IsChecked == true)
            {
                ParachutingLabel.Text = "Y";
            }
            else if (Parachuting.IsChecked == false)
            {
                ParachutingLabel.Text = "N";
            }
        }

        /// <summary>
        /// Same Y/N mapping for Driving; only a definite true or false updates the label.
        /// </summary>
        private void Driving_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (Driving.IsChecked == true)
            {
                DrivingLabel.Text = "Y";
            }
            else if (Driving.IsChecked == false)
            {
                DrivingLabel.Text = "N";
            }
        }

        private void Mining_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (Mining.IsChecked == true)
            {
                MiningLabel.Text = "Y";
            }
            else if (Mining.IsChecked == false)
            {
                MiningLabel.Text = "N";
            }
        }

        /// <summary>
        /// The invariant culture makes "/" a literal separator whatever the device locale. Day 5 of
        /// month 3 gives "05/03/" followed by the four-digit year.
        /// </summary>
        private void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// DateSelected fires only when the date changes. Refreshing here fills the label even when
        /// the user closes the picker without changing the date.
        /// </summary>
        private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The end date is formatted the same way as the start date, so both labels share one text
        /// format.
        /// </summary>
        private void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills the end label on close even if the preset date was kept unchanged.
        /// </summary>
        private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
