// The app's start on the phone stand-in: points PelneFen at the server and the phone's data folder, then starts it.
using System.Linq;
using Rg.Plugins.Popup.Services;

namespace StandIns
{
    public partial class Phone
    {
        public void Start(string serverRoot, string dataFolder)
        {
            PelneFen.APIEnpoints.ServerSetting.Root = serverRoot;
            PhoneState.DataFolder = dataFolder;
            PhoneState.Reset();
            TopPopup = () => PopupNavigation.Instance.PopupStack.LastOrDefault();
            Start(() =>
            {
                // The popup stack is process-wide: a new start shows none left by an earlier app.
                if (PopupNavigation.Instance.PopupStack.Count > 0) PopupNavigation.Instance.PopAllAsync(false);
                return new PelneFen.App();
            });
        }
    }
}
