// Stand-in for Rg.Plugins.Popup (not served here): the popup stack (PopupNavigation) and the INavigation
// extensions the app calls. A pushed popup joins the app (Parent = Application.Current), its own Navigation
// goes to the navigation of the app's main page, whichever page pushed it (PremiumDisplayPage pushes PaymentPage
// there and then pops the modal buy page above it), and it appears; a popped one disappears.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        /// <summary>The popups shown, bottom first; the last one is on top.</summary>
        public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true) => PushAsync(page, animate, Application.Current?.MainPage?.Navigation);

        internal Task PushAsync(PopupPage page, bool animate, INavigation pages)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (stack.Contains(page)) throw new InvalidOperationException("The page has already been pushed");
            stack.Add(page);
            page.Parent = Application.Current;
            if (page.Navigation is NavigationProxy own && pages != null && pages != own) own.Inner = pages;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true) => Pop(1);

        public Task PopAllAsync(bool animate = true) => Pop(stack.Count);

        Task Pop(int count)
        {
            if (stack.Count == 0) throw new InvalidOperationException("No Page in PopupStack");
            for (; count > 0; count--)
            {
                var page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                page.SendDisappearing();
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);

        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAsync(animate);

        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAllAsync(animate);
    }
}
