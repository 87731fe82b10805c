/*
 * Runs a six-box SMS code screen. The constructor chosen sets the view model, sign-in or payment,
 * each given the page's Navigation and "Verification", and copies the user name, password, token
 * and uuid into labels. Each of the first five boxes moves focus to the next once it holds text,
 * and the clear button empties all six.
 */
using PelneFen.CustomControls;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPage
    {
        public VerificationPage(string userName, string password, string accessToken, string phoneNumber, int? uuid)
        {
            InitializeComponent();

            // The page's own Navigation is passed in, so the view model can push or pop pages from
            // this one.
            BindingContext = new SignInViewModel(Navigation, "Verification");
            

            InfoLabel.Text = "An SMS containing a code has been sent to " + phoneNumber + ". Please enter it below";

            lUserName.Text = userName;
            lPassword.Text = password;
            lAccessToken.Text = accessToken;
            // Calling ToString on a null int? does not throw; the label is simply left without a
            // number.
            luuid.Text = uuid.ToString();

            // Only on iOS is the title icon set and the frame shadow removed; the payment
            // constructor skips this step.
            if(Device.RuntimePlatform == "iOS")
            {
               NavigationPage.SetTitleIcon(this, "star_logo.png");
                MainFrame.HasShadow = false;
            }
        }

        public VerificationPage(string userName, string password, string accessToken, string phoneNumber, int? uuid,string page)
        {
            InitializeComponent();

            BindingContext = new PaymentViewModel(Navigation, "Verification");


            InfoLabel.Text = "An SMS containing a code has been sent to " + phoneNumber + ". Please enter the code below to continue";

            lUserName.Text = userName;
            lPassword.Text = password;
            lAccessToken.Text = accessToken;
            luuid.Text = uuid.ToString();
        }

        void BtnClear_OnClicked(object sender, System.EventArgs e)
        {
            // Emptying a box raises its TextChanged, but the IsNullOrEmpty checks keep focus from
            // moving while clearing.
            Lcode1.Text = "";
            Lcode2.Text = "";
            Lcode3.Text = "";
            Lcode4.Text = "";
            Lcode5.Text = "";
            Lcode6.Text = "";

        }

        /// <summary>
        /// These handlers chain focus 1→2→…→6, so typing one digit per box fills the code in order;
        /// Lcode6 has no handler, so focus stays on it.
        /// </summary>
        void Lcode1_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Lcode1.Text))
            {
                Lcode2.Focus();
            }
        }

        void Lcode2_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Lcode2.Text))
            {
                Lcode3.Focus();
            }
        }

        void Lcode3_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Lcode3.Text))
            {
                Lcode4.Focus();
            }
        }

        void Lcode4_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Lcode4.Text))
            {
                Lcode5.Focus();
            }
        }

        void Lcode5_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Lcode5.Text))
            {
                Lcode6.Focus();
            }
        }
    }
}
