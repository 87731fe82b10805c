/*
 * Runs sign-in, first-time migration of older client accounts, two-factor code checks and code
 * resends for one page, keeping the typed credentials in _signInData and the latest token result
 * in SSignedin. SignInCommand validates the credentials and then calls Post, which requests a
 * token, fetches the profile with it, writes the profile into Settings and then into
 * Global.Instance, and replaces MainPage with a Dashboard. When the token request reports
 * NoUserError, Post looks the user up as an older client, registers them, signs in again and
 * migrates the old client id before the same hand-off. VCommand and ResendVerCode reuse the token
 * held in SSignedin, so a Post on the same instance comes before them. CountDown gates
 * CanRequestCode, and IsVerifying cuts it short.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using FluentValidation;
using Acr.UserDialogs;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelneFen.Models;
using System.Windows.Input;
using Xamarin.Forms;
using PelneFen.Validation;
using PelneFen.Views;
using PelneFen.Helpers;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// Validator and Navigation are not declared in this class, so they come from BaseViewModel;
    /// the constructor assigns both before any command can run.
    /// </summary>
    public class SignInViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled on the first read of VerifyCommand and reused after that.
        /// </summary>
        Command verifyCommand;
        /// <summary>
        /// Backing value for IsBusy; nothing in this class sets IsBusy, so it stays false unless a
        /// binding or caller changes it.
        /// </summary>
        bool _isBusy;
        /// <summary>
        /// Public field that VCommand reads through FinalCode; assigning the field directly raises
        /// no change notification, unlike the VerifyCode setter.
        /// </summary>
        public VerifyCode _verifyCode = new VerifyCode();

        public VerifyCode VerifyCode
        {
            get { return _verifyCode; }
            set
            {
                _verifyCode = value;
                OnPropertyChanged(nameof(VerifyCode));
            }
        }

        /// <summary>
        /// The command wraps VCommand, which catches its own exceptions, so a failed verification
        /// ends in a popup rather than an unhandled error.
        /// </summary>
        public Command VerifyCommand => verifyCommand ?? (verifyCommand = new Command(async () => await VCommand()));

        /// <summary>
        /// Holds the result of the latest GetToken call; VCommand and ResendVerCode send its
        /// access_token, so they rely on a Post having filled it on this same instance.
        /// </summary>
        private ReturnTokenData _sSignedin = new ReturnTokenData();
        public ReturnTokenData SSignedin
        {
            get
            {
                return _sSignedin;
            }
            set
            {
                _sSignedin = value;
                OnPropertyChanged(nameof(SSignedin));
            }
        }

        /// <summary>
        /// The setter also raises NotIsBusy, because that property is computed from this one and
        /// has no setter of its own to announce changes.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                OnPropertyChanged(nameof(NotIsBusy));
            }
        }

        /// <summary>
        /// The same object is validated by SignInCommand, gets grant_type in Post, is reused for
        /// the retry after registration and is sent again by VCommand and ResendVerCode.
        /// </summary>
        SignInData _signInData = new SignInData();
        public SignInData SignInData
        {
            get { return _signInData; }
            set
            {
                _signInData = value;
                OnPropertyChanged(nameof(SignInData));
            }
        }

        ReturnUserData _userData = new ReturnUserData();
        public ReturnUserData UserData
        {
            get { return _userData; }
            set
            {
                _userData = value;
                OnPropertyChanged(nameof(UserData));
            }
        }

        /// <summary>
        /// Computed on each read, so it stays current only because the IsBusy setter raises its
        /// name.
        /// </summary>
        public bool NotIsBusy => !IsBusy;

        /// <summary>
        /// Bound to Post directly, so this path skips the validation that SignInCommand performs
        /// first.
        /// </summary>
        public ICommand PostCommand { set; get; }

        Command signInCommand;
        Command resendCommand;

        /// <summary>
        /// Routes through ExecuteSignInCommand, which runs the validator before Post.
        /// </summary>
        public Command SignInCommand => signInCommand ?? (signInCommand = new Command(async () => await ExecuteSignInCommand()));
        /// <summary>
        /// Requests a fresh two-factor code; ResendVerCode restarts the countdown on success.
        /// </summary>
        public Command ResendCommand => resendCommand ?? (resendCommand = new Command(async () => await ResendVerCode()));

        UpdatedData _getData = new UpdatedData();
        public UpdatedData GetData
        {
            get { return _getData; }
            set
            {
                _getData = value;
                OnPropertyChanged(nameof(GetData));
            }
        }

        /// <summary>
        /// Stays null until VCommand stores the result of the verification call.
        /// </summary>
        public Models.PostModels.VerifyResponse _verify;
        public Models.PostModels.VerifyResponse Verify
        {
            get
            {
                return _verify;
            }
            set
            {
                _verify = value;
                OnPropertyChanged(nameof(Verify));
            }
        }

        /// <summary>
        /// Seconds left as text; CountDown starts it at "30" and lowers it once per second.
        /// </summary>
        string _timer;
        public string Timer
        {
            get
            {
                return _timer;
            }
            set
            {
                _timer = value;
                OnPropertyChanged(nameof(Timer));
            }
        }

        /// <summary>
        /// Copied from Timer on every tick of CountDown, and set to "00" when the Verification page
        /// is built.
        /// </summary>
        string _currTimerValue;
        public string CurrTimerValue
        {
            get
            {
                return _currTimerValue;
            }
            set
            {
                _currTimerValue = value;
                OnPropertyChanged(nameof(CurrTimerValue));
            }
        }

        /// <summary>
        /// True while VCommand is working; CountDown reads it after each one-second wait and stops
        /// early when it is set.
        /// </summary>
        bool _isVerifying;
        public bool IsVerifying
        {
            get
            {
                return _isVerifying;
            }
            set
            {
                _isVerifying = value;
                OnPropertyChanged(nameof(IsVerifying));
            }
        }

        /// <summary>
        /// Request body for the older-client lookup; Post fills only emailOrMobile, taken from the
        /// typed user name.
        /// </summary>
        Models.OldUser.OldUserJson _oldUser = new Models.OldUser.OldUserJson();
        public Models.OldUser.OldUserJson OldUser
        {
            get { return _oldUser; }
            set
            {
                _oldUser = value;
                OnPropertyChanged(nameof(OldUser));
            }
        }

        /// <summary>
        /// Links the older client's id to the uuid of the newly registered account.
        /// </summary>
        UserMigrationJson _userMigration = new UserMigrationJson();
        public UserMigrationJson UserMigration
        {
            get { return _userMigration; }
            set
            {
                _userMigration = value;
                OnPropertyChanged(nameof(UserMigration));
            }
        }

        /// <summary>
        /// Registration payload that Post builds from the older-client record during migration.
        /// </summary>
        UserInfo _signupData = new UserInfo();
        public UserInfo SignupData
        {
            get { return _signupData; }
            set
            {
                _signupData = value;
                OnPropertyChanged(nameof(SignupData));
            }
        }

        /// <summary>
        /// False while the Verification page countdown runs; set true when the countdown ends or
        /// when a verification or resend fails.
        /// </summary>
        bool _canRequestCode;
        public bool CanRequestCode
        {
            get { return _canRequestCode; }
            set
            {
                _canRequestCode = value;
                OnPropertyChanged(nameof(CanRequestCode));
            }
        }

        /// <summary>
        /// Only the exact value "Verification" for page starts the countdown; null or any other
        /// string skips it.
        /// </summary>
        public SignInViewModel(INavigation navigation, string page = null)
        {
            Validator = new SignInValidator();
            Navigation = navigation;
            PostCommand = new Command(Post);

            if (page == "Verification")
            {
                CanRequestCode = false;
                Timer = "30";
                CurrTimerValue = "00";
                // CountDown is async void, so the constructor returns at once while the countdown
                // keeps running in the background.
                CountDown();
            }

            // Runs on every construction; its result, if any, is not used here.
            MiscHelper.Instance.CheckInternetConnectivity();
        }

        /// <summary>
        /// Validate gathers every failure at once; each is shown as a three-second toast, and the
        /// 1.5 s wait spaces them out, so three failures start toasts at 0, 1.5 and 3 s and the
        /// method ends after 4.5 s.
        /// </summary>
        protected async Task ExecuteSignInCommand()
        {
            var results = Validator.Validate(_signInData);
            if (results.IsValid)
            {
                // Post is async void, so this returns at Post's first await and the command
                // completes before sign-in does.
                Post();
            }
            else
            {
                foreach (var failure in results.Errors)
                {
                    UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(3));

                    await Task.Delay(1500);
                }
            }
        }

        /// <summary>
        /// Any exception thrown in any branch lands in the final catch, which hides the loading
        /// dialog and shows the general error popup; being async void, Post cannot be awaited by
        /// callers.
        /// </summary>
        public async void Post()
        {
            try
            {
                SigninService signInService = new SigninService();
                SignupService signUpService = new SignupService();

                UserDialogs.Instance.ShowLoading("Please wait...");

                // Set on the shared credentials before the first token request, and it stays set
                // for the retry after registration.
                _signInData.grant_type = "password";

                SSignedin = await signInService.GetToken(_signInData);

                // A state of true means a token was issued; its access_token is then used to fetch
                // the profile.
                if (SSignedin.state)
                {
                    UserData = await signInService.LogIn(_signInData, SSignedin.access_token);

                    if (UserData != null)
                    {
                        // An empty id leads to the login error popup, while a null id throws here
                        // and ends in the catch block's general error popup.
                        if (UserData.id.Length > 0)
                        {
                            // Settings is written first and Global.Instance is then copied from
                            // Settings, so both hold whatever Settings returns. FullName joins the
                            // names with one space: "Ana" and "Lee" give "Ana Lee", and a null
                            // last name gives "Ana " because concatenation treats null as empty.
                            Settings.UserId = UserData.uuid;
                            Settings.Id = UserData.id;
                            Settings.Email = UserData.email;
                            Settings.CNumber = UserData.phoneNumber;
                            Settings.UserName = UserData.userName;
                            Settings.Password = _signInData.password;
                            Settings.DOB = UserData.birthDate;
                            Settings.FirstName = UserData.firstName;
                            Settings.LastName = UserData.lastName;
                            Settings.AccessToken = SSignedin.access_token;
                            Settings.Occupation = UserData.occupation;
                            Settings.PAddress = UserData.address;
                            Settings.Gender = UserData.gender;
                            Settings.FullName = UserData.firstName + " " + UserData.lastName;
                            Settings.UserChannel = UserData.channel;
                            Settings.UserBranch = UserData.branch;
                            Settings.AgencyCode = UserData.agencyCode;
                            Settings.ProfileImage = UserData.profilePicture;

                            Global.Instance.UserId = Settings.UserId;
                            Global.Instance.Id = Settings.Id;
                            Global.Instance.UserEmail = Settings.Email;
                            Global.Instance.UserName = Settings.UserName;
                            Global.Instance.FullName = Settings.FullName;
                            Global.Instance.UserTel = Settings.CNumber;
                            Global.Instance.DOB = Settings.DOB;
                            Global.Instance.FName = Settings.FirstName;
                            Global.Instance.LName = Settings.LastName;
                            Global.Instance.AccessToken = Settings.AccessToken;
                            Global.Instance.Occupation = Settings.Occupation;
                            Global.Instance.PAddress = Settings.PAddress;
                            Global.Instance.Gender = Settings.Gender;
                            Global.Instance.UserBranch = Settings.UserBranch;
                            Global.Instance.Password = Settings.Password;
                            Global.Instance.AgencyCode = Settings.AgencyCode;
                            Global.Instance.UserChannel = Settings.UserChannel;
                            Global.Instance.UserImgUrl = Settings.ProfileImage;
                            Global.Instance.IsLoggedIn = true;

                            // The loading dialog is closed before the page swap because nothing on
                            // this path closes it afterwards.
                            UserDialogs.Instance.HideLoading();

                            // On this path both platform branches do the same steps, and the
                            // welcome toast is skipped while Global.Instance.IsRegistering is
                            // true.
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                IsVerifying = false;

                                // Assigning MainPage replaces the whole navigation stack, so the
                                // Dashboard becomes the new root.
                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                if (!Global.Instance.IsRegistering)
                                {
                                    Global.Instance.IsLoggedIn = true;
                                    UserDialogs.Instance.Toast("Login successful, welcome to your dashboard.", TimeSpan.FromSeconds(3));
                                }
                            }
                            else
                            {
                                IsVerifying = false;

                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                if (!Global.Instance.IsRegistering)
                                {
                                    Global.Instance.IsLoggedIn = true;
                                    UserDialogs.Instance.Toast("Login successful, welcome to your dashboard.", TimeSpan.FromSeconds(3));
                                }
                            }
                        }

                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            PopoutHelper.Instance.LoginErrorPopup();
                        }
                    }

                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.LoginErrorPopup();
                    }
                }

                else if (!SSignedin.state)
                {
                    // A failed token request is routed by the kind of error recorded in SSignedin.
                    switch (SSignedin.exception)
                    {
                        // NoUserError starts the migration path: the typed user name is looked up
                        // as an email or mobile number among older clients.
                        case LoginStateEx.NoUserError:
                            //User could be an old client, try getting it.
                            _oldUser.emailOrMobile = _signInData.userName;

                            Models.OldUser.OldUserResponse oldUser = await signInService.CheckUser(_oldUser);

                            // Both a true state and non-null data are needed; otherwise the user
                            // sees the login error popup, as for wrong credentials.
                            if (oldUser.state)
                            {
                                if (oldUser.data != null)
                                {
                                    // The old record's email becomes the new user name, its phone
                                    // fills both phone fields, mscCode becomes the channel, and
                                    // the typed password is used as both password and
                                    // confirmation.
                                    _signupData.address = oldUser.data.postalAddress;
                                    _signupData.birthDate = oldUser.data.birthDate;
                                    _signupData.clientUrl = "https://eportal.example";
                                    _signupData.email = oldUser.data.email;
                                    _signupData.firstName = oldUser.data.firstName;
                                    _signupData.lastName = oldUser.data.lastName;
                                    _signupData.gender = oldUser.data.gender;
                                    _signupData.phoneNumber = oldUser.data.phone;
                                    _signupData.confirmphoneNumber = oldUser.data.phone;
                                    _signupData.profilePicture = oldUser.data.profileImg;
                                    _signupData.userName = oldUser.data.email;
                                    _signupData.password = _signInData.password;
                                    _signupData.confirmPassword = _signInData.password;
                                    _signupData.channel = oldUser.data.mscCode;

                                    // A failed registration, like every later failure on this
                                    // path, shows the general error popup instead of the login
                                    // one.
                                    var registerResult = await signUpService.Register(_signupData);

                                    if (registerResult.state)
                                    {
                                        // The retry reuses the credentials the user typed, not
                                        // _signupData.userName, which holds the old record's
                                        // email.
                                        SSignedin = await signInService.GetToken(_signInData);

                                        if (SSignedin.state)
                                        {
                                            UserData = await signInService.LogIn(_signInData, SSignedin.access_token);

                                            if (UserData != null)
                                            {
                                                if (UserData.id.Length > 0)
                                                {
                                                    // Migration runs before anything is stored locally,
                                                    // so if it fails the new account exists on the
                                                    // server but neither Settings nor Global.Instance is
                                                    // updated.
                                                    _userMigration.oldClientId = oldUser.data.id;
                                                    _userMigration.newClientId = UserData.uuid;

                                                    var migrateResult = await signInService.MigrateUser(_userMigration);

                                                    if (migrateResult.state)
                                                    {
                                                        Settings.UserId = UserData.uuid;
                                                        Settings.Id = UserData.id;
                                                        Settings.Email = UserData.email;
                                                        Settings.CNumber = UserData.phoneNumber;
                                                        Settings.UserName = UserData.userName;
                                                        Settings.Password = _signInData.password;
                                                        Settings.DOB = UserData.birthDate;
                                                        Settings.FirstName = UserData.firstName;
                                                        Settings.LastName = UserData.lastName;
                                                        Settings.AccessToken = SSignedin.access_token;
                                                        Settings.Occupation = UserData.occupation;
                                                        Settings.PAddress = UserData.address;
                                                        Settings.Gender = UserData.gender;
                                                        Settings.FullName = UserData.firstName + " " + UserData.lastName;
                                                        Settings.UserChannel = UserData.channel;
                                                        Settings.UserBranch = UserData.branch;
                                                        Settings.AgencyCode = UserData.agencyCode;
                                                        Settings.ProfileImage = UserData.profilePicture;

                                                        Global.Instance.UserId = Settings.UserId;
                                                        Global.Instance.Id = Settings.Id;
                                                        Global.Instance.UserEmail = Settings.Email;
                                                        Global.Instance.UserName = Settings.UserName;
                                                        Global.Instance.FullName = Settings.FullName;
                                                        Global.Instance.UserTel = Settings.CNumber;
                                                        Global.Instance.DOB = Settings.DOB;
                                                        Global.Instance.FName = Settings.FirstName;
                                                        Global.Instance.LName = Settings.LastName;
                                                        Global.Instance.AccessToken = Settings.AccessToken;
                                                        Global.Instance.Occupation = Settings.Occupation;
                                                        Global.Instance.PAddress = Settings.PAddress;
                                                        Global.Instance.Gender = Settings.Gender;
                                                        Global.Instance.UserBranch = Settings.UserBranch;
                                                        Global.Instance.Password = Settings.Password;
                                                        Global.Instance.AgencyCode = Settings.AgencyCode;
                                                        Global.Instance.UserChannel = Settings.UserChannel;
                                                        Global.Instance.UserImgUrl = Settings.ProfileImage;
                                                        Global.Instance.IsLoggedIn = true;

                                                        UserDialogs.Instance.HideLoading();

                                                        if (Device.RuntimePlatform == Device.iOS)
                                                        {
                                                            IsVerifying = false;

                                                            // Only the iOS branch of this path pops the
                                                            // navigation stack to its root before replacing
                                                            // MainPage.
                                                            await Navigation.PopToRootAsync();

                                                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                                                            if (!Global.Instance.IsRegistering)
                                                            {
                                                                Global.Instance.IsLoggedIn = true;
                                                                UserDialogs.Instance.Toast("You are now logged in", TimeSpan.FromSeconds(3));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            IsVerifying = false;

                                                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                                                            if (!Global.Instance.IsRegistering)
                                                            {
                                                                Global.Instance.IsLoggedIn = true;
                                                                UserDialogs.Instance.Toast("You are now logged in", TimeSpan.FromSeconds(3));
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        UserDialogs.Instance.HideLoading();
                                                        PopoutHelper.Instance.ErrorPopup();
                                                    }
                                                }
                                                else
                                                {
                                                    UserDialogs.Instance.HideLoading();
                                                    PopoutHelper.Instance.ErrorPopup();
                                                }
                                            }
                                            else
                                            {
                                                UserDialogs.Instance.HideLoading();
                                                PopoutHelper.Instance.ErrorPopup();
                                            }
                                        }
                                        else
                                        {
                                            UserDialogs.Instance.HideLoading();
                                            PopoutHelper.Instance.ErrorPopup();
                                        }
                                    }

                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        PopoutHelper.Instance.ErrorPopup();
                                    }
                                }

                                else
                                {
                                    UserDialogs.Instance.HideLoading();
                                    PopoutHelper.Instance.LoginErrorPopup();
                                }
                            }

                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                PopoutHelper.Instance.LoginErrorPopup();
                            }

                            break;

                        // OtherError and any other error kind get the same handling: close the
                        // loading dialog and show the general error popup.
                        case LoginStateEx.OtherError:
                            UserDialogs.Instance.HideLoading();
                            PopoutHelper.Instance.ErrorPopup();
                            break;

                        default:
                            UserDialogs.Instance.HideLoading();
                            PopoutHelper.Instance.ErrorPopup();
                            break;
                    }
                }
            }

            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();

                PopoutHelper.Instance.ErrorPopup();
            }
        }

        /// <summary>
        /// Verifies the two-factor code using the token stored by the last Post; it catches its own
        /// exceptions and, on any failure, resets IsVerifying and Global.Instance.Verified and
        /// allows a new code request.
        /// </summary>
        public async Task VCommand()
        {
            try
            {
                // Set first so a running CountDown stops at its next tick instead of counting on
                // during the request.
                IsVerifying = true;

                SigninService signInService = new SigninService();

                UserDialogs.Instance.ShowLoading("Please wait...");

                _signInData.userName = SignInData.userName;
                _signInData.password = SignInData.password;
                // FinalCode joins the six parts in order: "1","2","3","4","5","6" gives "123456",
                // and a null part adds nothing, so one empty box leaves a five-character code.
                _signInData.code = _verifyCode.FinalCode;

                Verify = await signInService.Verify(_signInData, SSignedin.access_token);

                if (Verify.state)
                {
                    // Recorded as soon as the server accepts the code, before the profile fetch,
                    // so it stays true even if that fetch then fails.
                    Global.Instance.Verified = true;
                    UserData = await signInService.LogIn(_signInData, SSignedin.access_token);

                    // A null profile and a null or empty id both fall to the general error popup
                    // here, unlike Post, which shows the login error popup for these cases.
                    if (!string.IsNullOrEmpty(UserData?.id))
                    {
                        Settings.UserId = UserData.uuid;
                        Settings.Id = UserData.id;
                        Settings.Email = UserData.email;
                        Settings.CNumber = UserData.phoneNumber;
                        Settings.UserName = UserData.userName;
                        Settings.Password = _signInData.password;
                        Settings.DOB = UserData.birthDate;
                        Settings.FirstName = UserData.firstName;
                        Settings.LastName = UserData.lastName;
                        Settings.AccessToken = SSignedin.access_token;
                        Settings.Occupation = UserData.occupation;
                        Settings.PAddress = UserData.address;
                        Settings.Gender = UserData.gender;
                        Settings.FullName = UserData.firstName + " " + UserData.lastName;
                        Settings.UserChannel = UserData.channel;
                        Settings.UserBranch = UserData.branch;
                        Settings.AgencyCode = UserData.agencyCode;
                        Settings.ProfileImage = UserData.profilePicture;

                        Global.Instance.UserId = Settings.UserId;
                        Global.Instance.Id = Settings.Id;
                        Global.Instance.UserEmail = Settings.Email;
                        Global.Instance.UserName = Settings.UserName;
                        Global.Instance.FullName = Settings.FullName;
                        Global.Instance.UserTel = Settings.CNumber;
                        Global.Instance.DOB = Settings.DOB;
                        Global.Instance.FName = Settings.FirstName;
                        Global.Instance.LName = Settings.LastName;
                        Global.Instance.AccessToken = Settings.AccessToken;
                        Global.Instance.Occupation = Settings.Occupation;
                        Global.Instance.PAddress = Settings.PAddress;
                        Global.Instance.Gender = Settings.Gender;
                        Global.Instance.UserBranch = Settings.UserBranch;
                        Global.Instance.Password = Settings.Password;
                        Global.Instance.AgencyCode = Settings.AgencyCode;
                        Global.Instance.UserChannel = Settings.UserChannel;
                        Global.Instance.UserImgUrl = Settings.ProfileImage;
                        Global.Instance.IsLoggedIn = true;

                        UserDialogs.Instance.HideLoading();

                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            IsVerifying = false;

                            // Only the iOS branch pops the navigation stack to its root before
                            // replacing MainPage.
                            await Navigation.PopToRootAsync();

                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                            if (!Global.Instance.IsRegistering)
                            {
                                Global.Instance.IsLoggedIn = true;
                                UserDialogs.Instance.Toast("You are now logged in", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            IsVerifying = false;

                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                            if (!Global.Instance.IsRegistering)
                            {
                                Global.Instance.IsLoggedIn = true;
                                UserDialogs.Instance.Toast("You are now logged in", TimeSpan.FromSeconds(3));
                            }
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ErrorPopup();
                    }
                }
                else
                {
                    // A rejected code resets the verifying state and enables code requests at
                    // once, without waiting for the countdown.
                    IsVerifying = false;
                    Global.Instance.Verified = false;
                    UserDialogs.Instance.HideLoading();

                    PopoutHelper.Instance.ErrorPopup();

                    CanRequestCode = true;
                }


            }
            catch (Exception)
            {
                IsVerifying = false;
                Global.Instance.Verified = false;
                UserDialogs.Instance.HideLoading();

                PopoutHelper.Instance.ErrorPopup();

                CanRequestCode = true;
            }
        }

        /// <summary>
        /// Asks the server for a new two-factor code using the stored credentials and token; any
        /// non-empty response counts as success, and a null response also passes that test because
        /// null is not equal to string.Empty.
        /// </summary>
        public async Task ResendVerCode()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");

                SigninService signInService = new SigninService();

                // This inner catch handles failures of the request itself; the outer catch is
                // reached only by exceptions thrown before it, such as from ShowLoading or the
                // service constructor.
                try
                {
                    string response = await signInService.TwoFactor(_signInData, SSignedin.access_token);

                    if (response != string.Empty)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("A new code has been sent.", TimeSpan.FromSeconds(3));

                        // CountDown resets Timer to "30" but does not clear CanRequestCode, so
                        // that value stays as it is while the new countdown runs.
                        CountDown();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();

                        PopoutHelper.Instance.ErrorPopup();

                        CanRequestCode = true;
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();

                    PopoutHelper.Instance.ErrorPopup();

                    CanRequestCode = true;
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();

                PopoutHelper.Instance.ErrorPopup();

                CanRequestCode = true;
            }
        }

        /// <summary>
        /// Waits 5 s, then ticks once per second 30 times, so Timer stays "30" for about 6 s, reads
        /// "29" after the first tick and "0" after about 35 s. A break on IsVerifying leaves Timer
        /// at its last value, and CanRequestCode is set true on both the normal and the early exit.
        /// </summary>
        public async void CountDown()
        {
            // Local count that drives the displayed text; Timer is only written from it, never
            // read back.
            int maxTime = 30;

            Timer = "30";

            await Task.Delay(5000);

            for (int i = 0; i < 30; i++)
            {
                await Task.Delay(1000);

                // Checked after each wait and before the decrement, so verification started
                // mid-second stops the display at the current value.
                if (IsVerifying)
                {
                    break;
                }

                maxTime--;
                Timer = maxTime.ToString();
                CurrTimerValue = Timer;
            }

            CanRequestCode = true;
        }
    }

    /// <summary>
    /// One string per code entry box; the properties raise no change notifications, and FinalCode
    /// is rebuilt from them on every read.
    /// </summary>
    public class VerifyCode
    {
        public string One { get; set; }
        public string Two { get; set; }
        public string Three { get; set; }
        public string Four { get; set; }
        public string Five { get; set; }
        public string Six { get; set; }

        /// <summary>
        /// String concatenation treats null as empty, so unfilled parts shorten the code instead of
        /// throwing.
        /// </summary>
        public string FinalCode => One + Two + Three + Four + Five + Six;
    }
}
