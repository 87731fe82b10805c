/*
 * Backs a profile-editing screen: it holds the editable profile and lets the user take or pick a
 * photo, then pushes both to the server on update. The camera and gallery commands store the
 * chosen MediaFile in a shared field. They also flip two visibility flags so the view shows either
 * the avatar placeholder or the picture. Update reads that same field: it uploads a present photo
 * first and writes the returned path into the profile, then fetches a fresh token with the stored
 * credentials and saves the profile with it. On success the saved values are written to Settings
 * and then copied from Settings into Global.Instance, so both hold the same data.
 */
using PelneFen.APIEnpoints.POST;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Services.Post;
using PelneFen.Views;
using Acr.UserDialogs;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using Flurl.Http;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using Plugin.Media;
using System.IO;
using Plugin.Media.Abstractions;
using RestSharp;
using Plugin.LatestVersion.Abstractions;
using LeoJHarris.FilePicker.Abstractions;
using Plugin.LatestVersion;

namespace PelneFen.ViewModels
{
    class ProfileSettingsViewModel : BaseViewModel
    {
        private UpdatedData updatedData = new UpdatedData();
        /// <summary>
        /// Choices offered for the gender picker; Update converts only the exact upper-case values
        /// before sending.
        /// </summary>
        public List<string> Gender { get; } = new List<string>()
        {
            ("Male"),
            ("Female")
        };
        /// <summary>
        /// Update changes this object in place (status, gender, ids, userName, profilePicture)
        /// before sending it, so whatever the form has bound here is what gets saved.
        /// </summary>
        private UserInfo _userInfo = new UserInfo();
        public UserInfo UserInfo
        {
            get
            {
                return _userInfo;
            }
            set
            {
                _userInfo = value;
                OnPropertyChanged("UserInfo");
            }
        }

        private ReturnUserData _userData = new ReturnUserData();
        public ReturnUserData UserData
        {
            get
            {
                return _userData;
            }
            set
            {
                _userData = value;
                OnPropertyChanged("UserData");
            }
        }

        /// <summary>
        /// Holds the token response from the latest Update; its access_token is used for the save
        /// and then persisted.
        /// </summary>
        private ReturnTokenData _sSignedin = new ReturnTokenData();
        private string _selectedIndex;
        public string SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }
        public ReturnTokenData SSignedin
        {
            get
            {
                return _sSignedin;
            }
            set
            {
                _sSignedin = value;
                OnPropertyChanged("SSignedin");
            }
        }

        /// <summary>
        /// Credential object filled from Global.Instance inside Update and sent to the token
        /// request.
        /// </summary>
        private SignInData _signInData = new SignInData();
        public SignInData SignInData
        {
            get
            {
                return _signInData;
            }
            set
            {
                _signInData = value;
                OnPropertyChanged("SignInData");
            }
        }

        /// <summary>
        /// Starts as an empty stream source; the constructor or a photo command replaces it.
        /// </summary>
        private ImageSource _profilePicture = new StreamImageSource();
        public ImageSource ProfilePicture
        {
            get
            {
                return _profilePicture;
            }
            set
            {
                _profilePicture = value;
                OnPropertyChanged("ProfilePicture");
            }
        }
        /// <summary>
        /// In every shown assignment this flag and ProfilePictureIsVisible are set to opposite
        /// values, so exactly one of avatar or picture is shown.
        /// </summary>
        private bool _avatarIsVisible;

        public bool AvatarIsVisible
        {
            get
            {
                return _avatarIsVisible;
            }
            set
            {
                _avatarIsVisible = value;
                OnPropertyChanged("AvatarIsVisible");
            }
        }

        private bool _profilePicIsVisible;
        public bool ProfilePictureIsVisible
        {
            get
            {
                return _profilePicIsVisible;
            }
            set
            {
                _profilePicIsVisible = value;
                OnPropertyChanged("ProfilePictureIsVisible");
            }
        }

        private PostUserReturnJson<ReturnUserData> _profileSaveReturn = new PostUserReturnJson<ReturnUserData>();
        public PostUserReturnJson<ReturnUserData> ProfileSaveReturn
        {
            get
            {
                return _profileSaveReturn;
            }
            set
            {
                _profileSaveReturn = value;
                OnPropertyChanged("ProfileSaveReturn");
            }
        }

        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        Command _updateCommand;
        public Command UpdateCommand
        {
            get
            {
                return _updateCommand ??
                    (_updateCommand = new Command(async () => await ExecuteUpdateCommand()));
            }
        }

        /// <summary>
        /// Last photo taken or picked; Update uploads it when it is not null.
        /// </summary>
        MediaFile _mediaFile;
        /// <summary>
        /// Update is async void, so it cannot be awaited here and the returned task completes as
        /// soon as Update reaches its first await; Update handles its own exceptions.
        /// </summary>
        protected async Task ExecuteUpdateCommand()
        {
            Update();
        }

        Command _takePictureCommand;
        public Command TakePictureCommand
        {
            get
            {
                return _takePictureCommand ??
                    (_takePictureCommand = new Command(async () =>
                    {
                        try
                        {
                            // Both a camera and capture support are required; the toast names
                            // permissions but is shown for either missing capability.
                            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                            {
                                UserDialogs.Instance.Toast("Permission not granted to access your camera", TimeSpan.FromSeconds(3));
                                return;
                            }

                            // The directory and file name are fixed, so each capture asks for the
                            // same name.
                            MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                            {
                                Directory = "Sample",
                                Name = "profile_picture.png",
                                PhotoSize = PhotoSize.Full
                            });

                            // Assigned before the null check, so cancelling the camera also
                            // discards an earlier photo and Update then skips the upload.
                            _mediaFile = file;

                            if (file == null)
                            {
                                AvatarIsVisible = true;
                                ProfilePictureIsVisible = false;
                                return;
                            }

                            // The factory reads the field, not the local variable, each time the
                            // image loads, opening a new stream from the current photo.
                            ProfilePicture = ImageSource.FromStream(() =>
                            {
                                return _mediaFile.GetStream();
                            });

                            AvatarIsVisible = false;
                            ProfilePictureIsVisible = true;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            UserDialogs.Instance.Toast("Something went wrong. Please try again", TimeSpan.FromSeconds(3));
                        }
                    }));
            }
        }

        Command _selectPictureCommand;
        public Command SelectPictureCommand
        {
            get
            {
                return _selectPictureCommand ??
                    (_selectPictureCommand = new Command(async () =>
                    {
                        try
                        {
                            // Only picking support is checked here; no camera check applies to the
                            // gallery.
                            if (!CrossMedia.Current.IsPickPhotoSupported)
                            {
                                UserDialogs.Instance.Toast("Permission not granted to access your photo gallery", TimeSpan.FromSeconds(3));

                                return;
                            }

                            MediaFile file = await CrossMedia.Current.PickPhotoAsync(
                                new PickMediaOptions
                                {
                                    PhotoSize = PhotoSize.Full
                                });

                            // As with the camera, a cancelled pick clears any previously chosen
                            // photo.
                            _mediaFile = file;

                            if (file == null)
                            {
                                AvatarIsVisible = true;
                                ProfilePictureIsVisible = false;
                                return;
                            }

                            ProfilePicture = ImageSource.FromStream(() =>
                            {
                                return _mediaFile.GetStream();
                            });

                            AvatarIsVisible = false;
                            ProfilePictureIsVisible = true;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            UserDialogs.Instance.Toast("Something went wrong. Please try again", TimeSpan.FromSeconds(3));
                        }
                    }));
            }
        }


        private RestResponse<ProfileSaveReturn<string>> _profilePicUpload = new RestResponse<ProfileSaveReturn<string>>();
        public RestResponse<ProfileSaveReturn<string>> ProfilePicUpload
        {
            get
            {
                return _profilePicUpload;
            }
            set
            {
                _profilePicUpload = value;
                OnPropertyChanged("ProfilePicUpload");
            }
        }

        /// <summary>
        /// Chooses the initial display from the stored picture URL: a non-empty URL is shown
        /// through ImageSource's implicit conversion from string, otherwise the avatar placeholder
        /// is shown.
        /// </summary>
        public ProfileSettingsViewModel(INavigation navigation)
        {
            Navigation = navigation;

            if (!string.IsNullOrEmpty(Global.Instance.UserImgUrl))
            {

                AvatarIsVisible = false;
                ProfilePicture = Global.Instance.UserImgUrl;
                ProfilePictureIsVisible = true;
            }
            else
            {
                AvatarIsVisible = true;
                ProfilePictureIsVisible = false;
            }
        }
        /// <summary>
        /// Runs upload, token request and save in that order; each step stops the flow when it
        /// fails. Every exit path hides the loading dialog before showing a toast or popup.
        /// </summary>
        public async void Update()
        {
            try
            {


                // Shown here and hidden on each return path and in the catch block.
                UserDialogs.Instance.ShowLoading("Please wait...");

                var sis = new SigninService();
                var sus = new SignupService();

                // Every save sends status "2", whatever the loaded value was.
                _userInfo.status = "2";
                // The match is case-sensitive: only "MALE" and "FEMALE" become "M" and "F"; any
                // other value, including an already converted one, is sent unchanged.
                switch (_userInfo.gender)
                {
                    case "MALE":
                        _userInfo.gender = "M";
                        break;
                    case "FEMALE":
                        _userInfo.gender = "F";
                        break;
                }

                if (_mediaFile != null)
                {
                    // Sent as multipart field PROFILE_PIC. The file name is the full name with
                    // spaces turned into underscores, plus a random number from 1 to 999 (the
                    // upper bound of Next is exclusive), plus a suffix. For example, "A B" with 42
                    // gives "A_B42_profilepic.png".
                    var upload = await APIEnpoints.POST.ProductEndpoints.ProfilePicUploadUrl.PostMultipartAsync(
                        mp => mp.AddFile("PROFILE_PIC", _mediaFile.GetStream(), Global.Instance.FullName.Replace(" ", "_") + new Random().Next(1, 1000).ToString() + "_profilepic.png"))
                        .ReceiveJson<PostUserReturnJson<string>>();

                    // A failed upload returns before any profile field is saved, so the text
                    // changes are not sent either.
                    if (upload.state)
                    {
                        Console.WriteLine("Profile upload response: " + upload);
                        // The server returns a relative path in data, which is appended to the
                        // pictures' base address to form the stored picture URL.
                        _userInfo.profilePicture = APIEnpoints.ServerSetting.Host("https://portal.insurer.example/webserviceV2") + upload.data;
                    }
                    else
                    {


                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Unfortunately, your profile picture wasn't saved. Please try again", TimeSpan.FromSeconds(5));

                        return;
                    }
                }
                // Identity fields come from the signed-in session rather than the form; the user
                // name is kept equal to the email.
                _userInfo.uuid = Global.Instance.UserId;
                _userInfo.id = Global.Instance.Id;
                _userInfo.userName = _userInfo.email;

                // A new token is requested on every save with the stored email and password, using
                // the OAuth password grant.
                _signInData.userName = Global.Instance.UserEmail;
                _signInData.password = Global.Instance.Password;
                _signInData.grant_type = "password";

                SSignedin = await sis.GetToken(_signInData);
                if (SSignedin.state == true)
                {
                    // The save is authorised with the token just obtained, not with a previously
                    // stored one.
                    ProfileSaveReturn = await sus.Update(_userInfo, SSignedin.access_token);

                    if (ProfileSaveReturn.succeeded == true)
                    {
                        // Persisted values are taken from the object just sent, so gender is
                        // stored in its converted form and the password is the one used for the
                        // token.
                        Settings.UserId = _userInfo.uuid;
                        Settings.Id = _userInfo.id;
                        Settings.Email = _userInfo.email;
                        Settings.CNumber = _userInfo.phoneNumber;
                        Settings.UserName = _userInfo.email;
                        Settings.Password = _signInData.password;
                        Settings.DOB = _userInfo.birthDate;
                        Settings.FirstName = _userInfo.firstName;
                        Settings.LastName = _userInfo.lastName;
                        Settings.AccessToken = SSignedin.access_token;
                        Settings.Occupation = _userInfo.occupation;
                        Settings.PAddress = _userInfo.address;
                        Settings.Gender = _userInfo.gender;
                        Settings.FullName = _userInfo.firstName + " " + _userInfo.lastName;
                        // With no new photo, the current picture stays.
                        Settings.ProfileImage = _userInfo.profilePicture ?? Global.Instance.UserImgUrl;

                        // Global.Instance is refreshed from Settings after they are written, so
                        // the in-memory session matches what was persisted.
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
                        Global.Instance.Password = Settings.Password;
                        Global.Instance.UserImgUrl = Settings.ProfileImage;

                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ProfileUpdateSuccessPopup();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        // The save call returned but did not report success.
                        PopoutHelper.Instance.ErrorPopup();
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // The token request reported failure, so no save was attempted.
                    PopoutHelper.Instance.ErrorPopup();
                }
            }
            catch (Exception ex)
            {
                // Covers network and JSON errors from the upload, token and save calls, including
                // Flurl's exception for non-success HTTP status on the upload.
                UserDialogs.Instance.HideLoading();
                Console.WriteLine(ex);
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
