/*
 * Event handlers for a travel-purchase page that pair read-only display labels with pickers and
 * date controls. Focusing a display label moves input to its picker or date control. An SfPicker
 * selection writes its value into the label as it changes, Cancel closes the picker and clears the
 * label, and Ok closes it and keeps the text. The date of birth is checked against an age limit
 * when its date control loses focus, and the back button chooses how to leave based on a shared
 * underwriting flag.
 */
using System;
using System.Globalization;
using PelneFen.Helpers;
using Xamarin.Essentials;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace PelneFen.Views.BuyPages
{
	public partial class BuyTravelPage : ContentPage
	{
		
		
		private void CurrPicker_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker) sender;
			var selectedIndex = picker.SelectedIndex;
		}

		private void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker) sender;
			var selectedIndex = picker.SelectedIndex;
		}

		private void Entry_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			
		}


		private void Ppickupbranch_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			
		}


		private void EntBRel_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker) sender;
			var selectedIndex = picker.SelectedIndex;
		}

	
		/// <summary>
		/// Returns true when DateTime.Parse, using the current culture, accepts the string, and
		/// false when it throws for any reason, including a null argument.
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
	
		private void RefSwitch_OnToggled(object sender, ToggledEventArgs e)
		{
			
		}


		

		

		private void NoRefSwitch_OnToggled(object sender, ToggledEventArgs e)
		{
			
		}
		private void RefBranchPicker_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker) sender;
			var selectedIndex = picker.SelectedIndex;
		}
		
		/// <summary>
		/// Any exception thrown while navigating is written to the console and not rethrown.
		/// </summary>
		private async void BtnBack_OnClicked(object sender, EventArgs e)
		{
			try
			{
				if (Global.Instance.ContinueUnderwriting)
				{
					// The shared flag is cleared before navigating, so a later back press takes
					// the plain PopAsync path.
					Global.Instance.ContinueUnderwriting = false;
					// With the flag set, Android pops a modal page and iOS pops from the
					// navigation stack; on any other platform the flag is cleared but no page is
					// popped.
					switch (Device.RuntimePlatform)
					{
						case Device.Android:
							await Navigation.PopModalAsync();
							break;
						case Device.iOS:
							await Navigation.PopAsync();
							break;
					}
				}
				else
				{
					await Navigation.PopAsync();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// Each date label hands focus to its date control, so the label's own keyboard never opens
		/// and the date control's dialog appears instead.
		/// </summary>
		private void DpDobLabel_OnFocused(object sender, FocusEventArgs e)
		{
			DpDobLabel.Unfocus();
			Dob.Focus();
		}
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
		/// Cancel closes the currency picker and clears the label, discarding the selection made
		/// while the picker was open.
		/// </summary>
		private void CurrCancel_OnClicked(object sender, EventArgs e)
		{
			CurrencyPicker.IsOpen = false;
			CurrencyLabel.Text = "";
			CurrencyLabel.IsEnabled = false;
			// The label is disabled and re-enabled in the same call, so it is left enabled.
			CurrencyLabel.IsEnabled = true;
		}

		/// <summary>
		/// Ok closes the picker and keeps the text that the selection handler has already written.
		/// </summary>
		private void CurrOk_OnClicked(object sender, EventArgs e)
		{
			CurrencyPicker.IsOpen = false;
			CurrencyLabel.IsEnabled = false;
			CurrencyLabel.IsEnabled = true;
		}

		/// <summary>
		/// Focus is removed from the label before the picker opens, so the label does not keep
		/// keyboard focus behind the picker.
		/// </summary>
		private void CurrencyLabel_OnFocused(object sender, FocusEventArgs e)
		{
			CurrencyLabel.Unfocus();
			CurrencyPicker.IsOpen = true;
		}

		/// <summary>
		/// The label follows every selection change, not just the one confirmed with Ok, and
		/// becomes null when the new value is not a string.
		/// </summary>
		private void CurrencyPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CurrencyLabel.Text = e.NewValue as string;
		}

		private void DestCountryLabel_OnFocused(object sender, FocusEventArgs e)
		{
			DestCountryLabel.Unfocus();
			DestCountryPicker.IsOpen = true;
		}

		private void DestCountryCancel_OnClicked(object sender, EventArgs e)
		{
			DestCountryPicker.IsOpen = false;
			DestCountryLabel.Text = "";
			DestCountryLabel.IsEnabled = false;
			DestCountryLabel.IsEnabled = true;
		}

		private void DestCountryOk_OnClicked(object sender, EventArgs e)
		{
			DestCountryPicker.IsOpen = false;
			DestCountryLabel.IsEnabled = false;
			DestCountryLabel.IsEnabled = true;
		}

		private void DestCountryPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			DestCountryLabel.Text = e.NewValue as string;
		}

		private void IssCountryLabel_OnFocused(object sender, FocusEventArgs e)
		{
			IssCountryLabel.Unfocus();
			IssCountryPicker.IsOpen = true;
		}

		private void IssCountryPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			IssCountryLabel.Text = e.NewValue as string;
		}

		private void IssCountryCancel_OnClicked(object sender, EventArgs e)
		{
			IssCountryPicker.IsOpen = false;
			IssCountryLabel.Text = "";
			IssCountryLabel.IsEnabled = false;
			IssCountryLabel.IsEnabled = true;
		}

		private void IssCountryOk_OnClicked(object sender, EventArgs e)
		{
			IssCountryPicker.IsOpen = false;
			IssCountryLabel.IsEnabled = false;
			IssCountryLabel.IsEnabled = true;
		}

		private void RelationshipPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RelationshipLabel.Text = e.NewValue as string;
		}

		private void RelationshipLabel_OnFocused(object sender, FocusEventArgs e)
		{
			RelationshipLabel.Unfocus();
			RelationshipPicker.IsOpen = true;

		}

		private void RelationshipCancel_OnClicked(object sender, EventArgs e)
		{
			RelationshipLabel.Text = "";
			RelationshipPicker.IsOpen = false;
			RelationshipLabel.IsEnabled = false;
			RelationshipLabel.IsEnabled = true;
		}

		private void RelationshipOk_OnClicked(object sender, EventArgs e)
		{
			RelationshipPicker.IsOpen = false;
			RelationshipLabel.IsEnabled = false;
			RelationshipLabel.IsEnabled = true;
		}

		/// <summary>
		/// Age is the difference between calendar years alone, ignoring month and day; for example,
		/// a birth date in December checked the following January, 81 years later by year, gives 81
		/// and is rejected although the person is 80.
		/// </summary>
		private void Dob_OnUnfocused(object sender, FocusEventArgs e)
		{
			var age = DateTime.Now.Year - Dob.Date.Year;
			if (age <= 80)
			{
				// The date is written as day/month/year with invariant culture, so 5 March 1990
				// shows as "05/03/1990" on every device.
				DpDobLabel.Text = Dob.Date.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture);
			}
			else
			{
				// On rejection the label is cleared and the error popup is shown.
				DpDobLabel.Text = string.Empty;
				PopoutHelper.Instance
					.CustomErrorPopup("Customers above 80 years cannot buy online. Please visit any of our branches for assistance");
			}
		}

		private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
		{
		}

		private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
		{
		}
	}
}
