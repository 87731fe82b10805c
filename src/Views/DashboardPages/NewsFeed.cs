/*
 * Declares a plain data holder with three settable string properties and no behavior of its own,
 * so callers fill and read its values directly.
 */
using Flurl.Http;
using PelneFen.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

using Plugin.LatestVersion;
using System.Net.Http;
using PelneFen.ViewModels;
using Xamarin.Essentials;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.Buttons;
using System.Runtime.CompilerServices;
using Syncfusion.XForms.TabView;
using Newtonsoft.Json;

namespace PelneFen.Views.DashboardPages
{
    public class NewsFeed
    {
        public string Title { get; set; }
        /// <summary>
        /// Kept as text, so no date parsing or format check happens here.
        /// </summary>
        public string Time { get; set; }
        public string Message { get; set; }
    }
}
