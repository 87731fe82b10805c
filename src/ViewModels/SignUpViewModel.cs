/*
 * Drives the sign-up page: the view edits SignupData, SignUpCommand validates it with
 * SignupPageValidator, and Post then runs a chain of server calls. The chain registers the
 * account, gets a password-grant token, logs in to fetch the user record, updates that record with
 * channel and identifiers, and logs in again. Each call's result is kept in a bound property, and
 * each step runs only when the one before reports success. At the end of the chain the user's
 * profile is copied into Settings and then into Global.Instance, and the app's main page is
 * replaced by the dashboard.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FluentValidation.Results;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using PelneFen.Validation;
using PelneFen.Views;
using Xamarin.Forms;
using Settings = PelneFen.Helpers.Settings;

namespace PelneFen.ViewModels
{
    public class SignUpViewModel : BaseViewModel
    {
        /// <summary>
        /// PostCommand calls Post directly and skips validation, whereas SignUpCommand validates
        /// first; a view bound to PostCommand sends the form data unchecked.
        /// </summary>
        public SignUpViewModel(INavigation navigation)
        {
            Validator = new SignupPageValidator();
            PageNavigation = navigation;
            PostCommand = new Command(Post);
        }

        /// <summary>
        /// Created up front so bindings to its fields have an object from the start; Post writes
        /// derived fields and server identifiers into this same instance.
        /// </summary>
        UserInfo _signupData = new UserInfo();

        public UserInfo SignupData
        {
            get => _signupData;
            set
            {
                _signupData = value;
                OnPropertyChanged("SignupData");
            }
        }

        /// <summary>
        /// Holds the Register result first and is then overwritten by the Update result, so after a
        /// full run it reflects the update.
        /// </summary>
        private PostUserReturnJson<ReturnUserData> _sSignedup;

        public PostUserReturnJson<ReturnUserData> SSignedup
        {
            get => _sSignedup;
            set
            {
                _sSignedup = value;
                OnPropertyChanged("SSignedup");
            }
        }

        /// <summary>
        /// Token response; its access_token authorises both LogIn calls and the Update call in
        /// Post.
        /// </summary>
        private ReturnTokenData _sSignedIn;

        public ReturnTokenData SSignedIn
        {
            get => _sSignedIn;
            set
            {
                _sSignedIn = value;
                OnPropertyChanged("SSignedIn");
            }
        }

        /// <summary>
        /// Replaced by each LogIn in Post; the second LogIn supplies the values copied into
        /// Settings.
        /// </summary>
        ReturnUserData _userData = new ReturnUserData();

        public ReturnUserData UserData
        {
            get => _userData;
            set
            {
                _userData = value;
                OnPropertyChanged("UserData");
            }
        }

        /// <summary>
        /// Credentials for the token request and both log-ins, filled by Post from the sign-up
        /// data.
        /// </summary>
        SignInData _signInData =new SignInData();
        private bool _isBusy;

        public SignInData SignInData
        {
            get => _signInData;
            set
            {
                _signInData = value;
                OnPropertyChanged("SignInData");
            }
        }

        public VerifyResponse _verify;

        public VerifyResponse Verify
        {
            get => _verify;
            set
            {
                _verify = value;
                OnPropertyChanged("Verify");
            }
        }

        public VerifyCode _verifyCode = new VerifyCode();

        public VerifyCode VerifyCode
        {
            get => _verifyCode;
            set
            {
                _verifyCode = value;
                OnPropertyChanged("VerifyCode");
            }
        }

        /// <summary>
        /// Also raises NotIsBusy, since that property is computed from IsBusy and has no setter
        /// that could raise its own change.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
            }
        }

        Command _cancelLoginCommand;

        /// <summary>
        /// Created on first read and cached, so every binding gets the same Command instance.
        /// </summary>
        public Command CancelLoginCommand => _cancelLoginCommand ?? (_cancelLoginCommand = new Command(async () => await ExecuteCancelLoginCommand()));

        private async Task ExecuteCancelLoginCommand()
        {
        }

        public bool NotIsBusy => !IsBusy;

        /// <summary>
        /// Post maps "Male" or "M" to "M" and any other value, including null, to "F".
        /// </summary>
        public System.Collections.Generic.List<string> Gender { get; } = new System.Collections.Generic.List<string>
        { "Male", "Female"};

        public System.Windows.Input.ICommand PostCommand { get; set; }

        private Command _signUpCommand;
        private string _staffCode;

        /// <summary>
        /// Created lazily like CancelLoginCommand; this is the path that validates before posting.
        /// </summary>
        public Command SignUpCommand => _signUpCommand ?? (_signUpCommand = new Command(async () => await ExecuteSignUpCommand()));

        /// <summary>
        /// Validates the current _signupData and either starts Post or shows each failure as a
        /// three-second toast, pausing 1.5 seconds between them; three failures take about 4.5
        /// seconds to work through.
        /// </summary>
        protected async Task ExecuteSignUpCommand()
        {
            var results = Validator.Validate(_signupData);
            
            if (results.IsValid)
            {
                // Post is async void, so this call returns at Post's first await and the command
                // finishes before the server chain does; Post handles its own exceptions.
                Post();
            }
            else
            {
                foreach (ValidationFailure failure in results.Errors)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(3));
                    await Task.Delay(1500);
                }
            }
        }

        /// <summary>
        /// Optional referral code; when it is non-empty, Post logs a registration referral for it
        /// after the final log-in.
        /// </summary>
        public string StaffCode
        {
            get => _staffCode;
            set
            {
                _staffCode = value;
                OnPropertyChanged("StaffCode");
            }
        }

        /// <summary>
        /// Async void: callers can't await it, and every exception thrown inside the try, including
        /// one from dereferencing a null result, ends in the registration error popup. Every exit
        /// path hides the loading dialog that is shown first.
        /// </summary>
        public async void Post()
        {
            try
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please wait...");

                SignupService signUpService = new SignupService();
                SigninService signInService = new SigninService();

                // A retry after a refused sign up finds the code written here the first time.
                _signupData.gender = SignupData.gender == "Male" || SignupData.gender == "M" ? "M" : "F";
                // The confirm fields and the user name are copied from their sources rather than
                // entered, so each pair in the payload always matches and the email doubles as the
                // login name.
                _signupData.confirmphoneNumber = SignupData.phoneNumber;
                _signupData.userName = SignupData.email;
                _signupData.confirmPassword = SignupData.password;
                // The same fixed client URL goes with both the registration and the update
                // payload, since both send this instance.
                _signupData.clientUrl = "https://eportal.insurer.example";

                // A false state skips everything below and shows the registration error popup; a
                // null result throws and reaches the catch.
                SSignedup = await signUpService.Register(_signupData);
                if (SSignedup.state)
                {
                    // Log-in credentials reuse the just-registered email and password with the
                    // password grant type.
                    _signInData.userName = _signupData.userName;
                    _signInData.password = _signupData.password;
                    _signInData.grant_type = "password";
                    // Registration has already succeeded at this point, so every later failure
                    // shows the same alert asking the user to log in with email and password
                    // instead of the registration error popup.
                    SSignedIn = await signInService.GetToken(_signInData);
                    if (SSignedIn.state)
                    {
                        // The first log-in fetches the server's user record; a non-empty id is
                        // required before its uuid and id are written back into _signupData for
                        // the update.
                        UserData = await signInService.LogIn(_signInData, SSignedIn.access_token);
                        if (!string.IsNullOrEmpty(UserData?.id)){
                            // The update marks the user as channel CUST with an empty agency code.
                            _signupData.channel = "CUST";
                            _signupData.agencyCode = "";
                            _signupData.uuid = UserData.uuid;
                            _signupData.id = UserData.id;
                            // This check reads succeeded, while the other results in the chain are
                            // checked through state.
                            SSignedup = await signUpService.Update(_signupData, SSignedIn.access_token);
                            if (SSignedup.succeeded)
                            {
                                // Logs in again so UserData holds the record as it stands after
                                // the update; these are the values stored below.
                                UserData = await signInService.LogIn(_signInData, SSignedIn.access_token);
                                if (!string.IsNullOrEmpty(UserData?.id))
                                {
                                    if (!string.IsNullOrEmpty(StaffCode))
                                    {
                                        // The referral is tied to UserData.uuid rather than
                                        // UserData.id.
                                        var logReferral = await signUpService.LogStaffReferral(new StaffReferralLog
                                        {
                                            code = StaffCode,
                                            referralType = ReferralType.Registration,
                                            userId = UserData.uuid
                                        });

                                        // Both outcomes of the referral log run the same login
                                        // block, so a failed referral never stops the user being
                                        // signed in; the three copies of this block (here, in the
                                        // else below, and in the no-referral branch) must be
                                        // changed together.
                                        if (logReferral.state)
                                        {
                                            // Settings are written first and Global.Instance is
                                            // then copied from Settings, so both hold identical
                                            // values; the stored password comes from _signInData,
                                            // not from the server record.
                                            Global.Instance.IsRegistering = true;
                                            Settings.UserId = UserData.uuid;
                                            Settings.Id = UserData.id;
                                            Settings.Email = UserData.email;
                                            Settings.CNumber = UserData.phoneNumber;
                                            Settings.UserName = UserData.userName;
                                            Settings.Password = _signInData.password;
                                            Settings.DOB = UserData.birthDate;
                                            Settings.FirstName = UserData.firstName;
                                            Settings.LastName = UserData.lastName;
                                            Settings.Occupation = UserData.occupation;
                                            Settings.PAddress = UserData.address;
                                            Settings.Gender = UserData.gender;
                                            // String concatenation treats null as empty, so
                                            // firstName "Jo" with a null lastName gives "Jo " with
                                            // a trailing space.
                                            Settings.FullName = UserData.firstName + " " + UserData.lastName;
                                            Settings.UserChannel = UserData.channel;
                                            Settings.UserBranch = UserData.branch;
                                            Settings.AgencyCode = UserData.agencyCode;

                                            Global.Instance.UserId = Settings.UserId;
                                            Global.Instance.Id = Settings.Id;
                                            Global.Instance.UserEmail = Settings.Email;
                                            Global.Instance.UserName = Settings.UserName;
                                            Global.Instance.FullName = Settings.FullName;
                                            Global.Instance.UserTel = Settings.CNumber;
                                            Global.Instance.DOB = Settings.DOB;
                                            Global.Instance.FName = Settings.FirstName;
                                            Global.Instance.LName = Settings.LastName;
                                            Global.Instance.Occupation = Settings.Occupation;
                                            Global.Instance.PAddress = Settings.PAddress;
                                            Global.Instance.Gender = Settings.Gender;
                                            Global.Instance.UserBranch = Settings.UserBranch;
                                            Global.Instance.Password = Settings.Password;
                                            Global.Instance.AgencyCode = Settings.AgencyCode;
                                            Global.Instance.UserChannel = Settings.UserChannel;
                                            // The profile picture goes straight from UserData into
                                            // Global.Instance only; no Settings entry is written
                                            // for it.
                                            Global.Instance.UserImgUrl = UserData.profilePicture;
                                            Global.Instance.IsLoggedIn = true;
                                            // The loading dialog is hidden before the main page is
                                            // swapped.
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                                            // Both branches set the same page: a new
                                            // NavigationPage rooted at Dashboard replaces the
                                            // whole main page, so the sign-up page is left behind
                                            // with no back step to it.
                                            if (Device.RuntimePlatform == Device.iOS)
                                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                            else
                                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                        }
                                        else
                                        {
                                            // Referral logging returned a false state; the login
                                            // still completes exactly as in the branch above.
                                            Global.Instance.IsRegistering = true;
                                            Settings.UserId = UserData.uuid;
                                            Settings.Id = UserData.id;
                                            Settings.Email = UserData.email;
                                            Settings.CNumber = UserData.phoneNumber;
                                            Settings.UserName = UserData.userName;
                                            Settings.Password = _signInData.password;
                                            Settings.DOB = UserData.birthDate;
                                            Settings.FirstName = UserData.firstName;
                                            Settings.LastName = UserData.lastName;
                                            Settings.Occupation = UserData.occupation;
                                            Settings.PAddress = UserData.address;
                                            Settings.Gender = UserData.gender;
                                            Settings.FullName = UserData.firstName + " " + UserData.lastName;
                                            Settings.UserChannel = UserData.channel;
                                            Settings.UserBranch = UserData.branch;
                                            Settings.AgencyCode = UserData.agencyCode;

                                            Global.Instance.UserId = Settings.UserId;
                                            Global.Instance.Id = Settings.Id;
                                            Global.Instance.UserEmail = Settings.Email;
                                            Global.Instance.UserName = Settings.UserName;
                                            Global.Instance.FullName = Settings.FullName;
                                            Global.Instance.UserTel = Settings.CNumber;
                                            Global.Instance.DOB = Settings.DOB;
                                            Global.Instance.FName = Settings.FirstName;
                                            Global.Instance.LName = Settings.LastName;
                                            Global.Instance.Occupation = Settings.Occupation;
                                            Global.Instance.PAddress = Settings.PAddress;
                                            Global.Instance.Gender = Settings.Gender;
                                            Global.Instance.UserBranch = Settings.UserBranch;
                                            Global.Instance.Password = Settings.Password;
                                            Global.Instance.AgencyCode = Settings.AgencyCode;
                                            Global.Instance.UserChannel = Settings.UserChannel;
                                            Global.Instance.UserImgUrl = UserData.profilePicture;
                                            Global.Instance.IsLoggedIn = true;
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                                            if (Device.RuntimePlatform == Device.iOS)
                                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                            else
                                                Application.Current.MainPage = new NavigationPage(new Dashboard());
                                        }
                                        
                                    }
                                    else
                                    {
                                        // No staff code was entered, so no referral is logged and
                                        // the same login block runs.
                                        Global.Instance.IsRegistering = true;
                                        Settings.UserId = UserData.uuid;
                                        Settings.Id = UserData.id;
                                        Settings.Email = UserData.email;
                                        Settings.CNumber = UserData.phoneNumber;
                                        Settings.UserName = UserData.userName;
                                        Settings.Password = _signInData.password;
                                        Settings.DOB = UserData.birthDate;
                                        Settings.FirstName = UserData.firstName;
                                        Settings.LastName = UserData.lastName;
                                        Settings.Occupation = UserData.occupation;
                                        Settings.PAddress = UserData.address;
                                        Settings.Gender = UserData.gender;
                                        Settings.FullName = UserData.firstName + " " + UserData.lastName;
                                        Settings.UserChannel = UserData.channel;
                                        Settings.UserBranch = UserData.branch;
                                        Settings.AgencyCode = UserData.agencyCode;

                                        Global.Instance.UserId = Settings.UserId;
                                        Global.Instance.Id = Settings.Id;
                                        Global.Instance.UserEmail = Settings.Email;
                                        Global.Instance.UserName = Settings.UserName;
                                        Global.Instance.FullName = Settings.FullName;
                                        Global.Instance.UserTel = Settings.CNumber;
                                        Global.Instance.DOB = Settings.DOB;
                                        Global.Instance.FName = Settings.FirstName;
                                        Global.Instance.LName = Settings.LastName;
                                        Global.Instance.Occupation = Settings.Occupation;
                                        Global.Instance.PAddress = Settings.PAddress;
                                        Global.Instance.Gender = Settings.Gender;
                                        Global.Instance.UserBranch = Settings.UserBranch;
                                        Global.Instance.Password = Settings.Password;
                                        Global.Instance.AgencyCode = Settings.AgencyCode;
                                        Global.Instance.UserChannel = Settings.UserChannel;
                                        Global.Instance.UserImgUrl = UserData.profilePicture;
                                        Global.Instance.IsLoggedIn = true;
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                                        if (Device.RuntimePlatform == Device.iOS)
                                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                                        else
                                            Application.Current.MainPage = new NavigationPage(new Dashboard());
                                    }
                                }
                                else
                                {
                                    // The second log-in returned no id after a successful update.
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("We could not log you in. Please login with your email and password");
                                }
                            }
                            else
                            {
                                // The update did not report success.
                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                Acr.UserDialogs.UserDialogs.Instance.Alert("We could not log you in. Please login with your email and password");
                            }
                        }
                        else
                        {
                            // The first log-in returned no user id.
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            Acr.UserDialogs.UserDialogs.Instance.Alert("We could not log you in. Please login with your email and password");
                        }
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        // The token request failed; the return ends Post here, which the other
                        // failure branches reach by falling through.
                        Acr.UserDialogs.UserDialogs.Instance.Alert("We could not log you in. Please login with your email and password");
                        return;
                    }
                    
                }
                else
                {
                    // Registration itself was refused, the only case outside the catch that shows
                    // the registration error popup.
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    
                    PopoutHelper.Instance.RegistrationErrorPopup();
                }
            }
            catch (Exception e)
            {
                // Any exception from a service call, a null result or the page swap lands here and
                // is shown as a registration failure, even after registration succeeded.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                
                PopoutHelper.Instance.RegistrationErrorPopup();
            }
        }
    }
}
