/*
 * Runs two password flows for bound pages: changing the signed-in user's password and requesting a
 * reset by email. A change first runs the validator over ChangePasswordJson. It then signs in with
 * the old password to get a token and sends the change request with that token. A reset needs only
 * ResetEmail and one service call. Both flows show a loading dialog, hide it on every outcome,
 * report through PopoutHelper popups and, on success, pop a popup through _changePasswordPopup in
 * a platform-dependent order.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using PelneFen.Validation;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    public class PasswordViewModel : BaseViewModel
    {
        private string _resetEmail;
        private ChangePasswordJson _changePasswordJson = new ChangePasswordJson();
        private Response<object> _changePassword = new Response<object>();
        private Response<object> _resetPassword = new Response<object>();
        /// <summary>
        /// _signInData is reused across change attempts, and each attempt overwrites its
        /// grant_type, userName and password before asking for a token.
        /// </summary>
        private SignInData _signInData = new SignInData();
        private ReturnTokenData _sSignedin = new ReturnTokenData();
        private ReturnUserData _userData = new ReturnUserData();
        private UserMigrationJson _userMigration = new UserMigrationJson();
        private Command _changePasswordCommand;
        private Command _resetPasswordCommand;

        /// <summary>
        /// Validator is assigned here, so validation works only on instances built through this
        /// constructor.
        /// </summary>
        public PasswordViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new PasswordValidator();
            MiscHelper.Instance.CheckInternetConnectivity();
        }

        /// <summary>
        /// Each setter raises PropertyChanged with a literal name, so renaming a property means
        /// changing its string too, or bindings stop refreshing.
        /// </summary>
        public string ResetEmail
        {
            get { return _resetEmail; }
            set
            {
                _resetEmail = value;
                OnPropertyChanged("ResetEmail");
            }
        }

        public ChangePasswordJson ChangePasswordJson
        {
            get { return _changePasswordJson; }
            set
            {
                _changePasswordJson = value;
                OnPropertyChanged("ChangePasswordJson");
            }
        }

        public Response<object> ChangePassword
        {
            get { return _changePassword; }
            set
            {
                _changePassword = value;
                OnPropertyChanged("ChangePassword");
            }
        }

        public Response<object> ResetPassword
        {
            get { return _resetPassword; }
            set
            {
                _resetPassword = value;
                OnPropertyChanged("ResetPassword");
            }
        }

        public SignInData SignInData
        {
            get { return _signInData; }
            set
            {
                _signInData = value;
                OnPropertyChanged("SignInData");
            }
        }

        public ReturnTokenData SSignedin
        {
            get { return _sSignedin; }
            set
            {
                _sSignedin = value;
                OnPropertyChanged("SSignedin");
            }
        }

        public ReturnUserData UserData
        {
            get { return _userData; }
            set
            {
                _userData = value;
                OnPropertyChanged("UserData");
            }
        }

        public UserMigrationJson UserMigration
        {
            get { return _userMigration; }
            set
            {
                _userMigration = value;
                OnPropertyChanged("UserMigration");
            }
        }

        /// <summary>
        /// Both commands are created on first access and then cached; Command does not await the
        /// lambda's task, so errors have to be handled inside the methods it calls.
        /// </summary>
        public Command ChangePasswordCommand => _changePasswordCommand ?? (_changePasswordCommand
            = new Command(async () => await ValidateChangePasswordTask()));

        public Command ResetPasswordCommand => _resetPasswordCommand ?? (_resetPasswordCommand
            = new Command(async () => await ResetPasswordTask()));

        public async Task ValidateChangePasswordTask()
        {
            // Validation reads the backing field, so it sees whatever bound edits were made to the
            // current ChangePasswordJson object.
            var results = Validator.Validate(_changePasswordJson);
            if (results.IsValid)
            {
                await ChangePasswordTask();
            }
            else
            {
                // Failures are shown one after another: each toast lasts 3 s but the next one
                // starts 1.5 s later, so three errors take about 4.5 s to run through.
                foreach (var failure in results.Errors)
                {
                    UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(3));
                    await Task.Delay(1500);
                }
            }
        }


        public async Task ChangePasswordTask()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                var service = new PasswordService();
                var siservice = new SigninService();
                // The user name comes from the global session, not from the form, and is copied
                // into both the change request and the sign-in request.
                _changePasswordJson.userName = Global.Instance.UserName;
                _signInData.grant_type = "password";
                _signInData.userName = Global.Instance.UserName;
                _signInData.password = _changePasswordJson.oldPassword;

                // Signing in with the old password checks it: if the returned state is false, the
                // change request is never sent and the password-change error popup appears
                // instead.
                SSignedin = await siservice.GetToken(_signInData);
                if (SSignedin.state)
                {
                    // The access token from the sign-in just made authorizes the change call.
                    ChangePassword =
                        await service.ChangePassword(_changePasswordJson, SSignedin.access_token);
                    if (ChangePassword.state)
                    {
                        UserDialogs.Instance.HideLoading();

                        // Popup order differs by platform: Android shows the success popup before
                        // popping, while iOS pops first; on any other platform nothing follows the
                        // hidden loading dialog.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                PopoutHelper.Instance.ChangePasswordPopup();
                                await _changePasswordPopup.PopPopupAsync();
                                break;
                            case Device.iOS:
                                await _changePasswordPopup.PopPopupAsync();
                                PopoutHelper.Instance.ChangePasswordPopup();
                                break;
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.PasswordChangeErrorPopup();
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.PasswordChangeErrorPopup();
                }
            }
            catch (Exception)
            {
                // Any exception, including one from the token or change call, hides the loading
                // dialog and shows the generic error popup rather than the password-change one.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        public async Task ResetPasswordTask()
        {
            try
            {
                // This runs before the loading dialog appears, so an empty address only raises a
                // toast; an address made only of whitespace passes and is sent.
                if (string.IsNullOrEmpty(_resetEmail))
                {
                    UserDialogs.Instance.Toast("Please provide your email address", TimeSpan.FromSeconds(2.5));
                    return;
                }

                UserDialogs.Instance.ShowLoading("Please wait...");
                var service = new PasswordService();
                ResetPassword = await service.ResetPassword(_resetEmail);
                if (ResetPassword.state)
                {
                    UserDialogs.Instance.HideLoading();
                    // Same platform-specific ordering as in ChangePasswordTask, here with the
                    // reset success popup.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            PopoutHelper.Instance.PasswordResetSuccessPopup();
                            await _changePasswordPopup.PopPopupAsync();
                            break;
                        case Device.iOS:
                            await _changePasswordPopup.PopPopupAsync();
                            PopoutHelper.Instance.PasswordResetSuccessPopup();
                            break;
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // A false state from the service gets the reset error popup, while a thrown
                    // exception falls to the generic error popup below.
                    PopoutHelper.Instance.PasswordResetErrorPopup();
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
