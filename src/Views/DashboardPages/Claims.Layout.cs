/*
 * Builds the claims screen in code: registers the shared styles in Resources, then nests a
 * view-claims card and a report form inside proportional AbsoluteLayouts. The form binds to a
 * BindingContext through "Claim.*" paths, "Products", "Files", "SelectedIndex",
 * "SelectFileCommand" and "ClaimCommand".
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using PelneFen.CustomControls;
using PelneFen.Models;
using PelneFen.Services;
using PelneFen.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using Acr.UserDialogs;
using FluentValidation.Results;
using LeoJHarris.FilePicker;
using LeoJHarris.FilePicker.Abstractions;
using Plugin.LatestVersion;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using SfPicker = Syncfusion.SfPicker.XForms.SfPicker;
using SfListView = Syncfusion.ListView.XForms.SfListView;

namespace PelneFen.Views.DashboardPages
{
    public partial class Claims : ContentView
    {
        private Frame MainFrame;
        private Frame ViewFrame;
        private Frame ReportFrame;
        private Frame FormFrame;
        private FormEntry FullName;
        private FormEntry PhoneNumber;
        private FormEntry Email;
        private FormEntry ProductLabel;
        /// <summary>
        /// Starts hidden, like ProductLabel. Both bind to Claim.productCode.
        /// </summary>
        private Picker iOSProductPicker;
        private SfPicker ProductPicker;
        private Button ProductCancel;
        private Button ProductOk;
        private FormEntry DpStartLabel;
        private CustomPolicyDatePicker Startdate;
        private Button StartDateCancel;
        private Button StartDateOk;
        /// <summary>
        /// Starts hidden. Its entry binds Claim.subProdCode.
        /// </summary>
        private StackLayout RegNo;
        private Frame AttachFrame;
        private SfListView Docs;
        /// <summary>
        /// Hidden label that carries SelectedIndex two-way.
        /// </summary>
        private Label selItem;

        public Action OnCancelSignUpPage { get; set; }

        /// <summary>
        /// With proportional flags, MainFrame's bounds (0.5, 1, 0.9, 0.95) centre it horizontally,
        /// anchor it to the bottom, and size it to 90% of the width and 95% of the height.
        /// </summary>
        private void InitializeComponent()
        {
            Color textColor = Color.FromHex("#333");
            Color accentColor = Color.FromHex("#ed2b27");
            Color greyColor = Color.FromHex("#807575");
            Color cardColor = Color.FromHex("#f1f4f5");
            Color hintColor = Color.FromHex("#86868b");
            double smallFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var formLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = textColor },
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) }
                }
            };

            var formEntryStyle = new Style(typeof(FormEntry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontSizeProperty, Value = 12d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) },
                    new Setter { Property = Entry.TextColorProperty, Value = textColor },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.Gray }
                }
            };

            var productLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = accentColor },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, -3) }
                }
            };

            var underlineStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = accentColor },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 3d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 10d }
                }
            };

            var pickerStyle = new Style(typeof(SfPicker))
            {
                Setters =
                {
                    new Setter { Property = SfPicker.PickerModeProperty, Value = Syncfusion.SfPicker.XForms.PickerMode.Dialog },
                    new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d },
                    new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d },
                    new Setter { Property = SfPicker.ShowHeaderProperty, Value = true },
                    new Setter { Property = SfPicker.ShowFooterProperty, Value = true },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = SfPicker.HeaderBackgroundColorProperty, Value = greyColor },
                    new Setter { Property = SfPicker.SelectedItemTextColorProperty, Value = accentColor }
                }
            };

            var starLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextProperty, Value = "*" },
                    new Setter { Property = Label.TextColorProperty, Value = accentColor },
                    new Setter { Property = Label.FontSizeProperty, Value = 12d }
                }
            };

            var datePickerStyle = new Style(typeof(CustomDatePicker))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d },
                    new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerModeProperty, Value = Syncfusion.SfPicker.XForms.PickerMode.Dialog },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center }
                }
            };

            var extrasCardStyle = new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.HasShadowProperty, Value = false },
                    new Setter { Property = Frame.CornerRadiusProperty, Value = 5f },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White },
                    new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) }
                }
            };

            var forwardArrowStyle = new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand },
                    new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("forward.png") },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 15d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 15d }
                }
            };

            Resources = new ResourceDictionary
            {
                { "FormLabel", formLabelStyle },
                { "FormEntry", formEntryStyle },
                { "ProductLabel", productLabelStyle },
                { "BVStyle", underlineStyle },
                { "SfPicker", pickerStyle },
                { "StarLabel", starLabelStyle },
                { "SfDatePicker", datePickerStyle },
                { "ExtrasCardStyle", extrasCardStyle },
                { "ForwardArrowStyle", forwardArrowStyle }
            };

            StackLayout CreateFieldHeader(string text)
            {
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        new Label { Style = formLabelStyle, Text = text },
                        new Label { Style = starLabelStyle }
                    }
                };
            }

            var topBackground = new AbsoluteLayout { BackgroundColor = accentColor };
            AbsoluteLayout.SetLayoutFlags(topBackground, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(topBackground, new Rectangle(0, 0, 1, 0.35));

            var bottomBackground = new StackLayout { BackgroundColor = Color.FromHex("#d5d1d7") };
            AbsoluteLayout.SetLayoutFlags(bottomBackground, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(bottomBackground, new Rectangle(0, 1, 1, 0.65));

            // Page title
            var titleGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(45) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            var titleUnderline = new BoxView { Style = underlineStyle };
            titleGrid.Children.Add(titleUnderline, 0, 0);

            var titleLayout = new StackLayout
            {
                Margin = new Thickness(10, 10, 0, 0),
                HeightRequest = 40,
                Children =
                {
                    new Label { Style = productLabelStyle, Text = "Claims" },
                    titleGrid
                }
            };

            // View claims card
            var viewClaimsTap = new TapGestureRecognizer();
            viewClaimsTap.Tapped += MyClaims_OnTapped;

            var viewClaimsText = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    new Label { FontAttributes = FontAttributes.Bold, Text = "View Claims" },
                    new Label { Text = "View all submitted claims", Margin = new Thickness(0, -5, 0, 0), FontSize = smallFontSize }
                }
            };
            viewClaimsText.GestureRecognizers.Add(viewClaimsTap);

            ViewFrame = new Frame
            {
                StyleId = "ViewFrame",
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardColor,
                Padding = new Thickness(10, 10, 10, 10),
                Margin = new Thickness(0, 0, 0, 0),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Children =
                    {
                        new Image
                        {
                            Source = ImageSource.FromFile("certificate.png"),
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            HeightRequest = 50,
                            WidthRequest = 50,
                            VerticalOptions = LayoutOptions.CenterAndExpand
                        },
                        viewClaimsText,
                        new Image { Style = forwardArrowStyle }
                    }
                }
            };

            // Report a claim header
            ReportFrame = new Frame
            {
                StyleId = "ReportFrame",
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardColor,
                Padding = new Thickness(10, 5, 10, 5),
                Content = new Label
                {
                    Text = "Report a Claim",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontSize = smallFontSize
                }
            };
            AbsoluteLayout.SetLayoutFlags(ReportFrame, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(ReportFrame, new Rectangle(0, 0, 0.55, 0.05));

            // Name
            FullName = new FormEntry { StyleId = "FullName", Style = formEntryStyle, Placeholder = "Enter your name" };
            FullName.SetBinding(Entry.TextProperty, "Claim.personName");
            var nameRow = new StackLayout { Children = { CreateFieldHeader("Name"), FullName } };

            // Phone number
            PhoneNumber = new FormEntry { StyleId = "PhoneNumber", Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter your phone number" };
            PhoneNumber.SetBinding(Entry.TextProperty, "Claim.personTel");
            var phoneRow = new StackLayout { Children = { CreateFieldHeader("Phone number"), PhoneNumber } };

            // Email
            Email = new FormEntry { StyleId = "Email", Style = formEntryStyle, Keyboard = Keyboard.Email, Placeholder = "user@example.com" };
            Email.SetBinding(Entry.TextProperty, "Claim.personEmail");
            var emailRow = new StackLayout { Children = { CreateFieldHeader("Email Address"), Email } };

            // Policy number
            var policyNumberEntry = new FormEntry { Placeholder = "Enter the policy number", Style = formEntryStyle };
            policyNumberEntry.SetBinding(Entry.TextProperty, "Claim.polNo");
            var policyNumberRow = new StackLayout { Children = { CreateFieldHeader("Policy Number"), policyNumberEntry } };

            // Policy type
            ProductLabel = new FormEntry { StyleId = "ProductLabel", Style = formEntryStyle, Placeholder = "Select Product" };
            ProductLabel.Focused += ProductLabel_OnFocused;
            ProductLabel.SetBinding(Entry.TextProperty, "Claim.productCode");
            ProductLabel.IsVisible = false;

            iOSProductPicker = new Picker { StyleId = "iOSProductPicker", Title = "Select product", FontSize = 12, IsVisible = false };
            iOSProductPicker.SetBinding(Picker.ItemsSourceProperty, "Products");
            iOSProductPicker.SetBinding(Picker.SelectedItemProperty, "Claim.productCode");

            ProductCancel = new Button
            {
                StyleId = "ProductCancel",
                Text = "Cancel",
                TextColor = greyColor,
                Margin = new Thickness(100, 0, 10, 0),
                BackgroundColor = Color.White
            };
            ProductCancel.Clicked += ProductCancel_OnClicked;

            ProductOk = new Button { StyleId = "ProductOk", Text = "Ok", TextColor = greyColor, BackgroundColor = Color.White };
            ProductOk.Clicked += ProductOk_OnClicked;

            ProductPicker = new SfPicker { StyleId = "ProductPicker", HeaderText = "Select Product" };
            ProductPicker.SetBinding(SfPicker.ItemsSourceProperty, "Products");
            ProductPicker.SelectionChanged += ProductPicker_OnSelectionChanged;
            ProductPicker.Style = pickerStyle;
            ProductPicker.FooterView = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { ProductCancel, ProductOk }
            };

            var productRow = new StackLayout
            {
                Children = { CreateFieldHeader("Policy Type"), ProductLabel, iOSProductPicker, ProductPicker }
            };

            // Date of incidence
            DpStartLabel = new FormEntry { StyleId = "DpStartLabel", Style = formEntryStyle, Placeholder = "Select date" };
            DpStartLabel.Focused += DpLabel_OnFocused;
            DpStartLabel.SetBinding(Entry.TextProperty, "Claim.claimDate");

            StartDateCancel = new Button
            {
                StyleId = "StartDateCancel",
                Text = "Cancel",
                TextColor = greyColor,
                Margin = new Thickness(100, 0, 10, 0),
                BackgroundColor = Color.White
            };
            StartDateCancel.Clicked += StartDateCancel_OnClicked;

            StartDateOk = new Button { StyleId = "StartDateOk", Text = "Ok", TextColor = greyColor, BackgroundColor = Color.White };
            StartDateOk.Clicked += StartDateOk_OnClicked;

            Startdate = new CustomPolicyDatePicker { StyleId = "Startdate", Style = datePickerStyle };
            Startdate.SelectionChanged += Startdate_OnSelectionChanged;
            Startdate.FooterView = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { StartDateCancel, StartDateOk }
            };

            var dateRow = new StackLayout { Children = { CreateFieldHeader("Date of Incidence"), DpStartLabel, Startdate } };

            // Claim details
            var descriptionEditor = new CustomEditor { WidthRequest = 300, HeightRequest = 100 };
            descriptionEditor.SetBinding(Editor.TextProperty, "Claim.description");
            descriptionEditor.BackgroundColor = Color.White;
            descriptionEditor.FontSize = 12;
            descriptionEditor.Margin = new Thickness(0, 0, 0, 20);
            descriptionEditor.TextColor = textColor;

            var detailsRow = new StackLayout { Children = { CreateFieldHeader("Claims Details"), descriptionEditor } };

            var formGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(120) }
                }
            };
            formGrid.Children.Add(nameRow, 0, 0);
            formGrid.Children.Add(phoneRow, 0, 1);
            formGrid.Children.Add(emailRow, 0, 2);
            formGrid.Children.Add(policyNumberRow, 0, 3);
            formGrid.Children.Add(productRow, 0, 4);
            formGrid.Children.Add(dateRow, 0, 5);
            formGrid.Children.Add(detailsRow, 0, 6);

            // Vehicle registration number
            var regNoEntry = new FormEntry();
            regNoEntry.SetBinding(Entry.TextProperty, "Claim.subProdCode");
            regNoEntry.Style = formEntryStyle;
            regNoEntry.Placeholder = "Enter the vehicle reg. no.";

            RegNo = new StackLayout
            {
                StyleId = "RegNo",
                Margin = new Thickness(0, 20, 0, 0),
                IsVisible = false,
                Children = { CreateFieldHeader("Vehicle Registration no."), regNoEntry }
            };

            // Attachments
            var attachTap = new TapGestureRecognizer();
            attachTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectFileCommand");

            var attachLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Image
                    {
                        Source = ImageSource.FromFile("attach.png"),
                        HeightRequest = 20,
                        WidthRequest = 20,
                        Margin = new Thickness(20, 0, 0, 0),
                        HorizontalOptions = LayoutOptions.StartAndExpand
                    },
                    new Label
                    {
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        Margin = new Thickness(0, 0, 20, 0),
                        Text = "Attach Document(s)",
                        TextColor = Color.White
                    }
                }
            };
            attachLayout.GestureRecognizers.Add(attachTap);

            AttachFrame = new Frame
            {
                StyleId = "AttachFrame",
                Padding = new Thickness(0, 10, 0, 10),
                HasShadow = true,
                CornerRadius = 5,
                BackgroundColor = Color.FromHex("#3898ec"),
                Content = attachLayout
            };

            var uploadHint = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 10),
                HeightRequest = 60,
                Children =
                {
                    new Label { FontSize = 12, Text = "*", TextColor = hintColor, FontAttributes = FontAttributes.Bold },
                    new Label
                    {
                        FontSize = 12,
                        Text = "Upload all documents available in support of your claim for speedy processing",
                        TextColor = hintColor,
                        FontAttributes = FontAttributes.Bold
                    }
                }
            };

            Docs = new SfListView
            {
                StyleId = "Docs",
                SelectionBackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 150
            };
            Docs.SelectionChanged += Docs_OnSelectionChanged;
            Docs.SetBinding(SfListView.ItemsSourceProperty, new Binding("Files", BindingMode.TwoWay));
            Docs.ItemTemplate = CreateDocsItemTemplate();

            selItem = new Label { StyleId = "selItem", IsVisible = false };
            selItem.SetBinding(Label.TextProperty, new Binding("SelectedIndex", BindingMode.TwoWay));

            var documentsLayout = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Children = { AttachFrame, uploadHint, Docs, selItem }
            };

            var sendButton = new Button
            {
                Text = "Send Claim Report",
                BackgroundColor = greyColor,
                CornerRadius = 5,
                TextColor = Color.White
            };
            sendButton.SetBinding(Button.CommandProperty, "ClaimCommand");

            FormFrame = new Frame
            {
                StyleId = "FormFrame",
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardColor,
                Padding = new Thickness(10, 10, 10, 10),
                Margin = new Thickness(0, 0, 0, 0),
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label { Text = "Kindly complete the form below to initiate your claims process", FontSize = smallFontSize },
                        formGrid,
                        RegNo,
                        documentsLayout,
                        sendButton
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(FormFrame, new Rectangle(0, 0.4, 1, 0.9));
            AbsoluteLayout.SetLayoutFlags(FormFrame, AbsoluteLayoutFlags.All);

            var reportLayout = new AbsoluteLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Padding = new Thickness(0, 0, 0, 10),
                Children = { ReportFrame, FormFrame }
            };

            var scrollView = new ScrollView
            {
                Margin = new Thickness(0, 0, 0, 5),
                Padding = new Thickness(10, 10, 10, 10),
                Content = new StackLayout { Children = { ViewFrame, reportLayout } }
            };

            MainFrame = new Frame
            {
                StyleId = "MainFrame",
                BackgroundColor = Color.White,
                CornerRadius = 5,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0, 0, 0, 0),
                Content = new StackLayout { Children = { titleLayout, scrollView } }
            };
            AbsoluteLayout.SetLayoutFlags(MainFrame, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(MainFrame, new Rectangle(0.5, 1, 0.9, 0.95));

            Content = new AbsoluteLayout
            {
                Children = { topBackground, bottomBackground, MainFrame }
            };
        }
    }
}
