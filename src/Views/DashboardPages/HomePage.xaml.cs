using Flurl.Http;
using PelneFen.Services;
using PelneFen.Services.APIService;
using PelneFen.Services.Config;
using PelneFen.Services.Security;
using PelneFen.Views.CreditPages;
using PelneFen.Views.LeavePages;
using PelneFen.Views.LessonPages;
using PelneFen.Views.LoanPages;
using PelneFen.Views.PayHistPages;
using PelneFen.Views.ProfilePages;
using PelneFen.Views.PurchaseOrderPages;
using PelneFen.Views.QRCodePages;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

using Plugin.LatestVersion;
using PelneFen.Model;
using PelneFen.Views.ProfilePages.TaxRelief;
using PelneFen.Views.LeavePages.LeaveList;
using PelneFen.Views.ClaimPages.ClaimChoosePages;
using static PelneFen.Services.Constants;
using Microsoft.AppCenter.Crashes;
using Plugin.Geolocator;
using PelneFen.Model.Permission;
using PelneFen.Views.ClaimPages;
using PelneFen.Views.LoanPages.LoanApplication;
using PelneFen.Services.DBService;
using PelneFen.Services.EventTracker;
using System.Net.Http;
using PelneFen.ViewModels;
using Xamarin.Essentials;
using Syncfusion.XForms.PullToRefresh;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.Views.BaseForgotPasswordPages;
using Syncfusion.XForms.Buttons;
using PelneFen.Views.DashboardPages.SearchForms;
using System.Runtime.CompilerServices;
using PelneFen.Services.UtilService;
using Syncfusion.XForms.TabView;
using PelneFen.Views.DashboardPages.OvertimeTabs;
using Newtonsoft.Json;
using PelneFen.Services.SlotQR;
using PelneFen.Model.QR;
using PelneFen.Views.WithdrawalPages;
using PelneFen.Views.AttendancePages;
using PelneFen.Views.AttendancePages.AttendanceDataList;
using PelneFen.Services.UtilService.AlertDialogService;
using PelneFen.Services.LocationService;

namespace PelneFen.Views.DashboardPages
{
    /// <summary>
    /// Plain data holder with public setters and no constructor logic, so any property may be null
    /// or empty until a caller assigns it. Nothing here validates or normalises the values.
    /// </summary>
    public class NewsFeed
    {
        public string Title { get; set; }
        /// <summary>
        /// Kept as a string rather than a DateTime, so this type neither parses nor orders entries
        /// by time. Any sorting or formatting must happen where the value is produced or displayed.
        /// </summary>
        public string Time { get; set; }
        public string Message { get; set; }
    }
}
