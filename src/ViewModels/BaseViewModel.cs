using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// Base of the view models: change notification, the navigation a page hands in and the
    /// validator of the form. The validators are dynamic, as each view model validates its own
    /// model type.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public INavigation apm { get; set; }

        public INavigation Navigation { get; set; }

        public INavigation PageNavigation { get; set; }

        /// <summary>The popup the change-password form shows in: the page's own navigation.</summary>
        protected INavigation _changePasswordPopup => Navigation;

        public dynamic apn { get; set; }

        public dynamic APN { get; set; }

        public dynamic Validator { get; set; }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
