/*
 * Checks the feedback with the validator set in the constructor and stops if it fails. Otherwise
 * it adds the customer's email and phone from Global and sends it while a loading dialog shows.
 * The server's state decides between closing the popup with a success message and showing the
 * server's own message.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Services.Post;
using PelneFen.Validation;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The feedback form: the message is validated, sent with the customer's contacts, and the
    /// popup closes on success.
    /// </summary>
    public class FeedbackViewModel : BaseViewModel
    {
        private Feedback _feedback = new Feedback();
        private Command _feedbackCommand;

        public FeedbackViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new FeedbackPageValidator();
        }

        public Feedback Feedback
        {
            get { return _feedback; }
            set { _feedback = value; OnPropertyChanged("Feedback"); }
        }

        public Command FeedbackCommand => _feedbackCommand ?? (_feedbackCommand
            = new Command(async () => await SendFeedbackTask()));

        public async Task SendFeedbackTask()
        {
            if (!await IsValid(_feedback))
                return;
            UserDialogs.Instance.ShowLoading("Please wait...");
            // The contacts are written into the bound Feedback itself rather than a copy, so they
            // are still on it if a failed send is tried again.
            _feedback.email = Global.Instance.UserEmail;
            _feedback.phoneNumber = Global.Instance.UserTel;
            var saved = await new FeedbackService().save_feedback(_feedback);
            UserDialogs.Instance.HideLoading();
            if (saved.state)
            {
                // The feedback popup is closed first, so the success popup shows over the page
                // beneath it rather than stacking on the form.
                await Navigation.PopPopupAsync();
                PopoutHelper.Instance.SuccessPopup();
            }
            else
            {
                // On failure the popup stays open with the text as typed, so the customer can send
                // again.
                PopoutHelper.Instance.CustomErrorPopup(saved.message);
            }
        }
    }
}
