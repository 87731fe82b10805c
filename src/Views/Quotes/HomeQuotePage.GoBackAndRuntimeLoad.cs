namespace PelneFen.Views.Quotes {
    using System;
    
    
    public partial class HomeQuotePage : global::Xamarin.Forms.ContentPage {
        
        private async void ClosePage() {
            await Navigation.PopAsync();
        }
        
        private async void GoBack() {
            try {
                global::Xamarin.Forms.Device.BeginInvokeOnMainThread(ClosePage);
            }
            catch (global::System.Exception) {
            }
        }
        
        private void __InitComponentRuntime() {
            #pragma warning disable 1591
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(HomeQuotePage));
            #pragma warning restore 1591
            CurrencyLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "CurrencyLabel");
            CurrencyPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfPicker.XForms.SfPicker>(this, "CurrencyPicker");
            CurrCancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CurrCancel");
            CurrOk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CurrOk");
            CoverLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "CoverLabel");
            CoverPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfPicker.XForms.SfPicker>(this, "CoverPicker");
            CoverCancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CoverCancel");
            CoverOk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CoverOk");
            DpStartLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "DpStartLabel");
            StartDate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "StartDate");
            DpEndLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "DpEndLabel");
            EndDate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "EndDate");
            BuildingValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "BuildingValue");
            ContentValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "ContentValue");
            PublicLiabilityValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "PublicLiabilityValue");
            PaValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "PaValue");
            Rent = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "Rent");
            btnBack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnBack");
        }
    }
}
