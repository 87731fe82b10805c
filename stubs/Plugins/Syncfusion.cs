// Stand-ins for Syncfusion.Licensing and Syncfusion.Xamarin.SfPopupLayout (not served here). RegisterLicense keeps
// the key it is given and decides nothing. SfPopupLayout.Show opens the popup and leaves it in
// StandIns.PhoneState.LastPopup, where the user (a test) can run its Accept/Decline commands.
using System.Windows.Input;
using StandIns;
using Xamarin.Forms;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static string Key { get; private set; }

        public static void RegisterLicense(string key) => Key = key;
    }
}

namespace Syncfusion.XForms.PopupLayout
{
    public enum AppearanceMode { OneButton, TwoButton }

    public class PopupStyle
    {
        public Color AcceptButtonTextColor { get; set; } = Color.Default;
        public Color DeclineButtonTextColor { get; set; } = Color.Default;
        public double CornerRadius { get; set; }
    }

    public class PopupView : View
    {
        public string HeaderTitle { get; set; }
        public string AcceptButtonText { get; set; }
        public string DeclineButtonText { get; set; }
        public ICommand AcceptCommand { get; set; }
        public ICommand DeclineCommand { get; set; }
        public AppearanceMode AppearanceMode { get; set; }
        public DataTemplate ContentTemplate { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public PopupStyle PopupStyle { get; } = new PopupStyle();
    }

    public class SfPopupLayout : ContentView
    {
        public PopupView PopupView { get; } = new PopupView();
        public bool IsOpen { get; set; }

        public void Show(bool isFullScreen = false)
        {
            IsOpen = true;
            PhoneState.LastPopup = this;
        }

        public void Dismiss() => IsOpen = false;
    }
}
