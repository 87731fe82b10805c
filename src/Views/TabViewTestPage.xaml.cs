/*
 * Drives a custom four-tab bar that sits over an SfTabView. Each tap handler gives its own tab the
 * highlight color and highlighted image, sets the tab view's SelectedIndex to that tab's position,
 * and gives the other three tabs the inactive color and plain images. No selection state is stored
 * apart from the controls themselves, so every handler must reset all the other tabs. The
 * constructor gives the products tab its selected look.
 */
using System;
using Syncfusion.XForms.TabView;
using PelneFen.Views.DashboardPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabViewTestPage: ContentPage
    {
        public TabViewTestPage()
        {
            // InitializeComponent has to run first because it creates the named labels, images and
            // tab view used below.
            InitializeComponent();
            ProductsLabel.TextColor = Color.FromHex("#ed2b27");
            ProductsImage.Source = "file_red.png";
        }

        /// <summary>
        /// Index 0 has to match the products item's position in the tab view, and the other
        /// handlers use 1 to 3 for their tabs.
        /// </summary>
        void ProductsTab_OnTapped(object sender, EventArgs e)
        {
            ProductsLabel.TextColor = Color.FromHex("#ed2b27");
            ProductsImage.Source = "file_red.png";
            SfTabView.SelectedIndex = 0;
            
            PoliciesLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            PoliciesImage.Source = "binder.png";
            ClaimsImage.Source = "claim.png";
            MoreImage.Source = "more.png";
        }
        
        /// <summary>
        /// If a fifth tab is added, every handler must reset its label and image, or it stays
        /// highlighted after another tab is tapped.
        /// </summary>
        void MyPoliciesTab_OnTapped(object sender, EventArgs e)
        {
            PoliciesLabel.TextColor = Color.FromHex("#ed2b27");
            PoliciesImage.Source = "binder_red.png";
            SfTabView.SelectedIndex = 1;
            
            ProductsLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            ClaimsImage.Source = "claim.png";
            MoreImage.Source = "more.png";
        }

        void ClaimsTab_OnTapped(object sender, EventArgs e)
        {
            ClaimsLabel.TextColor = Color.FromHex("#ed2b27");
            ClaimsImage.Source = "claim_red.png";
            SfTabView.SelectedIndex = 2;
            
            ProductsLabel.TextColor = Color.FromHex("#807575");
            PoliciesLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            PoliciesImage.Source = "binder.png";
            MoreImage.Source = "more.png";
        }

        /// <summary>
        /// The two color strings are repeated in every handler, so a color change has to be made in
        /// all of them.
        /// </summary>
        void MoreTab_OnTapped(object sender, EventArgs e)
        {
            MoreLabel.TextColor = Color.FromHex("#ed2b27");
            MoreImage.Source = "more_red.png";
            SfTabView.SelectedIndex = 3;

            ProductsLabel.TextColor = Color.FromHex("#807575");
            PoliciesLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            PoliciesImage.Source = "binder.png";
            ClaimsImage.Source = "claim.png";
        }
        
    }
}
