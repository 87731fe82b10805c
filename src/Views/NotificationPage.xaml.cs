using System;
using Microsoft.AppCenter.Push;
using PelneFen.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    /// <summary>
    /// Shows a notification: one fetched from the server, or a push that carries its own title
    /// and message.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : PopupPage
    {
        public NotificationPage(Notification notification)
        {
            InitializeComponent();
            BindingContext = notification;
        }

        public NotificationPage(PushNotificationReceivedEventArgs notification)
            : this(new Notification { Title = notification.Title, Message = notification.Message })
        {
        }

        private async void CloseBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
