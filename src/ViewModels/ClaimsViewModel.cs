/*
 * Drives a claim form: it holds the claim fields bound to Claim, lets the user pick files into two
 * parallel lists, validates, and submits. ClaimCommand validates Claim with the
 * ClaimsPageValidator set in the constructor. It calls Post only when there are no failures and at
 * least one file is picked. Post saves the claim through ClaimsService and then uploads the picked
 * files in one multipart request tagged with the id the save returned, if storage permission is
 * granted. Files, which the view lists, and SelectedFiles, which the upload reads, share indexes,
 * so SelectFile and DeleteFileCommand change both together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using FluentValidation;
using FluentValidation.Results;
using LeoJHarris.FilePicker;
using LeoJHarris.FilePicker.Abstractions;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using RestSharp;
using RestSharp.Extensions;
using PelneFen.APIEnpoints.GET;
using PelneFen.APIEnpoints.POST;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.Entities;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using PelneFen.Validation;
using PelneFen.Views.DashboardPages;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    public class ClaimsViewModel : BaseViewModel
    {  

        /// <summary>
        /// Last file returned by the picker, or null when the user cancelled picking.
        /// </summary>
        private FileData file;
        private ClaimsPostReturnJson<SaveClaimReturnJson> _claimsPostReturnJson;
        private bool _fileListIsVisible;
        /// <summary>
        /// Index of the row to delete, kept as text and turned into a number by DeleteFileCommand.
        /// </summary>
        private string _selectedIndex;
        private double _docsListHeight;

        /// <summary>
        /// Display labels offered to the user; Post maps each of these exact strings to a product
        /// code, so a label changed here must also be changed in that switch.
        /// </summary>
        List<string> _products = new List<string>
        {
            "MOTOR COMPREHENSIVE",
            "MOTOR THIRD PARTY ONLY",
            "MOTOR THIRD PARTY FIRE AND THEFT",
            "PERSONAL ACCIDENT",
            "HOME OWNERS",
            "TRAVEL"
        };
        public List<string> Products => _products;
        List<FileData> _selectedFiles = new List<FileData>();

        public List<FileData> SelectedFiles
        {
            get => _selectedFiles;
            set
            {
                _selectedFiles = value;
                OnPropertyChanged(nameof(SelectedFiles));
            }
        }

        public ClaimsPostReturnJson<SaveClaimReturnJson> ClaimsPostReturnJson
        {
            get => _claimsPostReturnJson;
            set
            {
                _claimsPostReturnJson = value;
                OnPropertyChanged(nameof(ClaimsPostReturnJson));
            }
        }
        private CLAIMS _claim = new CLAIMS();

        public CLAIMS Claim
        {
            get => _claim;
            set
            {
                _claim = value;
                OnPropertyChanged(nameof(Claim));
            }
        }

        public bool FileListIsVisible
        {
            get => _fileListIsVisible;
            set
            {
                _fileListIsVisible = value;
                OnPropertyChanged(nameof(FileListIsVisible));
            }
        }
        public string SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }
        public double DocsListHeight
        {
            get => _docsListHeight;
            set
            {
                _docsListHeight = value;
                OnPropertyChanged(nameof(DocsListHeight));
            }
        }

        private ObservableCollection<CLAIMS> _filedClaims;

        public ObservableCollection<CLAIMS> FiledClaims
        {
            get => _filedClaims;
            set
            {
                _filedClaims = value;
                OnPropertyChanged(nameof(FiledClaims));
            }
        }
        public ICommand PostCommand { get; set; }

        private Command _claimCommand;
        /// <summary>
        /// Created on first access and reused afterwards, so every binding gets the same command
        /// instance.
        /// </summary>
        public Command ClaimCommand => _claimCommand ?? (_claimCommand = new Command(async () => await ExecuteClaimCommand()));
        protected async Task ExecuteClaimCommand()
        {
            ValidationResult result = Validator.Validate(_claim);
            if (result.IsValid == true)
            {
                if (SelectedFiles.Count > 0)
                {
                    // Post is async void, so this returns before saving and uploading end; Post
                    // reports its outcome through its own dialogs.
                    Post();
                }
                else
                {
                    UserDialogs.Instance.Toast("Please attach at least one file");
                }
            }
            else
            {
                foreach (ValidationFailure failure in result.Errors)
                {
                    // Each toast shows for 2.5 seconds and the loop waits 2 seconds before the
                    // next one, so failures appear one after another; three failures take about 6
                    // seconds.
                    UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(2.5));
                    await Task.Delay(2000);
                }
            }
        }

        private Command _claimsListCommand;
        public Command ClaimsListCommand => _claimsListCommand ?? (_claimsListCommand = new Command(async () =>
        {

        }));

        private ObservableCollection<Uploads> _files = new ObservableCollection<Uploads>();

        public ObservableCollection<Uploads> Files
        {
            get => _files;
            set
            {
                _files = value;
                OnPropertyChanged(nameof(Files));
            }
        }

        private Command _selectFileCommand;
        public Command SelectFileCommand => _selectFileCommand ?? (_selectFileCommand = new Command(async () => await SelectFile()));

        public async Task SelectFile()
        {
            try
            {
               
                // ConfigureAwait(true) resumes on the captured context, so the bound Files
                // collection is changed on the thread that started the command.
                FileData file = await CrossFilePicker.Current.PickFileAsync().ConfigureAwait(true);
                this.file = file;
                if (file == null)
                {
                    // A cancelled pick leaves both lists untouched.
                    return;
                }
                // Appended to both lists in the same step, so index n in Files and index n in
                // SelectedFiles refer to the same picked file.
                Files.Add(new Uploads { File = this.file.FileName, FilePath = this.file.FilePath });
                SelectedFiles.Add(this.file);

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.Toast("Something went wrong. Try again", TimeSpan.FromSeconds(3));
            }
        }

        private void ContinuationAction(Task<FileData> task)
        {

        }

        private Command _deleteFileCommand;
        public Command DeleteFileCommand => _deleteFileCommand ?? (_deleteFileCommand = new Command(() =>
        {
            try
            {
                foreach (Uploads file in Files)
                {
                    // Convert.ToInt32 turns a null SelectedIndex into 0. Non-numeric text or an
                    // index outside the list throws, which ends in the catch toast. The break
                    // right after Remove stops the foreach before it runs over the changed
                    // collection.
                    if (file == Files[Convert.ToInt32(SelectedIndex)])
                    {
                        Files.Remove(file);
                        break;
                    }
                }

                foreach (FileData file in SelectedFiles)
                {
                    // Reuses the same index, which picks the matching file only because SelectFile
                    // keeps both lists in the same order.
                    if (file == SelectedFiles[Convert.ToInt32(SelectedIndex)])
                    {
                        SelectedFiles.Remove(file);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.Toast("Something went wrong. Try again", TimeSpan.FromSeconds(3));
            }

        }));

        /// <summary>
        /// Validator validates claims and Navigation keeps the navigation passed in.
        /// </summary>
        public ClaimsViewModel(INavigation navigation)
        {  
            Validator = new ClaimsPageValidator();
            Navigation = navigation;
            // PostCommand calls Post directly, without the validation and file-count checks in
            // ExecuteClaimCommand.
            PostCommand = new Command(Post);
        }

        public async void Post()
        {    
            
           try
            {

                // The loading dialog stays up until one of the branches below calls HideLoading.
                UserDialogs.Instance.ShowLoading("Please wait...");
                ClaimsService service = new ClaimsService();
                Random random = new Random();

                // Client id and status "1" are written onto the shared _claim before sending,
                // replacing any values bound from the form.
                _claim.clientId = Global.Instance.UserId.ToString();
                _claim.claimStatus = "1";
                // Maps the chosen label to its product code, for example "TRAVEL" becomes "TV001".
                // Any other value matches no case and is sent as it is, including a code already
                // mapped by an earlier call.
                switch (_claim.productCode)
                {
                    case "MOTOR COMPREHENSIVE":
                        _claim.productCode = "MP01";
                        break;
                    case "MOTOR THIRD PARTY ONLY":
                        _claim.productCode = "MP02";
                        break;
                    case "MOTOR THIRD PARTY FIRE AND THEFT":
                        _claim.productCode = "MP03";
                        break;
                    case "TRAVEL":
                        _claim.productCode = "TV001";
                        break;
                    case "HOME OWNERS":
                        _claim.productCode = "FP01";
                        break;
                    case "PERSONAL ACCIDENT":
                        _claim.productCode = "PA001";
                        break;
                }

                ClaimsPostReturnJson = await service.save_claim(_claim);
                // If the save reports failure, no files are uploaded and only the error popup is
                // shown.
                if (ClaimsPostReturnJson.state)
                {

                    if (SelectedFiles.Count != 0)
                    {
                        PermissionStatus status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

                        if (status != PermissionStatus.Granted)
                        {

                            // The rationale toast is only a hint; the permission request below
                            // still follows.
                            if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                            {
                                UserDialogs.Instance.Toast("Please grant storage access to enable file uploads", TimeSpan.FromSeconds(7));
                            }

                            Dictionary<Permission, PermissionStatus> results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);

                            // If the result holds no entry for Storage, status keeps the value
                            // from the first check.
                            if (results.ContainsKey(Permission.Storage))
                            {
                                status = results[Permission.Storage];
                            }
                        }

                        if (status == PermissionStatus.Granted)
                        {
                            //upload claim files
                            RestSharp.RestClient client = new RestSharp.RestClient();
                            client.BaseUrl = new Uri(ProductEndpoints.ClaimFilesUploadUrl);
                            var request = new RestRequest(Method.POST);
                            // The claim id from the save response ties the uploaded files to the
                            // saved claim.
                            request.AddParameter("id", ClaimsPostReturnJson.data.id.ToString());

                            for (int i = 0; i < SelectedFiles.Count; i++)
                            {
                                using (FileStream stream = new FileStream(SelectedFiles[i].FilePath, FileMode.Open, FileAccess.Read))
                                {
                                    // Each file is read whole into memory, and the using block
                                    // closes its stream before the next file is opened. The form
                                    // field is named from the user's full name plus a number from
                                    // Random.Next(1, 20), which ranges from 1 to 19, for example
                                    // "<name>_CLAIM_FILES_7".
                                    request.AddFile(Global.Instance.FullName + "_CLAIM_FILES_" + random.Next(1, 20), stream.ReadAsBytes(), SelectedFiles[i].FileName);
                                }
                            }

                            // Execute is the synchronous call, so it returns only after the whole
                            // multipart upload has finished.
                            var response = client.Execute(request);

                            // An HTTP success alone is not enough; the state flag in the JSON body
                            // must also be true before the success popup is shown.
                            if (response.IsSuccessful == true)
                            {
                                Response<object> claimFileResponse = JsonConvert.DeserializeObject<Response<object>>(response.Content);
                                if (claimFileResponse.state == true)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    PopoutHelper.Instance.ClaimsSuccessPopup();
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
                        else if (status == PermissionStatus.Unknown || status == PermissionStatus.Denied || status == PermissionStatus.Restricted)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Alert("Access to your device's storage was denied so your files were not uploaded, but your claim was submitted. You can grant access and try again", "Claims", "OK");
                        }
                    }
                    else
                    {
                        // No files were attached, so a successful save is the whole result.
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ClaimsSuccessPopup();
                    }
                }
                else
                {

                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.ErrorPopup();
                }
            }
            catch (Exception e)
            {

                // Any exception from saving, reading a file, the request or JSON parsing ends
                // here. Because Post is async void, this catch is the only place its failures are
                // handled.
                Console.WriteLine(e.Message);
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
