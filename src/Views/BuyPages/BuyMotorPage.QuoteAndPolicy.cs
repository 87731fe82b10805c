/*
 * Fills a motor insurance purchase form from one of two sources: a premium quote (MotorPremium) or
 * an existing policy (PolicyHead). It copies customer, vehicle and cover values into entries,
 * labels, switches and pickers. Codes on the source become display names by scanning the shared
 * lookup lists on Global.Instance, and cubic-capacity codes by a fixed table. Both filling
 * constructors apply the same date limits and hide the plain labels in favour of pickers and date
 * pickers. The policy constructor can also lock every control for read-only display. After
 * construction, the date handler keeps the end date one day short of a year after a future start,
 * and the back button pops the page.
 */
using System;
using System.Globalization;
using System.Linq;
using PelneFen.CustomControls;
using PelneFen.Helpers;
using PelneFen.ViewModels;
using PelneFen.Models.PostModels;
using PelneFen.Models.Entities;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.BuyPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BuyMotorPage : ContentPage
	{
		public string CurrId { get; set; }
		public string CovId { get; set; }
		public string RskId { get; set; }
		public string CcId { get; set; }
		/// <summary>
		/// Takes a premium quote and mirrors its values into the form. The three lookup lists on
		/// Global.Instance are read here without a null check, so they must be loaded before this
		/// page is built; the policy constructor below guards each one instead.
		/// </summary>
		public BuyMotorPage (MotorPremium mp )
		{
			InitializeComponent ();
			// The view model receives this page's own Navigation object, which ties it to the
			// navigation stack this page sits on.
			BindingContext = new BuyMotorViewModel(Navigation);
			iOSCurrencyPicker.ItemsSource = Global.Instance.CurrencyLov.data;
			iOSCoverPicker.ItemsSource = Global.Instance.CoverLov.data;
			FullName.Text = mp.fullName;
			PhoneNumber.Text = mp.phoneNo;
			Email.Text = mp.email;
			Occupation.Text = Global.Instance.Occupation;
			Address.Text = Global.Instance.PAddress;
			AddressiOS.Text = Global.Instance.PAddress;
			SeatingCapacity.Text = $"{mp.seatingCapacity}";
			ManuYearLabel.Text = mp.yearManufacture;
			iOSYearPicker.Title = mp.yearManufacture;
            iOSYearPicker.SelectedItem = mp.yearManufacture;
			RegNumber.Text = mp.registrationNumber;

			// Each lookup loop compares the quote's code with every entry and copies the matching
			// name into the label, the picker title and the picker selection. The loop does not
			// stop at a match, so if two entries share a code the later one wins; with no match,
			// the XAML defaults stay.
			foreach (var cover in Global.Instance.CoverLov.data)
			{
				if (mp.product == cover.code)
				{
					CoverLabel.Text = cover.name;
					iOSCoverPicker.Title = cover.name;
					iOSCoverPicker.SelectedItem = cover.name;
				}
			}
			foreach (var risk in Global.Instance.RiskLov.data)
			{
				if (mp.riskType == risk.code)
				{
					RiskLabel.Text = risk.name;
					iOSRiskPicker.Title = risk.name;
					iOSRiskPicker.SelectedItem = risk.name;
				}
			}			
			foreach (var currency in Global.Instance.CurrencyLov.data)
			{
				if (mp.currency == currency.code)
				{
					CurrencyLabel.Text = currency.name;
					iOSCurrencyPicker.Title = currency.name;
					iOSCurrencyPicker.SelectedItem = currency.name;
				}
			}

			// Capacity codes map to fixed band texts. A code other than CC1, CC2 or CC3, or a null
			// one, matches no case and leaves the label and picker as they were.
			switch (mp.cubicCapcity)
			{
				case "CC1":
					CubicLabel.Text = "Less than 1600";
					iOSCCPicker.Title = "Less than 1600";
					iOSCCPicker.SelectedItem = "Less than 1600";
					
					break;
				case "CC2":
					CubicLabel.Text = "Between 1600 and 2000";
					iOSCCPicker.Title = "Between 1600 and 2000";
					iOSCCPicker.SelectedItem = "Between 1600 and 2000";
					break;
				case "CC3":
					CubicLabel.Text = "(Above 2000)";	
					iOSCCPicker.Title = "(Above 2000)";
					iOSCCPicker.SelectedItem = "(Above 2000)";
					break;
			}
			// Products MP01 and MP03 take a vehicle value and allow buy-back excess, while MP02
			// blanks the value and disables the excess switch. The "F" format writes the value in
			// fixed-point with the current culture's default number of decimals, usually two, so
			// 250000 shows as 250000.00. Any other product code leaves these controls untouched.
			switch (mp.product)
			{
				case "MP01":
				case "MP03":
					VehicleValue.IsEnabled = true;
					VehicleValue.Placeholder = "Enter the vehicle value";
					VehicleValue.Text = $"{mp.vehicalVal:F}";
					Excess.IsEnabled = true;
					break;
				case "MP02":
					VehicleValueStack.IsEnabled = false;
					VehicleValue.Text = string.Empty;
					VehicleValue.Placeholder = "Not applicable";
					Excess.IsEnabled = false;
					break;
			}
			// Only the exact string "Y" checks the excess switch. "N", null or any other value
			// unchecks it, and the label mirrors the result as Y or N.
			if (mp.buyBackExcess == "Y")
			{
				Excess.IsChecked = true;
				ExcessLabel.Text = "Y";
			}
			else
			{
				Excess.IsChecked = false;
				ExcessLabel.Text = "N";
			}
			// Unlike the excess case, only "Y" and "N" are handled here. Any other value,
			// including null, leaves the TPPD switch, amount row and label in their XAML state.
			// With "Y", the extra amount row is shown and filled with the fixed-point amount.
			switch (mp.additionalTtpdYn)
			{
				case "Y":
					Tppd.IsChecked = true;
                    TppdAmount.IsVisible = true; 
                    TppdValue.Text = $"{mp.additionalTtpd:F}";
					TppdLabel.Text = "Y";
					break;
				case "N":
					Tppd.IsChecked = false;
                    TppdAmount.IsVisible = false;
                    TppdValue.Text = string.Empty;
					TppdLabel.Text = "N";
					break;
			}
			
			// The invariant culture forces a two-digit day and month with slash separators,
			// whatever the device's regional settings. The fifth of January is therefore shown as
			// 05/01 followed by the four-digit year.
			DpStartLabel.Text = mp.startDate.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture);
			DpEndLabel.Text = mp.endDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

			StartDate.Date = mp.startDate;
			EndDate.Date = mp.endDate;

			//Dates Min & Max Limits
			StartDate.MinimumDate = DateTime.Now;
			EndDate.MinimumDate = DateTime.Now;
			// The end limit is one year from now less one day, so a page opened on 10 March allows
			// end dates up to 9 March of the following year.
			EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));

			// On iOS the page also gets a title icon, and the three detail cards are passed to the
			// shared iOS styling helper.
			if(Device.RuntimePlatform == "iOS")
			{
				NavigationPage.SetTitleIcon(this, "star_logo.png");
				List<Frame> frames = new List<Frame>{PersonalDetailsCard, VehicleDetailsCard, PolicyDetailsCard};
				MiscHelper.Instance.iOSUIChange(true, frames, null);
				DpStartLabel.IsVisible = false;
				StartDate.IsVisible = true;
				DpEndLabel.IsVisible = false;
				EndDate.IsVisible = true;
				Address.IsVisible = false;
				AddressiOS.IsVisible = true;
				CoverLabel.IsVisible = false;
				iOSCoverPicker.IsVisible = true;
				RiskLabel.IsVisible = false;
				iOSRiskPicker.IsVisible = true;
				CurrencyLabel.IsVisible = false;
				iOSCurrencyPicker.IsVisible = true;
				CubicLabel.IsVisible = false;
				iOSCCPicker.IsVisible = true;
				ManuYearLabel.IsVisible = false;
				iOSYearPicker.IsVisible = true;
				iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
				iOSYearPicker.Title = mp.yearManufacture;
				iOSYearPicker.SelectedItem = mp.yearManufacture;
				MakeLabel.IsVisible = false;
				iOSMakePicker.IsVisible = true;
				BodyTypeLabel.IsVisible = false;
				iOSBodyPicker.IsVisible = true;
			}
			// On every platform, the display-only labels and date labels are hidden and the
			// matching pickers, date pickers and second address field are shown in their place.
			DpStartLabel.IsVisible = false;
			StartDate.IsVisible = true;
			DpEndLabel.IsVisible = false;
			EndDate.IsVisible = true;
			Address.IsVisible = false;
			AddressiOS.IsVisible = true;
			CoverLabel.IsVisible = false;
			iOSCoverPicker.IsVisible = true;
			RiskLabel.IsVisible = false;
			iOSRiskPicker.IsVisible = true;
			CurrencyLabel.IsVisible = false;
			iOSCurrencyPicker.IsVisible = true;
			CubicLabel.IsVisible = false;
			iOSCCPicker.IsVisible = true;
			ManuYearLabel.IsVisible = false;
			iOSYearPicker.IsVisible = true;
			// The year list is assigned before the title and selection are set again, because the
			// picker looks the selected item up in its current items. A year that is not in the
			// list leaves nothing selected.
			iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
			iOSYearPicker.Title = mp.yearManufacture;
			iOSYearPicker.SelectedItem = mp.yearManufacture;
			MakeLabel.IsVisible = false;
			iOSMakePicker.IsVisible = true;
			BodyTypeLabel.IsVisible = false;
			iOSBodyPicker.IsVisible = true;
		}

		/// <summary>
		/// Fills the form from an existing policy and, when edit is false, locks every input so the
		/// page only displays it. Vehicle details come from the first entry of insMotorRisk alone.
		/// With an empty list, the null-conditional reads give null, so those fields end up blank
		/// and the excess and TPPD switches end up unchecked. A null list makes FirstOrDefault
		/// throw.
		/// </summary>
		public BuyMotorPage(PolicyHead policy, bool edit)
		{
			InitializeComponent();

			BindingContext = new BuyMotorViewModel(Navigation);

			FullName.Text = policy.custName;
			PhoneNumber.Text = policy.custPhone;
			Email.Text = policy.custEmail;
			Address.Text = policy.address;
			AddressiOS.Text = policy.address;
			Occupation.Text = policy.occupation;
			DpStartLabel.Text = policy.fromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
			DpEndLabel.Text = policy.toDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

			//Dates Min & Max Limits
			StartDate.MinimumDate = DateTime.Now;
			EndDate.MinimumDate = DateTime.Now;
			EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
							
			StartDate.Date = policy.fromDate;
			EndDate.Date = policy.toDate;

			// The si value is already text, so it is shown as stored with no number formatting.
			// For products MP01 and MP03 it is written again below, and MP02 clears it.
			VehicleValue.Text = policy.si;
			ManuYearLabel.Text = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
			iOSYearPicker.Title = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
            iOSYearPicker.SelectedItem = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
			SeatingCapacity.Text = policy.insMotorRisk.FirstOrDefault()?.noSeats.ToString();
			BodyTypeLabel.Text = policy.insMotorRisk.FirstOrDefault()?.bodyType;
			iOSBodyPicker.Title = policy.insMotorRisk.FirstOrDefault()?.bodyType;
            iOSBodyPicker.SelectedItem = policy.insMotorRisk.FirstOrDefault()?.bodyType;
			MakeLabel.Text = policy.insMotorRisk.FirstOrDefault()?.make;
			iOSMakePicker.Title = policy.insMotorRisk.FirstOrDefault()?.make;
            iOSMakePicker.SelectedItem = policy.insMotorRisk.FirstOrDefault()?.make;
			VehicleModel.Text = policy.insMotorRisk.FirstOrDefault()?.model;
			ChassisNo.Text = policy.insMotorRisk.FirstOrDefault()?.chassisNo;
			RegNumber.Text = policy.insMotorRisk.FirstOrDefault()?.regNo;
			PolicyId.Text = policy.id.ToString();
			if (policy.insMotorRisk.FirstOrDefault()?.buyBck == "Y") {
				Excess.IsChecked = true;
				ExcessLabel.Text = "Y";
			} else {
				Excess.IsChecked = false;
                ExcessLabel.Text = "N";
			}
			if(policy.insMotorRisk.FirstOrDefault()?.addTppdYn == "Y")
			{
				Tppd.IsChecked = true;
				TppdAmount.IsVisible = true;
				TppdValue.Text = policy.insMotorRisk.FirstOrDefault()?.addTppd.ToString();
				TppdLabel.Text = "Y";
			} else {
				Tppd.IsChecked = false;
               	TppdAmount.IsVisible = false;
                TppdValue.Text = String.Empty;
				TppdLabel.Text = "N";
			}

			// A missing risk gives a null capacity code, which matches no case, so the capacity
			// controls keep their XAML state.
			switch (policy.insMotorRisk.FirstOrDefault()?.cc)
			{
				case "CC1":
					CubicLabel.Text = "Less than 1600";
					iOSCCPicker.Title = "Less than 1600";
                    iOSCCPicker.SelectedItem = "Less than 1600";
					break;
				case "CC2":
					CubicLabel.Text = "Between 1600 and 2000";
					iOSCCPicker.Title = "Between 1600 and 2000";
                    iOSCCPicker.SelectedItem = "Between 1600 and 2000";
					break;
				case "CC3":
					CubicLabel.Text = "(Above 2000)";
					iOSCCPicker.Title = "(Above 2000)";
                    iOSCCPicker.SelectedItem = "(Above 2000)";
					break;
			}


			// Each lookup list is checked for null before it is scanned. A page opened before the
			// lists are loaded still builds and keeps the default currency, cover and risk text.
			// As in the quote constructor, the last matching code wins.
			if(Global.Instance.CurrencyLov != null) {
				foreach (var currency in Global.Instance.CurrencyLov.data)
				{
					if (policy.curCode == currency.code)
					{
						CurrencyLabel.Text = currency.name;
						iOSCurrencyPicker.Title = currency.name;
                        iOSCurrencyPicker.SelectedItem = currency.name;
					}
				}
			}

			if(Global.Instance.CoverLov != null) {
				foreach (var cover in Global.Instance.CoverLov.data)
				{
					if (policy.prdCode == cover.code)
					{
						CoverLabel.Text = cover.name;
						iOSCoverPicker.Title = cover.name;
                        iOSCoverPicker.SelectedItem = cover.name;
					}
				}
			}

			if(Global.Instance.RiskLov != null) {
				foreach (var risk in Global.Instance.RiskLov.data)
				{
					if (policy.rskCode == risk.code)
					{
						RiskLabel.Text = risk.name;
						iOSRiskPicker.Title = risk.name;
                        iOSRiskPicker.SelectedItem = risk.name;
					}
				}
			}

			// MP02 disables the vehicle value entry and the excess switch and clears the value.
			// Any code other than MP01, MP03 or MP02 leaves both untouched.
			switch (policy.prdCode)
			{
				case "MP01":
				case "MP03":
					VehicleValue.IsEnabled = true;
					VehicleValue.Placeholder = "Enter the vehicle value";
					VehicleValue.Text = policy.si;
                    Excess.IsEnabled = true;
					break;
				case "MP02":
					VehicleValue.IsEnabled = false;
					VehicleValue.Placeholder = "Not applicable";
					
					VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = false;
					break;
			}
			if(Device.RuntimePlatform == "iOS")
			{
				NavigationPage.SetTitleIcon(this, "star_logo.png");
				List<Frame> frames = new List<Frame>{PersonalDetailsCard, VehicleDetailsCard, PolicyDetailsCard};
				MiscHelper.Instance.iOSUIChange(true, frames, null);
				DpStartLabel.IsVisible = false;
				StartDate.IsVisible = true;
				DpEndLabel.IsVisible = false;
				EndDate.IsVisible = true;
				Address.IsVisible = false;
				AddressiOS.IsVisible = true;
				CoverLabel.IsVisible = false;
				iOSCoverPicker.IsVisible = true;
				RiskLabel.IsVisible = false;
				iOSRiskPicker.IsVisible = true;
				CurrencyLabel.IsVisible = false;
				iOSCurrencyPicker.IsVisible = true;
				CubicLabel.IsVisible = false;
				iOSCCPicker.IsVisible = true;
				ManuYearLabel.IsVisible = false;
				iOSYearPicker.IsVisible = true;
				iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
				iOSYearPicker.Title = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
				iOSYearPicker.SelectedItem = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
				MakeLabel.IsVisible = false;
				iOSMakePicker.IsVisible = true;
				BodyTypeLabel.IsVisible = false;
				iOSBodyPicker.IsVisible = true;
			}
			DpStartLabel.IsVisible = false;
			StartDate.IsVisible = true;
			DpEndLabel.IsVisible = false;
			EndDate.IsVisible = true;
			Address.IsVisible = false;
			AddressiOS.IsVisible = true;
			CoverLabel.IsVisible = false;
			iOSCoverPicker.IsVisible = true;
			RiskLabel.IsVisible = false;
			iOSRiskPicker.IsVisible = true;
			CurrencyLabel.IsVisible = false;
			iOSCurrencyPicker.IsVisible = true;
			CubicLabel.IsVisible = false;
			iOSCCPicker.IsVisible = true;
			ManuYearLabel.IsVisible = false;
			iOSYearPicker.IsVisible = true;
			iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
			iOSYearPicker.Title = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
			iOSYearPicker.SelectedItem = policy.insMotorRisk.FirstOrDefault()?.manufYear.ToString();
			MakeLabel.IsVisible = false;
			iOSMakePicker.IsVisible = true;
			BodyTypeLabel.IsVisible = false;
			iOSBodyPicker.IsVisible = true;

			// For view-only use, every entry, label, switch and picker is disabled, along with the
			// back and continue buttons. This step runs last, so it overrides the enabling done by
			// the product switch above.
			if(!edit) {
				FullName.IsEnabled = false;
				PhoneNumber.IsEnabled = false;
				Email.IsEnabled = false;
				Address.IsEnabled = false;
				Occupation.IsEnabled = false;
				DpStartLabel.IsEnabled = false;
				DpEndLabel.IsEnabled = false;
				VehicleValue.IsEnabled = false;
				ManuYearLabel.IsEnabled = false;
				SeatingCapacity.IsEnabled = false;
				RiskLabel.IsEnabled = false;
				CoverLabel.IsEnabled = false;
				CurrencyLabel.IsEnabled = false;
				CubicLabel.IsEnabled = false;
				ExcessLabel.IsEnabled = false;
				Excess.IsEnabled = false;
				Tppd.IsEnabled = false;
				TppdAmount.IsEnabled = false;
				TppdValue.IsEnabled = false;
           		TppdLabel.IsEnabled = false;
				BodyTypeLabel.IsEnabled = false;
				MakeLabel.IsEnabled = false;
				VehicleModel.IsEnabled = false;
				ChassisNo.IsEnabled = false;
				RegNumber.IsEnabled = false;
				
				//Buttons 
				btnBack.IsEnabled = false;
				BtnContinue.IsEnabled = false;
				iOSCoverPicker.IsEnabled = false;
				iOSBodyPicker.IsEnabled = false;
				iOSCCPicker.IsEnabled = false;
				iOSCurrencyPicker.IsEnabled = false;
				iOSMakePicker.IsEnabled = false;
				iOSRiskPicker.IsEnabled = false;
				iOSYearPicker.IsEnabled = false;
			}
		}
		public BuyMotorPage(QUOTEHEADCHILD pt)
		{
			InitializeComponent();

			BindingContext = new BuyMotorViewModel(Navigation);
		}
		public BuyMotorPage(POLHEADCHILD pt)
		{
			InitializeComponent();

			BindingContext = new BuyMotorViewModel(Navigation);
		}

		private void PProducts_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;
		}

		private void PRisks_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;
		}

		#region Back to Previous Page
		/// <summary>
		/// Pops this page to return to whichever page pushed it. The handler is async void because
		/// event handlers cannot return a Task.
		/// </summary>
		private async void btnBL_OnClicked(object sender, EventArgs e)
		{
			await Navigation.PopAsync();
		}
		#endregion

		private void btnC_OnClicked(object sender, EventArgs e)
		{

		}

		private void L7_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			
		}

		private void cDelivery_OnPropertyChanged(object sender, ToggledEventArgs e)
		{
		}

		private void cSelfPickup_OnPropertyChanged(object sender, ToggledEventArgs e)
		{
			
			
		}

		private void Excess_OnPropertyChanged(object sender, ToggledEventArgs e)
		{
			
		}

		private void TTPDCheck_OnToggled(object sender, ToggledEventArgs e)
		{
		}

		private void EID_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			
		}
		private void PVMake_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;

		}

		private void CurrPicker_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;
		}

		private void ProductCode_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			
		}

		private void PcCapacity_OnSelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void PMYear_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;
		}

		private void Ppickupbranch_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			
		}

		private void EntdelAddress_OnTextChanged(object sender, TextChangedEventArgs e)
		{
		}

		private void PVBody_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			var picker = (Picker)sender;
			var selectedIndex = picker.SelectedIndex;
		}

		/// <summary>
		/// Runs when a date picker's value changes and recomputes the end date from the start date.
		/// Only a start strictly later than the current moment triggers the change. Picking today
		/// gives midnight, which is earlier than now, so the end date is left as it was.
		/// </summary>
		void DateSelected(System.Object sender, Xamarin.Forms.DateChangedEventArgs e)
		{
			DateTime startDate = StartDate.Date;
			DateTime endDate = EndDate.Date;
			if (startDate > DateTime.Now)
			{
				// The end date is moved to one day short of a year after the chosen start, so a
				// start of 10 March gives an end of 9 March in the next year (a start of 29
				// February ends on 27 February).
				endDate = startDate.AddYears(1);
				endDate = endDate.AddDays(-1);
				if (endDate > EndDate.MaximumDate)
				{
					// If that end date falls past the picker's maximum (now plus one year less a
					// day), it is held at that maximum, which keeps the value inside the picker's
					// range and after the start.
					endDate = EndDate.MaximumDate;
				}
				EndDate.Date = endDate;
			}
		}
	}
}
