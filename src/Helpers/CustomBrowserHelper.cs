/*
 * Opens a web address in an in-app browser whose toolbar is tinted with one color on both Chrome
 * and Safari when the share plugin is supported, and otherwise hands the address to the device's
 * URI handler. Any exception, including a malformed url, is replaced by a short toast.
 */
using Xamarin.Essentials;
using System;
using Xamarin.Forms;
using Acr.UserDialogs;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace PelneFen.Helpers
{
    public class CustomBrowserHelper
    {
        public static CustomBrowserHelper Instance
        {
            // Each read builds a new object; the class keeps no state, so this is equivalent to
            // calling new.
            get { return new CustomBrowserHelper(); }
        }

        public async void OpenBrowser(string url)
        {
            try
            {
                // The fallback skips all styling; new Uri throws on a malformed url, and the catch
                // below turns that into the toast.
                if (!CrossShare.IsSupported)
                {
                    Device.OpenUri(new Uri(url));
                    return;
                }

                var toolbarColor = new ShareColor() {R = 237, G = 43, B = 39};

                var options = new BrowserOptions
                {
                    ChromeShowTitle = true,
                    ChromeToolbarColor = toolbarColor,
                    SafariBarTintColor = toolbarColor,
                    UseSafariReaderMode = false,
                    UseSafariWebViewController = true
                };

                await CrossShare.Current.OpenBrowser(url, options);

            }
            catch (Exception e)
            {
                UserDialogs.Instance.Toast("Unfortunately, something went wrong. Please try again", TimeSpan.FromSeconds(3.5));
            }

        }
    }
}
