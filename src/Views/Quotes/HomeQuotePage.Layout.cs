/*
 * Builds the home owners quote form in code. It registers named styles, then adds bound entries,
 * two dialog pickers with Cancel/Ok footers, two date pickers, hidden insured-value sections and
 * Back/Continue buttons.
 */
using System;
using PelneFen.CustomControls;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;

namespace PelneFen.Views.Quotes
{
    public partial class HomeQuotePage : ContentPage
    {
        private FormEntry CurrencyLabel;
        private SfPicker CurrencyPicker;
        private Button CurrCancel;
        private Button CurrOk;
        private FormEntry CoverLabel;
        private SfPicker CoverPicker;
        private Button CoverCancel;
        private Button CoverOk;
        private FormEntry DpStartLabel;
        private DatePicker StartDate;
        private FormEntry DpEndLabel;
        private DatePicker EndDate;
        private StackLayout BuildingValue;
        private StackLayout ContentValue;
        private StackLayout PublicLiabilityValue;
        private StackLayout PaValue;
        private StackLayout Rent;
        private Button btnBack;

        /// <summary>
        /// Grid.SetRow places rows, so the cover row shows in row 6, below both dates, though it is
        /// added before them.
        /// </summary>
        private void InitializeComponent()
        {
            var darkText = Color.FromHex("#333");
            var brandRed = Color.FromHex("#ed2b27");
            var mutedGrey = Color.FromHex("#807575");

            var resources = new ResourceDictionary();
            resources.Add("FormLabel", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = darkText },
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 20, 0, 0) }
                }
            });
            resources.Add("FormEntry", new Style(typeof(FormEntry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontSizeProperty, Value = 14d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 20, 0) },
                    new Setter { Property = Entry.TextColorProperty, Value = darkText },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.LightGray }
                }
            });
            resources.Add("FormDatePicker", new Style(typeof(FormDatePicker))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 20, 0) },
                    new Setter { Property = DatePicker.FontSizeProperty, Value = 14d },
                    new Setter { Property = DatePicker.TextColorProperty, Value = darkText }
                }
            });
            resources.Add("ProductLabel", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = brandRed },
                    new Setter { Property = Label.FontSizeProperty, Value = 20d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, -3) }
                }
            });
            resources.Add("BVStyle", new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = brandRed },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 3d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 10d }
                }
            });
            resources.Add("BackButton", new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.TextColorProperty, Value = brandRed },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White },
                    new Setter { Property = Button.BorderColorProperty, Value = brandRed },
                    new Setter { Property = Button.BorderWidthProperty, Value = 2d },
                    new Setter { Property = Button.TextProperty, Value = "Quote" },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 10, 0) },
                    new Setter { Property = Button.CornerRadiusProperty, Value = 4 }
                }
            });
            resources.Add("ContinueButton", new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.TextColorProperty, Value = Color.White },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = mutedGrey },
                    new Setter { Property = Button.TextProperty, Value = "More" },
                    new Setter { Property = Button.CornerRadiusProperty, Value = 4 }
                }
            });
            resources.Add("FormPicker", new Style(typeof(Picker))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 20, 0) },
                    new Setter { Property = Picker.FontSizeProperty, Value = 14d },
                    new Setter { Property = Picker.TextColorProperty, Value = darkText }
                }
            });
            resources.Add("SfPicker", new Style(typeof(SfPicker))
            {
                Setters =
                {
                    new Setter { Property = SfPicker.PickerModeProperty, Value = PickerMode.Dialog },
                    new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d },
                    new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d },
                    new Setter { Property = SfPicker.ShowHeaderProperty, Value = true },
                    new Setter { Property = SfPicker.ShowFooterProperty, Value = true },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = SfPicker.HeaderBackgroundColorProperty, Value = mutedGrey },
                    new Setter { Property = SfPicker.SelectedItemTextColorProperty, Value = brandRed }
                }
            });
            resources.Add("SfDatePicker", new Style(typeof(CustomPolicyDatePicker))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d },
                    new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d },
                    new Setter { Property = SfPicker.PickerModeProperty, Value = PickerMode.Dialog },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center }
                }
            });
            Resources = resources;

            var formLabelStyle = (Style)resources["FormLabel"];
            var formEntryStyle = (Style)resources["FormEntry"];
            var sfPickerStyle = (Style)resources["SfPicker"];

            // Header with product title and accent bar
            var headerGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(45) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            var accentBar = new BoxView { Style = (Style)resources["BVStyle"] };
            Grid.SetColumn(accentBar, 0);
            headerGrid.Children.Add(accentBar);

            var header = new StackLayout
            {
                Margin = new Thickness(20, 15, 0, 0),
                HeightRequest = 40,
                Children =
                {
                    new Label { Style = (Style)resources["ProductLabel"], Text = "Home Owners Quote" },
                    headerGrid
                }
            };

            var formGrid = new Grid { RowSpacing = 0 };
            for (var i = 0; i < 7; i++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });
            }

            // Name
            var nameEntry = new FormEntry { Style = formEntryStyle, Placeholder = "Enter your name" };
            nameEntry.SetBinding(Entry.TextProperty, "HomePremium.fullName");
            var nameRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Name" }, nameEntry }
            };
            Grid.SetRow(nameRow, 0);
            formGrid.Children.Add(nameRow);

            // Phone number
            var phoneEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter your phone number" };
            phoneEntry.SetBinding(Entry.TextProperty, "HomePremium.phoneNumber");
            var phoneRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Phone number" }, phoneEntry }
            };
            Grid.SetRow(phoneRow, 1);
            formGrid.Children.Add(phoneRow);

            // Email
            var emailEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Email, Placeholder = "Enter your email" };
            emailEntry.SetBinding(Entry.TextProperty, "HomePremium.email");
            var emailRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Email Address" }, emailEntry }
            };
            Grid.SetRow(emailRow, 2);
            formGrid.Children.Add(emailRow);

            // Currency
            CurrencyLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select currency" };
            CurrencyLabel.Focused += CurrencyLabel_OnFocused;
            CurrencyLabel.SetBinding(Entry.TextProperty, "HomePremium.currencyCode");

            CurrencyPicker = new SfPicker { HeaderText = "Currency" };
            CurrencyPicker.SetBinding(SfPicker.ItemsSourceProperty, "Currencies");
            CurrencyPicker.Style = sfPickerStyle;
            CurrencyPicker.SelectionChanged += CurrencyPicker_OnSelectionChanged;

            CurrCancel = new Button { Text = "Cancel", TextColor = mutedGrey, Margin = new Thickness(100, 0, 10, 0), BackgroundColor = Color.White };
            CurrCancel.Clicked += CurrCancel_OnClicked;
            CurrOk = new Button { Text = "Ok", TextColor = mutedGrey, BackgroundColor = Color.White };
            CurrOk.Clicked += CurrOk_OnClicked;
            CurrencyPicker.FooterView = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { CurrCancel, CurrOk }
            };

            var currencyRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Currency" }, CurrencyLabel, CurrencyPicker }
            };
            Grid.SetRow(currencyRow, 3);
            formGrid.Children.Add(currencyRow);

            // Cover type
            CoverLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Choose the policy" };
            CoverLabel.Focused += CoverLabel_OnFocused;
            CoverLabel.SetBinding(Entry.TextProperty, "HomePremium.coverCode");

            CoverPicker = new SfPicker { HeaderText = "Select Cover" };
            CoverPicker.SetBinding(SfPicker.ItemsSourceProperty, "Covers");
            CoverPicker.Style = sfPickerStyle;
            CoverPicker.SelectionChanged += CoverPicker_OnSelectionChanged;

            CoverCancel = new Button { Text = "Cancel", TextColor = mutedGrey, Margin = new Thickness(100, 0, 10, 0), BackgroundColor = Color.White };
            CoverCancel.Clicked += CoverCancel_OnClicked;
            CoverOk = new Button { Text = "Ok", TextColor = mutedGrey, BackgroundColor = Color.White };
            CoverOk.Clicked += CoverOk_OnClicked;
            CoverPicker.FooterView = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { CoverCancel, CoverOk }
            };

            var coverRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Cover Type" }, CoverLabel, CoverPicker }
            };
            Grid.SetRow(coverRow, 6);
            formGrid.Children.Add(coverRow);

            // Start date
            DpStartLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select date" };
            DpStartLabel.Focused += DpLabel_OnFocused;
            StartDate = new DatePicker { IsEnabled = true, IsVisible = true };
            StartDate.DateSelected += StartDate_OnDateSelected;
            StartDate.Unfocused += StartDate_OnUnfocused;
            StartDate.SetBinding(DatePicker.DateProperty, "HomePremium.startDate");
            var startDateRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "Start Date" }, DpStartLabel, StartDate }
            };
            Grid.SetRow(startDateRow, 4);
            formGrid.Children.Add(startDateRow);

            // End date
            DpEndLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select date" };
            DpEndLabel.Focused += DpEndLabel_OnFocused;
            EndDate = new DatePicker { IsEnabled = true, IsVisible = true };
            EndDate.DateSelected += EndDate_OnDateSelected;
            EndDate.Unfocused += EndDate_OnUnfocused;
            EndDate.SetBinding(DatePicker.DateProperty, "HomePremium.endDate");
            var endDateRow = new StackLayout
            {
                Children = { new Label { Style = formLabelStyle, Text = "End Date" }, DpEndLabel, EndDate }
            };
            Grid.SetRow(endDateRow, 5);
            formGrid.Children.Add(endDateRow);

            var formLayout = new StackLayout();
            formLayout.Children.Add(formGrid);

            // Insured values, hidden until a cover is chosen
            var buildingEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter the building's value" };
            buildingEntry.SetBinding(Entry.TextProperty, "HomePremium.buildingSi");
            BuildingValue = new StackLayout
            {
                IsVisible = false,
                Children = { new Label { Style = formLabelStyle, Text = "Building Value" }, buildingEntry }
            };
            Grid.SetRow(BuildingValue, 7);
            formLayout.Children.Add(BuildingValue);

            var contentEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter the content value" };
            contentEntry.SetBinding(Entry.TextProperty, "HomePremium.contentSi");
            ContentValue = new StackLayout
            {
                IsVisible = false,
                Children = { new Label { Style = formLabelStyle, Text = "Content Value" }, contentEntry }
            };
            Grid.SetRow(ContentValue, 8);
            formLayout.Children.Add(ContentValue);

            var liabilityEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter the public liability value" };
            liabilityEntry.SetBinding(Entry.TextProperty, "HomePremium.plSi");
            PublicLiabilityValue = new StackLayout
            {
                IsVisible = false,
                Children = { new Label { Style = formLabelStyle, Text = "Public Liability Value" }, liabilityEntry }
            };
            Grid.SetRow(PublicLiabilityValue, 9);
            formLayout.Children.Add(PublicLiabilityValue);

            var accidentEntry = new FormEntry { Style = formEntryStyle, Keyboard = Keyboard.Numeric, Placeholder = "Enter the prsonal accident value" };
            accidentEntry.SetBinding(Entry.TextProperty, "HomePremium.paSi");
            PaValue = new StackLayout
            {
                IsVisible = false,
                Children = { new Label { Style = formLabelStyle, Text = "Personal Accident Value" }, accidentEntry }
            };
            Grid.SetRow(PaValue, 10);
            formLayout.Children.Add(PaValue);

            var rentValue = new Label { Margin = new Thickness(20, 0, 0, 0) };
            rentValue.SetBinding(Label.TextProperty, "HomePremium.rentSi");
            Rent = new StackLayout
            {
                IsVisible = false,
                Children = { new Label { Style = formLabelStyle, Text = "Rent" }, rentValue }
            };
            Grid.SetRow(Rent, 11);
            formLayout.Children.Add(Rent);

            // Navigation buttons
            var buttonGrid = new Grid
            {
                Margin = new Thickness(20),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            btnBack = new Button { Style = (Style)resources["BackButton"], Text = "Back" };
            Grid.SetColumn(btnBack, 0);
            btnBack.Clicked += BtnBack_OnClicked;
            buttonGrid.Children.Add(btnBack);

            var continueButton = new Button { Style = (Style)resources["ContinueButton"], Text = "Continue" };
            Grid.SetColumn(continueButton, 1);
            continueButton.SetBinding(Button.CommandProperty, "HomeQuoteCommand");
            buttonGrid.Children.Add(continueButton);

            var buttonRow = new StackLayout { Children = { buttonGrid } };
            Grid.SetRow(buttonRow, 12);
            formLayout.Children.Add(buttonRow);

            var scrollView = new ScrollView { Content = formLayout };

            var contentView = new ContentView
            {
                BackgroundColor = Color.White,
                Content = new StackLayout { Children = { header, scrollView } }
            };

            Content = new StackLayout { Children = { contentView } };
        }
    }
}
