/*
 * Builds and shows modal message popups for the app's login, registration, password, payment,
 * claims, profile and update flows, each one from a single public method on a Syncfusion
 * SfPopupLayout. Every method fills the same per-instance controls: it stacks an image, a bold
 * title label and a body label in contentParent, wraps that stack in a DataTemplate used as the
 * popup content, styles the footer buttons, optionally attaches accept or decline commands, and
 * finally calls Show. The methods append children without clearing them, so each popup needs a
 * fresh instance, which the Instance property returns on every read. Commands that run on a tap
 * can clear settings, log out, open an external address or replace Application.Current.MainPage.
 */
using Syncfusion.XForms.PopupLayout;
using System;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Acr.UserDialogs;
using PelneFen.Services;
using PelneFen.Views;
using RestSharp;
using Flurl.Http;
using Newtonsoft.Json;

namespace PelneFen.Helpers
{
    /// <summary>
    /// Holds one popup and its controls per instance. The public methods repeat the same build
    /// steps and mostly differ in image file, title, body text, accent colour, height, button
    /// labels and attached commands.
    /// </summary>
    public class PopoutHelper
    {
        /// <summary>
        /// The popup control that every method configures and shows. It is created with the
        /// instance, so each PopoutHelper owns exactly one popup.
        /// </summary>
        private SfPopupLayout popup = new SfPopupLayout();
        private Label headerContent = new Label();
        /// <summary>
        /// Shared image view. Each method sets Source from a bundled file name such as
        /// checkmark.png; the string converts implicitly to a file image source.
        /// </summary>
        private Image image = new Image();
        /// <summary>
        /// Body text of the popup. CustomErrorPopup sets it from its argument; every other method
        /// uses a fixed string.
        /// </summary>
        private Label popupContent = new Label();
        /// <summary>
        /// Bold title shown between the image and the body. LogoutPopup never adds it to the stack,
        /// so that popup has no title.
        /// </summary>
        private Label popupExtraContent = new Label();
        /// <summary>
        /// Vertical stack that holds the image, title and body in the order they are added;
        /// templateView hands it to the popup as its content.
        /// </summary>
        private StackLayout contentParent = new StackLayout();
        private StackLayout headerParent = new StackLayout();
        private StackLayout footerParent = new StackLayout();
        DataTemplate headerTemplateView;
        DataTemplate footerTemplateView;
        /// <summary>
        /// Content template whose factory returns contentParent itself, so the popup displays the
        /// stack already configured by the method rather than a newly built copy.
        /// </summary>
        DataTemplate templateView;
        
        /// <summary>
        /// Expression-bodied property: every read constructs a new PopoutHelper with new controls
        /// and a new popup, so a call such as PopoutHelper.Instance.ErrorPopup() starts from empty
        /// stacks. A kept reference does not get this reset; a second method call on it appends to
        /// the stacks it already filled.
        /// </summary>
        public static PopoutHelper Instance => new PopoutHelper();

        /// <summary>
        /// Shows the failed-login message with sad.png and a single OK button. No AcceptCommand is
        /// attached, so tapping OK runs no app code.
        /// </summary>
        public void LoginErrorPopup()
        {
            // The steps below are the pattern every other method repeats: set the image, space the
            // stack, style title and body, add them, then configure and show the popup.
            image.Source = "sad.png";
            // CenterAndExpand centres the image and lets it take any spare room in the stack, on
            // both axes.
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            // Thickness takes left, top, right, bottom: 10 on the sides and bottom and 0 on top,
            // so the image starts right under the popup header.
            contentParent.Padding = new Thickness(10, 0, 10, 10);
            // Adds 20 units of space beneath the whole stack, outside its padding.
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            // Title label. Its red accent uses the same hex value as AcceptButtonTextColor below,
            // the value shared by the error popups, while success popups use a green one.
            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            // A bottom margin of 10 separates the title from the body text.
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text. No LineBreakMode is set, so the label keeps the Xamarin.Forms
            // default of word wrapping within the stack width.
            popupContent.Text = "Your login was not successful, please check your username and password or sign up if you don't have an account";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            // A bottom margin of 20 on the body adds to the stack margin before the footer.
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            // The order of these Add calls sets the vertical order on screen: image, then title,
            // then body.
            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            // RuntimePlatform is compared with the literal "iOS", the same value as Device.iOS. On
            // Android and any other platform the stack keeps its default background.
            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            // Must be built after the children are added only in the sense that it captures
            // contentParent by reference; any later change to the stack still shows, because the
            // template returns the same object.
            templateView = new DataTemplate(() => { return contentParent; });

            // ShowCloseButton is assigned twice in this block; the later true is the value in
            // effect, so a close button appears in the header.
            popup.PopupView.ShowCloseButton = false;
            // The header is shown with an empty title, so it carries only the close button.
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            // The footer holds the accept button, so it has to be shown for OK to appear.
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            // OneButton shows only the accept button; no decline text or command is set for this
            // popup.
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Fixed height in device-independent units; it does not grow with the amount of body
            // text.
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // The method returns right after Show and does not wait for the user's tap.
            popup.Show(false);
        }

        /// <summary>
        /// Same layout and single OK button as LoginErrorPopup, with error.png and a message about
        /// the verification code. OK runs no app code.
        /// </summary>
        public void VerificationErrorPopup()
        {
            // error.png is the image used by the generic error popups; sad.png appears only in the
            // login and registration failures.
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text, so no server reason can be shown; CustomErrorPopup is the method
            // that takes the body as a parameter.
            popupContent.Text = "Verification was not successful, please request a new code and try again";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            // Same platform check as every popup here: only on iOS does the stack get a white
            // background.
            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 350, the same as the failed-login popup.
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Confirms a new account with a CONTINUE button. It is the only method that changes the
        /// registering flag, and it does so before building anything.
        /// </summary>
        public void RegistrationSuccessPopup()
        {
            // IsRegistering is reset first, so the flag is already false while the popup is
            // visible and stays false even if a later step in this method throws.
            Global.Instance.IsRegistering = false;
            // checkmark.png is the image shared by all the success popups.
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            // The green title colour matches AcceptButtonTextColor below, the success accent used
            // by every success popup.
            popupExtraContent.Text = "Awesome!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed welcome text; the account details themselves are not shown.
            popupContent.Text = "Your account has been successfully created. We are honoured to have you as a customer.";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            // CONTINUE replaces OK here, but with no AcceptCommand tapping it runs no app code.
            popup.PopupView.AcceptButtonText = "CONTINUE";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 300, shorter than the 350 used by the failed-login popup.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Reports a failed sign-up with sad.png and an "Oh no!" title. OK runs no app code.
        /// </summary>
        public void RegistrationErrorPopup()
        {
            image.Source = "sad.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            // The only error title in this class that is not "Oops!" or "Well...".
            popupExtraContent.Text = "Oh no!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Short fixed body; the popup height is 300.
            popupContent.Text = "Your sign up was not successful, please try again";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 300, against 350 for the login failure that shares the sad.png image.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Generic failure popup for callers that have no specific message. The body is fixed and
        /// OK runs no app code.
        /// </summary>
        public void ErrorPopup()
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body, so the cause of the failure never reaches the user through this popup.
            popupContent.Text = "Unfortunately, something went wrong. Please try again";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 300 for this short body.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Same as ErrorPopup except that the body comes from message and the height is 350.
        /// </summary>
        public void CustomErrorPopup(string message)
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // message goes straight into the label. Null or an empty string leaves the body blank
            // while the image, the "Oops!" title and OK still show; a long message wraps, but the
            // popup height stays at 350.
            popupContent.Text = message;
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // The height is fixed regardless of how long message is.
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Generic success confirmation with a green OK button that runs no app code.
        /// </summary>
        public void SuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body; there is no parameter for a custom success message.
            popupContent.Text = "Your request was successful";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 300.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Asks the user to update, with UPDATE and CANCEL buttons. UPDATE opens the store listing
        /// for the current platform; CANCEL runs no app code.
        /// </summary>
        public void UpdatePopup()
        {
            // update.png is used only by this popup.
            image.Source = "update.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            // Title font 22, against 24 in every other title of this class.
            popupExtraContent.Text = "New Update Available!";
            popupExtraContent.FontSize = 22;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#84dbff");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text; unlike the other popups, no bottom margin is set on this label.
            popupContent.Text = "Please update the app for a better experience";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            // Font 14 here; the other body labels use 16.
            popupContent.FontSize = 14;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "UPDATE";
            // Decline text is set because this popup uses TwoButton mode below.
            popup.PopupView.DeclineButtonText = "CANCEL";
            popup.PopupView.ContentTemplate = templateView;
            // TwoButton shows both accept and decline buttons. No DeclineCommand is attached, so
            // CANCEL runs no app code.
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.TwoButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#84dbff");
            // The decline button uses the same dark grey as the body text, while the accept button
            // carries the accent.
            popup.PopupView.PopupStyle.DeclineButtonTextColor = Color.FromHex("#333");
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // Runs on UPDATE and chooses the store page by platform. Device.Android and Device.iOS
            // are the same string constants that RuntimePlatform returns; any other platform falls
            // to default and nothing opens.
            popup.PopupView.AcceptCommand = new Command(() => {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        // Device.OpenUri hands the address to the platform, which opens it outside
                        // this app.
                        Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=mobile.sampleinsurer"));
                        break;
                    case Device.iOS:
                        Device.OpenUri(new Uri("https://itunes.apple.com/us/app/sample-insurer-app/id1000000000?ls=1&mt=8"));
                        break;
                    default:
                        break;
                }
            });

            popup.Show(false);
        }

        /// <summary>
        /// Asks the user to confirm logging out with YES and NO. YES clears settings, logs out and
        /// shows a toast; NO has no command and runs no app code.
        /// </summary>
        public void LogoutPopup()
        {
            image.Source = "door.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;
            // A left margin of 10 on the image is set only in this popup.
            image.Margin = new Thickness(10,0,0,0);

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            // No title label here: only the image and the body are added to the stack.
            popupContent.Text = "Are you sure you want to log out?";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            // No bottom margin is set on this body, so only the stack margin spaces it from the
            // footer.
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "YES";
            popup.PopupView.DeclineButtonText = "NO";
            popup.PopupView.ContentTemplate = templateView;
            // TwoButton mode, so both YES and NO appear in the footer.
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.TwoButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#1aa8ff");
            popup.PopupView.PopupStyle.DeclineButtonTextColor = Color.FromHex("#333");
            // Height 250, the smallest of all these popups; the stack holds two views instead of
            // three.
            popup.PopupView.HeightRequest = 250;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // Runs on YES, strictly in this order: Settings.ClearEverything, then the cast to App
            // and its Logout, then a toast. The cast throws InvalidCastException if
            // Application.Current is not the app's App class; settings are cleared by then, but
            // Logout and the toast do not run.
            popup.PopupView.AcceptCommand = new Command(() => {
                Settings.ClearEverything();
                ((App)Xamarin.Forms.Application.Current).Logout();
                // Toast from Acr.UserDialogs, shown for 2.5 seconds after Logout returns.
                UserDialogs.Instance.Toast("You have been logged out", TimeSpan.FromSeconds(2.5));
            });

            popup.Show(false);
        }

        /// <summary>
        /// Confirms a changed password, then logs the user out from either command, so the next
        /// step is a new login with the new password.
        /// </summary>
        public void ChangePasswordPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // The body asks the user to log in again, which matches the logout both commands
            // perform.
            popupContent.Text = "Your password change was successful. Please login with your new password";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            // OneButton mode: only OK appears, and it runs the logout attached below.
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // The same three steps as the YES command of LogoutPopup: clear settings, call Logout
            // through the App cast, then show the toast.
            popup.PopupView.AcceptCommand = new Command(() => {
                Settings.ClearEverything();
                ((App)Xamarin.Forms.Application.Current).Logout();
                UserDialogs.Instance.Toast("You have been logged out", TimeSpan.FromSeconds(2.5));
            });

            // Decline repeats the accept steps exactly, so either path ends with the user logged
            // out.
            popup.PopupView.DeclineCommand = new Command(() => {
                Settings.ClearEverything();
                ((App)Xamarin.Forms.Application.Current).Logout();
                UserDialogs.Instance.Toast("You have been logged out", TimeSpan.FromSeconds(2.5));
            });

            popup.Show(false);
        }


        /// <summary>
        /// Tells the user that policy details were fetched and a form remains. OK runs no app code,
        /// so the page beneath the popup stays on screen.
        /// </summary>
        public void RenewalSuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Long fixed body; the popup height is 320.
            popupContent.Text = "Your policy details have been fetched. Please complete the form to finish the process";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 320, between the 300 and 350 used elsewhere.
            popup.PopupView.HeightRequest = 320;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Announces the redirect to the payment page with a CONTINUE button. No command is
        /// attached, so CONTINUE runs no app code and this method opens no page itself.
        /// </summary>
        public void CheckoutPopup()
        {
            // cash_hand.png is used only by the two checkout popups.
            image.Source = "cash_hand.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Premium Payment";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            // Title and button share an accent separate from the error and success ones.
            popupExtraContent.TextColor = Color.FromHex("#3f51b5");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // The FINISH button named in this text is not part of this popup, whose only button is
            // CONTINUE.
            popupContent.Text = "You are being redirected to the payment checkout page. Tap the FINISH button below after you successfully COMPLETE and CONFIRM payment";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "CONTINUE";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#3f51b5");
            // Height 350.
            popup.PopupView.HeightRequest = 350;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// For a logged-in user, OK replaces MainPage with a new NavigationPage rooted at a fresh
        /// Dashboard; the pages the user came through are dropped from the back stack. Otherwise
        /// the pop-up just closes and the current page stays.
        /// </summary>
        public void LocationSuccessPopup()
        {
            // Built like the other success popups; only the body, the height of 280 and the accept
            // command differ.
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Your location has been sent successfully. We will be with you as soon as possible";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 280, shared only with ProfileUpdateSuccessPopup.
            popup.PopupView.HeightRequest = 280;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // IsLoggedIn is read when OK is tapped, not when the popup is built, so the login
            // state at tap time decides whether the page changes.
            popup.PopupView.AcceptCommand = new Command(() => {
                if (Global.Instance.IsLoggedIn)
                {
                    Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
                }
            });

            popup.Show(false);
        }

        /// <summary>
        /// Confirms a submitted claim. Both commands replace MainPage with a new NavigationPage
        /// rooted at Dashboard, with no login check, unlike LocationSuccessPopup.
        /// </summary>
        public void ClaimsSuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Your claims request has been submitted successfully. We will contact you soon.";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 320.
            popup.PopupView.HeightRequest = 320;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // Replacing MainPage discards the current navigation stack, so back navigation cannot
            // return to the page shown under this popup.
            popup.PopupView.AcceptCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
            });

            // Decline performs the same reset as accept.
            popup.PopupView.DeclineCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
            });

            popup.Show(false);
        }

        /// <summary>
        /// Tells the user there are no claims yet, using the error image and the "Well..." title.
        /// OK runs no app code.
        /// </summary>
        public void NoClaimsPopup()
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Well...";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body; the popup carries no link or button to start a claim.
            popupContent.Text = "You haven't made any claims yet";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 300.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Same as NoClaimsPopup, with the message about transactions instead of claims.
        /// </summary>
        public void NoTransactionPopup()
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });
            
            popupExtraContent.Text = "Well...";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0,0,0,10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "You haven't made any transactions yet";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0,0,0,20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }
            
            templateView = new DataTemplate(() => { return contentParent; });
            
            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 300, the same as NoClaimsPopup.
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;
            
            popup.Show(false);
        }

        /// <summary>
        /// Confirms a profile update. Both commands reset MainPage to a new Dashboard without
        /// checking the login state.
        /// </summary>
        public void ProfileUpdateSuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0,0,0,10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Your profile update was successful";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0,0,0,20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            // Height 280.
            popup.PopupView.HeightRequest = 280;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // Constructs a new Dashboard inside a new NavigationPage, so the page is built again
            // rather than the previous one being shown.
            popup.PopupView.AcceptCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
            });

            // Decline performs the same reset as accept.
            popup.PopupView.DeclineCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
            });

            popup.Show(false);
        }

        /// <summary>
        /// Tells the user to check their mail for reset steps. On either command a logged-in user
        /// is moved to a new NavigationPage rooted at DetailPage2; otherwise nothing happens beyond
        /// the popup itself.
        /// </summary>
        public void PasswordResetSuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Please check your mail for password reset instructions.";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // IsLoggedIn is read at tap time; when it is false the command does nothing and
            // MainPage stays as it was.
            popup.PopupView.AcceptCommand = new Command(() => {
                if (Global.Instance.IsLoggedIn)
                {
                    Application.Current.MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
                }
            });

            // Mirrors the accept command, login check included.
            popup.PopupView.DeclineCommand = new Command(() => {
                if (Global.Instance.IsLoggedIn)
                {
                    Application.Current.MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
                }
            });

            popup.Show(false);
        }

        /// <summary>
        /// Shows a message like ChangePasswordPopup's, but its commands clear no settings and call
        /// no Logout. Both replace MainPage with a new NavigationPage rooted at DetailPage2, with
        /// no login check.
        /// </summary>
        public void PasswordChangeSuccessPopup()
        {
            image.Source = "checkmark.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Success!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#32bea6");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Please login again with your new password.";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#32bea6");
            popup.PopupView.HeightRequest = 300;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // Replacing MainPage discards the current navigation stack.
            popup.PopupView.AcceptCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
            });

            // Decline performs the same replacement as accept.
            popup.PopupView.DeclineCommand = new Command(() => {
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
            });

            popup.Show(false);
        }

        /// <summary>
        /// Reports a failed password change and points the user at the old password. OK runs no app
        /// code.
        /// </summary>
        public void PasswordChangeErrorPopup()
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text; the popup height is 320.
            popupContent.Text = "Unfortunately, your password change was unsuccessful. Please make sure your old password is correct and try again";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 320.
            popup.PopupView.HeightRequest = 320;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Reports a failed reset request and points the user at the email address. OK runs no app
        /// code.
        /// </summary>
        public void PasswordResetErrorPopup()
        {
            image.Source = "error.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Oops!";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#f44336");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Fixed body text.
            popupContent.Text = "Unfortunately, your password reset request was unsuccessful. Please make sure your email is correct and try again";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.ShowCloseButton = true;
            popup.PopupView.AcceptButtonText = "OK";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#f44336");
            // Height 320, the same as PasswordChangeErrorPopup.
            popup.PopupView.HeightRequest = 320;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            popup.Show(false);
        }

        /// <summary>
        /// Variant of CheckoutPopup that takes the checkout address. CONTINUE opens it, clears the
        /// cached policies, then resets MainPage to a new Dashboard.
        /// </summary>
        public void CheckoutPopupIOS(string url)
        {
            image.Source = "cash_hand.png";
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;

            contentParent.Padding = new Thickness(10, 0, 10, 10);
            contentParent.Margin = new Thickness(0, 0, 0, 20);

            headerParent.Children.Add(image);
            headerTemplateView = new DataTemplate(() => { return headerParent; });

            popupExtraContent.Text = "Premium Payment";
            popupExtraContent.FontSize = 24;
            popupExtraContent.FontAttributes = FontAttributes.Bold;
            popupExtraContent.TextColor = Color.FromHex("#3f51b5");
            popupExtraContent.Margin = new Thickness(0, 0, 0, 10);
            popupExtraContent.HorizontalTextAlignment = TextAlignment.Center;
            popupExtraContent.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Shorter body than CheckoutPopup's; it names no FINISH step.
            popupContent.Text = "You will be sent to the payment checkout page now to complete payment.";
            popupContent.HorizontalTextAlignment = TextAlignment.Center;
            popupContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            popupContent.VerticalOptions = LayoutOptions.Center;
            popupContent.TextColor = Color.FromHex("#333");
            popupContent.Margin = new Thickness(0, 0, 0, 20);
            popupContent.FontSize = 16;

            contentParent.Children.Add(image);
            contentParent.Children.Add(popupExtraContent);
            contentParent.Children.Add(popupContent);

            // The platform check still runs, so if this is called on another platform the stack
            // keeps its default background.
            if (Device.RuntimePlatform == "iOS")
            {
                contentParent.BackgroundColor = Color.White;
            }

            templateView = new DataTemplate(() => { return contentParent; });

            // ShowCloseButton is set only once here and stays false, so the header has no close
            // button and CONTINUE is the only button.
            popup.PopupView.ShowCloseButton = false;
            popup.PopupView.ShowHeader = true;
            popup.PopupView.HeaderTitle = "";
            popup.PopupView.ShowFooter = true;
            popup.PopupView.AcceptButtonText = "CONTINUE";
            popup.PopupView.ContentTemplate = templateView;
            popup.PopupView.AppearanceMode = Syncfusion.XForms.PopupLayout.AppearanceMode.OneButton;
            popup.PopupView.PopupStyle.AcceptButtonTextColor = Color.FromHex("#3f51b5");
            popup.PopupView.HeightRequest = 320;
            popup.PopupView.PopupStyle.CornerRadius = 8;

            // url is captured by the lambda and parsed only on tap. new Uri throws
            // ArgumentNullException for null and UriFormatException for text that is not an
            // absolute URI; either throw comes before Policies is cleared or MainPage changes, so
            // neither of those steps runs.
            popup.PopupView.AcceptCommand = new Command(() => {
                Device.OpenUri(new Uri(url));
                // The cached policies are cleared before the new Dashboard is constructed, so its
                // constructor sees null.
                Global.Instance.Policies = null;
                // The Dashboard becomes the root of a new navigation stack, and the previous stack
                // is discarded.
                Application.Current.MainPage = new NavigationPage(new PelneFen.Views.Dashboard());
            });

            popup.Show(false);
        }
    }
}
