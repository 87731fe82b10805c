/*
 * Starts the app, picks its first page and keeps the session state that pages share. On start, App
 * reads the launch history from VersionTracking and any saved user id from Helpers.Settings. It
 * then either shows DetailPage2 or copies the saved profile into the Global singleton and opens
 * Dashboard. Reset and Logout clear that singleton, so every page reads the cleared or restored
 * values from Global.Instance. ImageResourceExtension lets XAML load images that are embedded as
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.Licensing;
using PelneFen.Views;
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Essentials;
using PelneFen.Models;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.Models.Entities;
using System.Collections.ObjectModel;

namespace PelneFen
{
 public partial class App : Application
    {

        public App()
        {
            // The launch history must be recorded here, before OnStart reads IsFirstLaunchEver and
            // IsFirstLaunchForCurrentVersion, because those flags are computed from it.
            VersionTracking.Track();

            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            InitializeComponent();
           
            // Runs before OnStart, so Global begins with the user, quote and lookup fields empty
            // until a saved session is copied in.
            Reset();
        }

        protected override void OnStart()
        {
            InitializeComponent();

            // A first launch ever, or the first launch after a version change, always goes to
            // DetailPage2 and ignores any saved user. A stored UserId of 42 is skipped on the
            // first run after an update and restored on the next start.
            if (VersionTracking.IsFirstLaunchEver || VersionTracking.IsFirstLaunchForCurrentVersion) {
                MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
            }
            else
            {
                // This clears session flags and pending quotes. Unlike Reset, it leaves
                // AccessToken, ClaimsList, PaymentHistoryList and the three lookup lists as they
                // are.
                Global.Instance.IsRegistering = false;
                Global.Instance.Verified = false;
                Global.Instance.IsLoggedIn = false;
                Global.Instance.PolicyName = string.Empty;
                Global.Instance.PaymentLogJson = null;

                Global.Instance.Pol_SysId = null;
                Global.Instance.TotalPremAmt = null;
                Global.Instance.ContinueUnderwriting = false;
                Global.Instance.Policies = null;
                Global.Instance.MotorQuote = null;
                Global.Instance.TravelQuote = null;
                Global.Instance.PAQuote = null;
                Global.Instance.HomeQuote = null;

                // A missing id and an id of zero or below both count as no saved user. For
                // example, UserId 0 falls through to DetailPage2 with IsLoggedIn false.
                if (Helpers.Settings.UserId != null && Helpers.Settings.UserId > 0)
                {
                    {

                        // Value cannot throw here because the guard above excludes null. The saved
                        // profile is copied into Global so that later pages read it from there,
                        // not from Settings.
                        Global.Instance.UserId = Helpers.Settings.UserId.Value;
                        Global.Instance.Id = Helpers.Settings.Id;
                        Global.Instance.UserName = Helpers.Settings.UserName;
                        Global.Instance.UserEmail = Helpers.Settings.Email;
                        Global.Instance.UserTel = Helpers.Settings.CNumber;
                        Global.Instance.UserImgUrl = Helpers.Settings.ProfileImage;
                        Global.Instance.FName = Helpers.Settings.FirstName;
                        Global.Instance.LName = Helpers.Settings.LastName;
                        Global.Instance.DOB = Helpers.Settings.DOB;
                        Global.Instance.Gender = Helpers.Settings.Gender;
                        Global.Instance.Occupation = Helpers.Settings.Occupation;
                        Global.Instance.PAddress = Helpers.Settings.PAddress;
                        Global.Instance.FullName = Helpers.Settings.FullName;
                        Global.Instance.Password = Helpers.Settings.Password;
                        Global.Instance.Points = Helpers.Settings.Points;
                        Global.Instance.PointsText = Helpers.Settings.PointsText;
                        // This is the only place in the shown code that sets IsLoggedIn to true.
                        Global.Instance.IsLoggedIn = true;

                        MainPage = new NavigationPage( new PelneFen.Views.Dashboard());
                    }

                }
                else
                {
                    MainPage = new NavigationPage(new PelneFen.Views.TestPages.DetailPage2());
                    Global.Instance.IsLoggedIn = false;
                }
            }
        }

        protected override async void OnSleep()
        {
            // Writes the Application.Properties dictionary to storage when the app is
            // backgrounded. Because the method is async void, OnSleep returns before the write
            // completes.
            await SavePropertiesAsync();
        }

        protected override void OnResume()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the session first and then swaps in a new NavigationPage, which discards the
        /// whole previous navigation stack, Dashboard included.
        /// </summary>
        internal void Logout()
        {
            Reset();

            MainPage = new NavigationPage( new PelneFen.Views.TestPages.DetailPage2());
        }

        /// <summary>
        /// Drops the customer's id, name, email, password and token, the sign-in flags, any
        /// pending quote and underwriting, cached policies, claims, payment history and lookup
        /// lists. The constructor and Logout both call it.
        /// </summary>
        public void Reset()
        {
            Global.Instance.UserId = null;
            Global.Instance.Id = null;
            Global.Instance.UserName = null;
            Global.Instance.FullName = null;
            Global.Instance.UserEmail = null;
            Global.Instance.UserTel = null;
            Global.Instance.Password = null;
            Global.Instance.AccessToken = null;
            Global.Instance.IsRegistering = false;
            Global.Instance.Verified = false;
            Global.Instance.IsLoggedIn = false;
            Global.Instance.PolicyName = string.Empty;
            Global.Instance.ContinueUnderwriting = false;

            Global.Instance.Pol_SysId = null;
            Global.Instance.TotalPremAmt = null;
            Global.Instance.ClaimsList = null;
            Global.Instance.PaymentHistoryList = null;
            Global.Instance.Policies = null;
            Global.Instance.MotorQuote = null;
            Global.Instance.TravelQuote = null;
            Global.Instance.PAQuote = null;
            Global.Instance.HomeQuote = null;

            Global.Instance.CoverLov = null;
            Global.Instance.CurrencyLov = null;
            Global.Instance.RiskLov = null;
        }
    }

    /// <summary>
    /// A single shared store of session, profile, quote and lookup data. Because the constructor is
    /// private, all code reaches the same object through Instance.
    /// </summary>
    public class Global
    {

        private static Global _instance;
        public string myData { get; set; }
        public int? UserId { get; set; }
        public string UserTel { get; set; }
        public string UserEmail { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UserImgUrl { get; set; }
        public string LName { get; set; }
        public string FName { get; set; }
        public string Occupation { get; set; }
        public string PAddress { get; set; }
        public string Gender { get; set; }
        public string NextOfKin { get; set; }
        public string MaritalStatus { get; set; }
        public string Id_Type { get; set; }
        public string Id_No { get; set; }
        public string Id { get; set; }
        public string AccessToken { get; set; }
        public string FullName { get; set; }
        public string UserChannel { get; set; }
        public string UserBranch { get; set; }
        public string AgencyCode { get; set; }
        /// <summary>
        /// DOB and the other DateTime members are not nullable, and Reset does not touch them, so
        /// they keep their last value or default to DateTime.MinValue.
        /// </summary>
        public DateTime DOB { get; set; }
        public bool IsLoggedIn { get; set; }
        public bool Verified { get; set; }
        public bool IsRegistering { get; set; }
        public string PolicyName { get; set; }
        public DateTime PolicyStartDate { get; set; }
        public DateTime PolicyEndDate { get; set; }
        public ReturnUserData MsSysUsers { get; set; }
        public PaymentLogJson PaymentLogJson { get; set; }
        public SignInData myUserData { get; set; }
        public PostSigninReturnJson<ReturnUserData> User { get; set; }

        /// <summary>
        /// Pol_SysId and TotalPremAmt are set to null by both Reset and the OnStart branch for
        /// users who are not on a first launch.
        /// </summary>
        public int? Pol_SysId { get; set; }

        public double? TotalPremAmt { get; set; }

        public TravelPremium TravelQuote { get; set; }
        public HomePremium HomeQuote { get; set; }
        public MotorPremium MotorQuote { get; set; }
        public PAPremium PAQuote { get; set; }
        public bool ContinueUnderwriting { get; set; }

        public string PolicyHolderName { get; set; }
        public string PolicyHolderEmail { get; set; }
        public string PolicyHolderPhone { get; set; }
        public string PolicyHolderAddress { get; set; }
        public DateTime PolicyHolderDob { get; set; }


        public string PaymentApi { get; set; }
        /// <summary>
        /// The three lookup responses are cleared by Reset only. OnStart leaves them in place.
        /// </summary>
        public Response<CURRENCY_LOV> CurrencyLov;
        public Response<makelov> CoverLov;
        public Response<makelov>  RiskLov;

        public IEnumerable<PolicyHead> Policies { get; set; }
        public ObservableCollection<CLAIMS> ClaimsList;
        public ObservableCollection<INS_BILLING_REGISTER> PaymentHistoryList;
        public string RoadSideFee { get; set; }
        public string DeliveryFee { get; set; }
        public string Points { get; set; }
        public string PointsText { get; set; }
        Global() { }

        public static Global Instance
        {
            get
            {
                // The first access creates the instance, and every later access returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new Global();
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// With ContentProperty set to Source, XAML can pass the resource name positionally, as in
    /// {local:ImageResource Name.png}, without writing Source=.
    /// </summary>
    [ContentProperty("Source")]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // If Source is unset, the extension returns null, which leaves the target image empty
            // instead of throwing.
            if (Source == null)
            {
                return null;
            }

            // The cast to Assembly picks the FromResource overload that takes an Assembly rather
            // than the one that takes a Type, since a bare null would be ambiguous. With a null
            // assembly, Xamarin.Forms looks the resource up in the calling assembly.
            var imageSource = ImageSource.FromResource(Source, (Assembly)null);

            return imageSource;
        }
    }
}
