/*
 * Xamarin.Forms page whose constructor only builds its layout defined in XAML.
 */
using Xamarin.Forms;

namespace PelneFen.Views
{
    public partial class PolicySummaryPage : ContentPage
    {
        public PolicySummaryPage()
        {
            InitializeComponent();
        }
    }
}
