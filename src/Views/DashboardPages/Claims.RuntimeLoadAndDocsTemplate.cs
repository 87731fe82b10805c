/*
 * Loads this view's XAML at runtime and looks up its named controls into fields, then builds the
 * row template for the Docs list of attached files. Each row shows the item's File text and a bin
 * icon. Tapping the icon runs DeleteFileCommand, taken from the binding context of the Docs list
 * rather than from the row, and passes the row's item as the parameter. The template reads the
 * Docs field when each row is created, so the lookup method must have run before any rows are
 * made.
 */
using Flurl;
using Flurl.Http;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.CustomControls;
using PelneFen.Models;
using PelneFen.Services;
using PelneFen.ViewModels;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.DashboardPages
{
    public partial class Claims : ContentView
    {
        void __InitComponentRuntime() {
            // This builds the visual tree and its name scope from the markup. Every FindByName
            // call below searches that scope, so this step has to come first.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml<Claims>(this, typeof(global::PelneFen.Views.DashboardPages.Claims));
            // A name that is not in the markup leaves its field null. A control of a different
            // type makes the generic cast fail.
            this.MainFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "MainFrame");
            this.ViewFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "ViewFrame");
            this.ReportFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "ReportFrame");
            this.FormFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "FormFrame");
            this.FullName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "FullName");
            this.PhoneNumber = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "PhoneNumber");
            this.Email = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "Email");
            this.ProductLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "ProductLabel");
            this.iOSProductPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "iOSProductPicker");
            this.ProductPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfPicker.XForms.SfPicker>(this, "ProductPicker");
            this.ProductCancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ProductCancel");
            this.ProductOk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ProductOk");
            this.DpStartLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.FormEntry>(this, "DpStartLabel");
            this.Startdate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::PelneFen.CustomControls.CustomPolicyDatePicker>(this, "Startdate");
            this.StartDateCancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "StartDateCancel");
            this.StartDateOk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "StartDateOk");
            this.RegNo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "RegNo");
            this.AttachFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "AttachFrame");
            // The delete binding in CreateDocsItemTemplate reads this field when it creates each
            // row.
            this.Docs = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.ListView.XForms.SfListView>(this, "Docs");
            this.selItem = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "selItem");
        }

        private DataTemplate CreateDocsItemTemplate()
        {
            // The factory runs once per cell, so each row gets its own label, icon and tap
            // recognizer.
            return new DataTemplate(() =>
            {
                var item = new StackLayout
                {
                    StyleId = "Item",
                    Orientation = StackOrientation.Horizontal
                };

                var fileLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Color.FromHex("#86868B"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // The path is resolved against the row's item, for example an Uploads entry with
                // its File property.
                fileLabel.SetBinding(Label.TextProperty, "File");
                item.Children.Add(fileLabel);

                var deleteImage = new Image
                {
                    Source = "bin.png",
                    WidthRequest = 15,
                    HeightRequest = 15,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };

                var deleteTap = new TapGestureRecognizer();
                // The path is resolved against the recognizer's own binding context, which the
                // next line sets to the list's context, not to the row item.
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteFileCommand");
                // Without this, the command would be looked up on the row item. The binding
                // follows Docs, so a later change of the list's context also changes which command
                // runs.
                deleteTap.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: Docs));
                // The parameter is the row's own item, so the command receives the entry whose
                // icon was tapped.
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext", source: item));
                deleteImage.GestureRecognizers.Add(deleteTap);
                item.Children.Add(deleteImage);

                // SfListView rows are given as cells, so the horizontal layout is wrapped in a
                // ViewCell.
                return new ViewCell { View = item };
            });
        }
    }
}
