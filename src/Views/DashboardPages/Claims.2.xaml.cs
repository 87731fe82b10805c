using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using PelneFen.Api;
using PelneFen.CustomControls;
using PelneFen.Models;
using PelneFen.Packages;
using PelneFen.Services;
using PelneFen.Themes;
using PelneFen.ViewModels.FileUploader;
using PelneFen.Views.Overlays;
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
using PelneFen.Validator;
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
        private Picker iOSProductPicker;
        private SfPicker ProductPicker;
        private Button ProductCancel;
        private Button ProductOk;
        private FormEntry DpStartLabel;
        private CustomPolicyDatePicker Startdate;
        private Button StartDateCancel;
        private Button StartDateOk;
        private StackLayout RegNo;
        private Frame AttachFrame;
        private SfListView Docs;
        private Label selItem;

        private Packages.ClaimsForm<ClaimForm> ClaimData { get; set; }
        public Claims(Packages.ClaimsForm<ClaimForm> claimData = null)
        {
            InitializeComponent();

            // Fields are filled only when claimData passes IsValidObject. With the default null
            // argument, for example from ClearClaimPageFields, the form keeps its bindings and
            // starts empty.
            if (claimData.IsValidObject())
            {
                ClaimData = claimData;
                FullName.Text = ClaimData.personName;
                PhoneNumber.Text = ClaimData.personTel;
                Email.Text = ClaimData.personEmail;
                ((Entry)RegNo.Children[1]).Text = ClaimData.vehRegNo;
                ProductPicker.SelectedItem = ClaimData.productName;
                Startdate.Date = ClaimData.claimDate;

                BoundDocs(ClaimData.Files);
            }
        }

        public Action OnCancelSignUpPage { get; set; }

        /// <summary>
        /// Builds the whole view in code. Every field read by the constructor and the handlers
        /// (FullName, RegNo, ProductPicker, Startdate, Docs and so on) is assigned here, so this
        /// must run before anything else touches them.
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
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) }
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
            Docs.SetBinding(SfListView.SelectedItemProperty, "SelectedItem");
            Docs.ItemTemplate = new DataTemplate(LoadDataTemplate);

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


        private async void ProductLabel_OnFocused(object sender, FocusEventArgs e)
        {

            // The checks run in a fixed order: app availability, permission, network, device
            // registration. The picker opens only when all of them pass, and the first failure
            // shows its alert and stops.
            if (!SessionDB.App_Available)
            {
                await UserDialogs.Instance.AlertAsync("App not available on " + SessionDB.Platform + " " + SessionDB.OSVersion, Texts.Alert, Texts.OK);
                return;
            }
            else
            {
                if (!BulkEnrolServ.determinePerssion())
                {
                    await UserDialogs.Instance.AlertAsync(Texts.noSMSPermission, Texts.Alert, Texts.OK);
                    return;
                }
            }

            if (!ConnectionServ.IsConnectedToNetwork())
            {
                await UserDialogs.Instance.AlertAsync(Texts.NoInternet, Texts.Alert, Texts.OK);
                return;
            }

            bool isRegistered = await OnBoardingService.RegistrationStatus();

            if (!isRegistered)
            {
                await UserDialogs.Instance.AlertAsync(Texts.PleaseRegisterDevice);
                return;
            }

            ProductPicker.IsOpen = true;
        }

        private void ProductPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            ClaimsViewModel claimsViewModel = GetBindingContext<ClaimsViewModel>(this);

            // Only ClaimsOpenProdSubModel values are accepted. The cover type code is written both
            // to the claim and to the view model so the two stay in step.
            if (e.NewValue is ClaimsOpenProdSubModel val)
            {
                claimsViewModel.Claim.productCode = val.COVER_TYPE_CODE;
                claimsViewModel.productCode = val.COVER_TYPE_CODE;
            }
        }

        private void ProductCancel_OnClicked(object sender, EventArgs e)
        {
            ProductPicker.IsOpen = false;
            // Cancel clears the selection on both pickers' displayed values, so no product shows
            // as chosen on either platform.
            iOSProductPicker.SelectedIndex = -1;
            ProductLabel.Text = "";
        }

        private void ProductOk_OnClicked(object sender, EventArgs e)
        {
            ProductPicker.IsOpen = false;

            // The label shows SUBCLASS_NAME, while the bound claim holds COVER_TYPE_CODE from the
            // selection handler.
            if (ProductPicker.SelectedItem != null && ProductPicker.SelectedItem is ClaimsOpenProdSubModel val)
            {
                ProductLabel.Text = val.SUBCLASS_NAME;
            }
        }

        /// <summary>
        /// Uses the same gate sequence as ProductLabel_OnFocused before opening the date picker.
        /// </summary>
        private async void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            if (!SessionDB.App_Available)
            {
                await UserDialogs.Instance.AlertAsync("App not available on " + SessionDB.Platform + " " + SessionDB.OSVersion, Texts.Alert, Texts.OK);
                return;
            }
            else
            {
                if (!BulkEnrolServ.determinePerssion())
                {
                    await UserDialogs.Instance.AlertAsync(Texts.noSMSPermission, Texts.Alert, Texts.OK);
                    return;
                }
            }

            if (!ConnectionServ.IsConnectedToNetwork())
            {
                await UserDialogs.Instance.AlertAsync(Texts.NoInternet, Texts.Alert, Texts.OK);
                return;
            }

            bool isRegistered = await OnBoardingService.RegistrationStatus();

            if (!isRegistered)
            {
                await UserDialogs.Instance.AlertAsync(Texts.PleaseRegisterDevice);
                return;
            }

            Startdate.IsOpen = true;
        }

        private void Startdate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            ClaimsViewModel claimsViewModel = (ClaimsViewModel)BindingContext;

            if (e.NewValue != null && e.NewValue is DateTime val)
            {
                claimsViewModel.Claim.claimDate = val;
            }
        }

        private void StartDateCancel_OnClicked(object sender, EventArgs e)
        {
            Startdate.IsOpen = false;
            DpStartLabel.Text = "";
        }

        private void StartDateOk_OnClicked(object sender, EventArgs e)
        {
            Startdate.IsOpen = false;

            // A default DateTime means nothing was picked, so the label keeps its previous text.
            if (Startdate.Date != default)
            {
                // The label uses a short weekday, two-digit day, short month and four-digit year,
                // separated by commas.
                DpStartLabel.Text = Startdate.Date.ToString("ddd, dd MMM, yyyy");
            }

        }

        private async void Docs_OnSelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            var listView = (Syncfusion.ListView.XForms.SfListView)sender;
            var item = (DocumentInfo)listView.SelectedItem;

            if (!ConnectionServ.IsConnectedToNetwork())
            {
                await UserDialogs.Instance.AlertAsync(Texts.NoInternet, Texts.Alert, Texts.OK);
                return;
            }

            try
            {
                UserDialogs.Instance.ShowLoading("", MaskType.Black);

                if (item != null)
                {
                    // Documents that carry a fileServerID already exist on the server and are
                    // revoked there. Documents without one were only picked locally and are
                    // removed from the local lists.
                    if (!string.IsNullOrEmpty(item.fileServerID))
                    {
                        var request = PelneFenMobile.InitiateDocRevocation(item.policyNumber, item.fileServerID);

                        RevokeDocsResponse models =
                            JsonConvert.DeserializeObject<RevokeDocsResponse>(request);

                        if (models != null && models.revokeDocumentAttachmentsResponseModel != null)
                        {
                            // "00" is the only response code handled as a successful revocation;
                            // any other code shows the outer responseMessage.
                            if (models.revokeDocumentAttachmentsResponseModel != null &&
                                models.revokeDocumentAttachmentsResponseModel.responseCode == "00")
                            {
                                UserDialogs.Instance.HideLoading();
                                await UserDialogs.Instance.AlertAsync(models.revokeDocumentAttachmentsResponseModel.responseMessage, Texts.SuccessCaption, Texts.OK);

                                var claimsViewModel = GetBindingContext<ClaimsViewModel>(this);
                                if (claimsViewModel.Files is { })
                                {
                                    var g = claimsViewModel.Files.
                                        Where(x => x.fileServerID == item.fileServerID);

                                    // Matches are found by fileServerID in the view model's Files,
                                    // and those same objects are removed from
                                    // SessionDB.ClaimsForm.Files.
                                    foreach (var documentInfo in g)
                                    {
                                        SessionDB.ClaimsForm.Files.Remove(documentInfo);
                                    }
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                await UserDialogs.Instance.AlertAsync(models.responseMessage, Texts.Oops2, Texts.OK);
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            await UserDialogs.Instance.AlertAsync("Invalid Response", Texts.Alert, Texts.OK);
                        }
                    }
                    else
                    {
                        var best = new DocumentsViewModel();
                        best.DeleteFileAsync(item);

                        // claimNewResults is matched by filename, not by reference, because it may
                        // hold DocumentInfo objects other than the ones bound to the list.
                        if (claimNewResults.Count > 0)
                        {
                            var deletedDoc = claimNewResults.FirstOrDefault(objDocumentInfo =>
                                            objDocumentInfo.filename == item.filename);

                            if (deletedDoc != null)
                            {
                                claimNewResults.Remove(deletedDoc);
                            }
                        }

                        var claimsViewModel = GetBindingContext<ClaimsViewModel>(this);
                        if (claimsViewModel.Files is { })
                        {
                            claimsViewModel.Files.Remove(item);
                        }

                        UserDialogs.Instance.HideLoading();

                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();

                    await UserDialogs.Instance.AlertAsync(Texts.NoItemSelected, Texts.Alert, Texts.OK);
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }


            // This runs after every branch, including the catch, so an empty selection always
            // produces the alert.
            if (Docs.SelectedIndex == -1)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _ = UserDialogs.Instance.AlertAsync(Texts.NoItemSelected, Texts.Alert, Texts.OK);
                });
            }

        }

        private async void Xtap_OnTapped(object sender, EventArgs e)
        {
            await UserDialogs.Instance.AlertAsync("yea", Texts.Alert, Texts.OK);
        }

        private async void MyClaims_OnTapped(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;

            // Taps from a layout whose StyleId is "Saving" are ignored; every other layout opens
            // the claims list popup.
            if (!"Saving".Equals(stackLayout.StyleId))
            {
                PageLoader.IsOpenID = "65";
                var AccviewClaimsview = new PERViewClaims();
                await PopupNavigation.Instance.PushAsync(AccviewClaimsview);
            }
        }

        private async void btnSave_OnClicked(object sender, EventArgs e)
        {

            try
            {
                UserDialogs.Instance.ShowLoading("", MaskType.Black);

                var serviceType = ((StackLayout)sender).StyleId;
                var ct = new CancellationTokenSource();
                var claimsViewModel = GetBindingContext<ClaimsViewModel>(this);

                ClaimsValidator claimsValidator = new ClaimsValidator();
                // The two branches differ only in which of phoneNumber and fullAddress is flagged
                // true in the payload.
                if (OnlinePolicy.Equals(serviceType))
                {
                    Dictionary<string, bool> validatorPayload = new Dictionary<string, bool>()
                    {
                        { "phoneNumber", true },
                        { "fullAddress", false }
                    };

                    Thread.Sleep(1000);

                    claimsValidator.OnlinePolicyRules(validatorPayload);
                }
                else
                {
                    Dictionary<string, bool> validatorPayload = new Dictionary<string, bool>()
                    {
                        { "phoneNumber", false },
                        { "fullAddress", true }
                    };

                    Thread.Sleep(1000);

                    claimsValidator.OnlinePolicyRules(validatorPayload);
                }

                // Validation runs only the OnlinePolicy rule set, whatever branch configured the
                // rules.
                ValidationResult results = await claimsValidator.ValidateAsync(claimsViewModel.Claim,
                options => options.IncludeRuleSets(OnlinePolicy));

                if (results.IsValid)
                {
                    PageLoader.IsOpenID = "63";
                    var service = new ClaimsService();
                    // The service is called only when validation passes. The loading overlay is
                    // hidden before any result alert is shown.
                    var claimsResult = await service.Claim((ClaimsFormRequest)sender, claimsViewModel.Claim, claimsViewModel.Files, ct);

                    UserDialogs.Instance.HideLoading();

                    switch (claimsResult.Status)
                    {
                        case ClaimsResult.Success:
                        case ClaimsResult.Handled:
                            {
                                // A non-empty claim number gets the submitted message; Success and
                                // Handled without a number fall back to the server message.
                                if (!string.IsNullOrEmpty(claimsResult.ClaimNum))
                                {
                                    await UserDialogs.Instance.AlertAsync(
                                        $"{Texts.ClaimSubmitted} \n {Texts.ClaimNumber} { claimsResult.ClaimNum}", "Claims", Texts.OK);
                                }
                                else
                                {
                                    await UserDialogs.Instance.AlertAsync(
                                        claimsResult.Message, "Claims", Texts.OK);
                                }
                            }
                            break;
                        case ClaimsResult.Failed:
                            {
                                await UserDialogs.Instance.AlertAsync(
                                    claimsResult.Message, Texts.Oops, Texts.OK);
                            }
                            break;
                        case ClaimsResult.TimeoutError:
                            {
                                await UserDialogs.Instance.AlertAsync(Texts.TimeoutError, Texts.Oops, Texts.OK);
                            }
                            break;
                        case ClaimsResult.UnknownError:
                            {
                                await UserDialogs.Instance.AlertAsync(Texts.UnknownError, Texts.Oops, Texts.OK);
                            }
                            break;
                        default:
                            break;
                    }
                }

                else
                {
                    UserDialogs.Instance.HideLoading();

                    string errors = string.Empty;
                    // Error messages are joined in the order the validator reports them.
                    foreach (ValidationFailure validationFailure in results.Errors)
                    {
                        errors += validationFailure.ErrorMessage;
                    }

                    await UserDialogs.Instance.AlertAsync(errors, Texts.Oops, Texts.OK);
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }

        }

        private async void AttachFile_OnTapped(object sender, EventArgs e)
        {
            // Only these extensions can be picked. The stored type is the extension without its
            // dot, so "scan.pdf" gives "pdf".
            var request = new FilePickerRequest(limitFilesTo: new[] { "pdf", "png", "jpg", "doc", "docx", "csv", "xlsx" });
            FilePickerResult results = await CrossFilePicker.Current.PickFile(request);

            if (results is null)
                return;
            else
            {
                // On the first pick the collection is seeded from whatever Docs already shows, so
                // earlier documents stay in the list alongside the new one.
                if (ClaimDocs is null)
                {
                    List<DocumentInfo> arrangeDocumentInfos = new List<DocumentInfo>();

                    if (Docs != null)
                    {
                        foreach (var docItem in Docs.ItemsSource)
                        {
                            var docResult = docItem as DocumentInfo;
                            arrangeDocumentInfos.Add(docResult);

                        }
                    }

                    // The path is added only if the file exists; otherwise the list is rebuilt
                    // from the existing items alone.
                    if (File.Exists(results.FilePath))
                        arrangeDocumentInfos.Add(new DocumentInfo()
                        {
                            filename = results.FilePath,
                            type = Path.GetExtension(results.FilePath).Replace(".", string.Empty),
                        });

                    claimNewResults = arrangeDocumentInfos;

                    ClaimDocs = new ObservableCollection<DocumentInfo>(arrangeDocumentInfos);

                    // ItemsSource is set to null before reassigning so the list view rebinds even
                    // when the same collection instance is set again.
                    Docs.ItemsSource = null;

                    Docs.ItemsSource = ClaimDocs;

                    ClaimDocs.Clear();
                }
                else
                {
                    if (File.Exists(results.FilePath))
                        ClaimDocs?.Add(new DocumentInfo()
                        {
                            filename = results.FilePath,
                            type = Path.GetExtension(results.FilePath).Replace(".", string.Empty),
                        });

                    // claimNewResults is refreshed with a copy so it keeps the picked documents
                    // independent of ClaimDocs.
                    claimNewResults = ClaimDocs.ToList();

                    Docs.ItemsSource = null;

                    Docs.ItemsSource = ClaimDocs;

                    ClaimDocs.Clear();
                }
            }
        }


        // Clear fields and reloads the page
        private static void ClearClaimPageFields(ContentView parentViewElement)
        {
            // The page is rebuilt from a fresh Claims with no claim data. Only its content tree is
            // reused; the new instance itself is dropped.
            var claimsView = new Claims();
            AbsoluteLayout mainGrid = (AbsoluteLayout)claimsView.Content;

            AddHomeRedirect(mainGrid);

            // The two platforms swap the page differently. On iOS the matching Claims view gets
            // the new tree as its Content. On Android the children of each StackLayout under its
            // content are replaced.
            if (Device.RuntimePlatform == Device.iOS)
            {
                foreach (View c in parentViewElement.Content.LogicalChildren.Cast<View>())
                {
                    if (c is Claims)
                    {
                        var claimsWindow = (Claims)c;
                        claimsWindow.Content = mainGrid;

                        _ = new ServicesViewModel();
                        // Menu index 2 is sent so the menu selection follows the reload; receivers
                        // of RESPONSIVE_SELECTED_MENU depend on this value.
                        MessagingCenter.Send<object, int>(App.Current, Constants.RESPONSIVE_SELECTED_MENU, 2);

                        break;
                    }
                }
            }
            else
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    Content content = null;
                    foreach (ContentView c in parentViewElement.Content.LogicalChildren.Cast<ContentView>())
                    {
                        if (c is Claims)
                        {
                            foreach (View root in c.Content.LogicalChildren.Cast<View>())
                            {
                                if (root is StackLayout content1)
                                {
                                    content1.Children.Clear();
                                    content1.Children.Add(mainGrid);
                                }
                            }

                            _ = new ServicesViewModel();
                            MessagingCenter.Send<object, int>(App.Current, Constants.RESPONSIVE_SELECTED_MENU, 2);

                            MessagingCenter.Send<object, Content>(App.Current, "MENU_BACK_BUTTON_CLICK", content);

                            break;
                        }
                    }
                }
            }
        }

        //Adds a back to home automatically for android and iOS
        private static void AddHomeRedirect(AbsoluteLayout mainGrid)
        {
            // A new redirect view is created on every call, so each rebuilt page gets its own
            // instance rather than sharing one element between two parents.
            View redirectView = new ServicesViewModel().RedirectOption();

            // Adding redirectView on top each time the pager is viewed again
            for (int i = 0; i < mainGrid.Children.Count; i++)
            {
                // Only the frame whose StyleId is "MainFrame" is searched. Renaming that StyleId
                // in InitializeComponent silently stops the redirect from being added.
                if (mainGrid.Children[i] is Frame value && value.StyleId.Equals("MainFrame"))
                {
                    for (int j = 0; j < value.Content.LogicalChildren.Count; j++)
                    {
                        // Children are walked in order, and the walk stops at the first Grid. The
                        // redirect is inserted at position 0 of every StackLayout met before that
                        // point.
                        if (value.Content.LogicalChildren[j] is Grid cont)
                        {
                            break;
                        }
                        else
                        {
                            if (value.Content.LogicalChildren[j] is StackLayout layout)
                            {
                                layout.Children.Insert(0, redirectView);
                            }
                        }
                    }
                }
            }
        }
    }
}
