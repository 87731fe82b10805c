/*
 * Builds the travel quote form in code and assigns it as the page content. Named styles go into
 * the page Resources, then a nine-row grid of label and entry pairs is bound to TravelPremium
 * paths on the binding context. Currency and country each pair an entry with a hidden Picker and a
 * dialog SfPicker that has its own Cancel and Ok footer.
 */
using PelneFen.CustomControls;
using PelneFen.ViewModels;
using Syncfusion.SfPicker.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelQuotePage : ContentPage
    {
        private FormEntry OccupationLabel;
        private FormEntry CurrencyLabel;
        private Picker iOSCurrencyPicker;
        private SfPicker CurrencyPicker;
        private Button CurrCancel;
        private Button CurrOk;
        private FormEntry DestCountryLabel;
        private Picker iOSCountryPicker;
        private SfPicker DestCountryPicker;
        private Button DestCountryCancel;
        private Button DestCountryOk;
        private FormEntry DpStartLabel;
        private DatePicker StartDate;
        private FormEntry DpEndLabel;
        private DatePicker EndDate;
        private Button btnBack;

        /// <summary>
        /// Assigns every field the handlers below read, so it must run before any of them fire.
        /// </summary>
        private void InitializeComponent()
        {
            var darkText = Color.FromHex("#333");
            var accent = Color.FromHex("#ed2b27");
            var grey = Color.FromHex("#807575");
            var sideMargin = new Thickness(20, 0, 20, 0);

            var formLabelStyle = new Style(typeof(Label));
            formLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = darkText });
            formLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            formLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            formLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 20, 0, 0) });

            var formEntryStyle = new Style(typeof(FormEntry));
            formEntryStyle.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 14d });
            formEntryStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = sideMargin });
            formEntryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = darkText });
            formEntryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.LightGray });

            var formDatePickerStyle = new Style(typeof(FormDatePicker));
            formDatePickerStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = sideMargin });
            formDatePickerStyle.Setters.Add(new Setter { Property = DatePicker.FontSizeProperty, Value = 14d });
            formDatePickerStyle.Setters.Add(new Setter { Property = DatePicker.TextColorProperty, Value = darkText });

            var productLabelStyle = new Style(typeof(Label));
            productLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = accent });
            productLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            productLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            productLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, -3) });

            var boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = accent });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 3d });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 10d });

            var backButtonStyle = new Style(typeof(Button));
            backButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = accent });
            backButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            backButtonStyle.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = accent });
            backButtonStyle.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 2d });
            backButtonStyle.Setters.Add(new Setter { Property = Button.TextProperty, Value = "Quote" });
            backButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 10, 0) });
            backButtonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 4 });

            var continueButtonStyle = new Style(typeof(Button));
            continueButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            continueButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = grey });
            continueButtonStyle.Setters.Add(new Setter { Property = Button.TextProperty, Value = "More" });
            continueButtonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 4 });

            var formPickerStyle = new Style(typeof(Picker));
            formPickerStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = sideMargin });
            formPickerStyle.Setters.Add(new Setter { Property = Picker.FontSizeProperty, Value = 14d });
            formPickerStyle.Setters.Add(new Setter { Property = Picker.TextColorProperty, Value = darkText });

            var sfPickerStyle = new Style(typeof(SfPicker));
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerModeProperty, Value = PickerMode.Dialog });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.ShowHeaderProperty, Value = true });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.ShowFooterProperty, Value = true });
            sfPickerStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.HeaderBackgroundColorProperty, Value = grey });
            sfPickerStyle.Setters.Add(new Setter { Property = SfPicker.SelectedItemTextColorProperty, Value = accent });

            var sfDatePickerStyle = new Style(typeof(CustomPolicyDatePicker));
            sfDatePickerStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            sfDatePickerStyle.Setters.Add(new Setter { Property = SfPicker.ColumnHeaderHeightProperty, Value = 40d });
            sfDatePickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerWidthProperty, Value = 300d });
            sfDatePickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerHeightProperty, Value = 300d });
            sfDatePickerStyle.Setters.Add(new Setter { Property = SfPicker.PickerModeProperty, Value = PickerMode.Dialog });
            sfDatePickerStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });

            var datePickerStyle = new Style(typeof(DatePicker));
            datePickerStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = sideMargin });

            var iOSPickerStyle = new Style(typeof(Picker));
            iOSPickerStyle.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            iOSPickerStyle.Setters.Add(new Setter { Property = Picker.FontSizeProperty, Value = 14d });
            iOSPickerStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = sideMargin });

            Resources = new ResourceDictionary();
            Resources.Add("FormLabel", formLabelStyle);
            Resources.Add("FormEntry", formEntryStyle);
            Resources.Add("FormDatePicker", formDatePickerStyle);
            Resources.Add("ProductLabel", productLabelStyle);
            Resources.Add("BVStyle", boxViewStyle);
            Resources.Add("BackButton", backButtonStyle);
            Resources.Add("ContinueButton", continueButtonStyle);
            Resources.Add("FormPicker", formPickerStyle);
            Resources.Add("SfPicker", sfPickerStyle);
            Resources.Add("SfDatePicker", sfDatePickerStyle);
            Resources.Add("DatePickerStyle", datePickerStyle);
            Resources.Add("iOSPicker", iOSPickerStyle);

            // Header
            var header = new StackLayout { Margin = new Thickness(20, 15, 0, 0), HeightRequest = 40 };
            header.Children.Add(new Label { Style = productLabelStyle, Text = "Travel Quote" });
            var underlineGrid = new Grid();
            underlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
            underlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var underline = new BoxView { Style = boxViewStyle };
            Grid.SetColumn(underline, 0);
            underlineGrid.Children.Add(underline);
            header.Children.Add(underlineGrid);

            // Form
            var formGrid = new Grid { RowSpacing = 0 };
            for (int i = 0; i < 9; i++)
                formGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });

            var nameRow = new StackLayout();
            Grid.SetRow(nameRow, 0);
            nameRow.Children.Add(new Label { Style = formLabelStyle, Text = "Name" });
            var nameEntry = new FormEntry { Style = formEntryStyle, Placeholder = "Enter your name" };
            nameEntry.SetBinding(Entry.TextProperty, "TravelPremium.fullName");
            nameRow.Children.Add(nameEntry);
            formGrid.Children.Add(nameRow);

            var phoneRow = new StackLayout();
            Grid.SetRow(phoneRow, 1);
            phoneRow.Children.Add(new Label { Style = formLabelStyle, Text = "Phone number" });
            var phoneEntry = new FormEntry { Style = formEntryStyle, Placeholder = "Enter your phone number", Keyboard = Keyboard.Numeric };
            phoneEntry.SetBinding(Entry.TextProperty, "TravelPremium.phone");
            phoneRow.Children.Add(phoneEntry);
            formGrid.Children.Add(phoneRow);

            var emailRow = new StackLayout();
            Grid.SetRow(emailRow, 2);
            emailRow.Children.Add(new Label { Style = formLabelStyle, Text = "Email Address" });
            var emailEntry = new FormEntry { Style = formEntryStyle, Placeholder = "Enter your email", Keyboard = Keyboard.Email };
            emailEntry.SetBinding(Entry.TextProperty, "TravelPremium.email");
            emailRow.Children.Add(emailEntry);
            formGrid.Children.Add(emailRow);

            var occupationRow = new StackLayout();
            Grid.SetRow(occupationRow, 3);
            occupationRow.Children.Add(new Label { Style = formLabelStyle, Text = "Occupation" });
            OccupationLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Enter occupation" };
            OccupationLabel.SetBinding(Entry.TextProperty, "TravelPremium.occupation");
            occupationRow.Children.Add(OccupationLabel);
            formGrid.Children.Add(occupationRow);

            var currencyRow = new StackLayout();
            Grid.SetRow(currencyRow, 4);
            currencyRow.Children.Add(new Label { Style = formLabelStyle, Text = "Currency" });
            CurrencyLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select currency" };
            CurrencyLabel.Focused += CurrencyLabel_OnFocused;
            CurrencyLabel.SetBinding(Entry.TextProperty, "TravelPremium.currency");
            currencyRow.Children.Add(CurrencyLabel);
            iOSCurrencyPicker = new Picker { Style = iOSPickerStyle, Title = "Select currency" };
            iOSCurrencyPicker.SetBinding(Picker.SelectedItemProperty, "TravelPremium.currency");
            iOSCurrencyPicker.SetBinding(Picker.ItemsSourceProperty, "Currencies");
            currencyRow.Children.Add(iOSCurrencyPicker);
            CurrencyPicker = new SfPicker { HeaderText = "Currency" };
            CurrencyPicker.SetBinding(SfPicker.ItemsSourceProperty, "Currencies");
            CurrencyPicker.Style = sfPickerStyle;
            CurrencyPicker.SelectionChanged += CurrencyPicker_OnSelectionChanged;
            var currencyFooter = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            CurrCancel = new Button { Text = "Cancel", TextColor = grey, Margin = new Thickness(100, 0, 10, 0), BackgroundColor = Color.White };
            CurrCancel.Clicked += CurrCancel_OnClicked;
            currencyFooter.Children.Add(CurrCancel);
            CurrOk = new Button { Text = "Ok", TextColor = grey, BackgroundColor = Color.White };
            CurrOk.Clicked += CurrOk_OnClicked;
            currencyFooter.Children.Add(CurrOk);
            CurrencyPicker.FooterView = currencyFooter;
            currencyRow.Children.Add(CurrencyPicker);
            formGrid.Children.Add(currencyRow);

            var countryRow = new StackLayout();
            Grid.SetRow(countryRow, 5);
            countryRow.Children.Add(new Label { Style = formLabelStyle, Text = "Country" });
            DestCountryLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select destination" };
            DestCountryLabel.Focused += DestCountryLabel_OnFocused;
            DestCountryLabel.SetBinding(Entry.TextProperty, "TravelPremium.country");
            countryRow.Children.Add(DestCountryLabel);
            iOSCountryPicker = new Picker { Style = iOSPickerStyle };
            iOSCountryPicker.SetBinding(Picker.SelectedItemProperty, "TravelPremium.country");
            iOSCountryPicker.SetBinding(Picker.ItemsSourceProperty, "ListofCountries");
            iOSCountryPicker.Title = "Select destination";
            countryRow.Children.Add(iOSCountryPicker);
            DestCountryPicker = new SfPicker { HeaderText = "Select Destination" };
            DestCountryPicker.SetBinding(SfPicker.ItemsSourceProperty, "ListofCountries");
            DestCountryPicker.Style = sfPickerStyle;
            DestCountryPicker.SelectionChanged += DestCountryPicker_OnSelectionChanged;
            var countryFooter = new StackLayout
            {
                Margin = new Thickness(80, 0, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            DestCountryCancel = new Button { Text = "Cancel", TextColor = grey, Margin = new Thickness(100, 0, 10, 0), BackgroundColor = Color.White };
            DestCountryCancel.Clicked += DestCountryCancel_OnClicked;
            countryFooter.Children.Add(DestCountryCancel);
            DestCountryOk = new Button { Text = "Ok", TextColor = grey, BackgroundColor = Color.White };
            DestCountryOk.Clicked += DestCountryOk_OnClicked;
            countryFooter.Children.Add(DestCountryOk);
            DestCountryPicker.FooterView = countryFooter;
            countryRow.Children.Add(DestCountryPicker);
            formGrid.Children.Add(countryRow);

            var startRow = new StackLayout();
            Grid.SetRow(startRow, 6);
            startRow.Children.Add(new Label { Style = formLabelStyle, Text = "Start Date" });
            DpStartLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select date" };
            DpStartLabel.Focused += DpLabel_OnFocused;
            startRow.Children.Add(DpStartLabel);
            StartDate = new DatePicker { IsEnabled = true, IsVisible = true };
            StartDate.DateSelected += StartDate_OnDateSelected;
            StartDate.Unfocused += StartDate_OnUnfocused;
            StartDate.SetBinding(DatePicker.DateProperty, "TravelPremium.startDate");
            StartDate.Style = datePickerStyle;
            startRow.Children.Add(StartDate);
            formGrid.Children.Add(startRow);

            var endRow = new StackLayout();
            Grid.SetRow(endRow, 7);
            endRow.Children.Add(new Label { Style = formLabelStyle, Text = "End Date" });
            DpEndLabel = new FormEntry { Style = formEntryStyle, Placeholder = "Select date" };
            DpEndLabel.Focused += DpEndLabel_OnFocused;
            endRow.Children.Add(DpEndLabel);
            EndDate = new DatePicker { IsEnabled = true, IsVisible = true };
            EndDate.DateSelected += EndDate_OnDateSelected;
            EndDate.Unfocused += EndDate_OnUnfocused;
            EndDate.SetBinding(DatePicker.DateProperty, "TravelPremium.endDate");
            EndDate.Style = datePickerStyle;
            endRow.Children.Add(EndDate);
            formGrid.Children.Add(endRow);

            var buttonRow = new StackLayout();
            Grid.SetRow(buttonRow, 8);
            var buttonGrid = new Grid
            {
                Margin = new Thickness(20, 20, 20, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            btnBack = new Button { Style = backButtonStyle, Text = "Back" };
            Grid.SetColumn(btnBack, 0);
            btnBack.Clicked += BtnBack_OnClicked;
            buttonGrid.Children.Add(btnBack);
            var continueButton = new Button { Style = continueButtonStyle, Text = "Continue" };
            Grid.SetColumn(continueButton, 1);
            continueButton.SetBinding(Button.CommandProperty, "TravelQuoteCommand");
            buttonGrid.Children.Add(continueButton);
            buttonRow.Children.Add(buttonGrid);
            formGrid.Children.Add(buttonRow);

            var formContainer = new StackLayout();
            formContainer.Children.Add(formGrid);
            var scrollView = new ScrollView { Content = formContainer };

            var body = new StackLayout();
            body.Children.Add(header);
            body.Children.Add(scrollView);

            var contentView = new ContentView { BackgroundColor = Color.White, Content = body };

            var root = new StackLayout();
            root.Children.Add(contentView);
            Content = root;
        }

        void StartDate_OnFocused(object sender, FocusEventArgs e)
        {
            // The format zero-pads day and month, so day 5 of month 3 begins with 05 and then 03,
            // followed by the four-digit year.
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy");
        }

        void EndDate_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy");
        }
    }
}
