/*
 * Code-behind for a page that lists branches, with the list's items and commands supplied by a
 * BranchesViewModel. Typing in the search bar filters the Syncfusion list by branch name, and
 * selecting a row writes that row's position into a label. A tap gesture returns to the previous
 * page, and the directions button opens a fixed map address.
 */
using System;
using Syncfusion.ListView.XForms;
using PelneFen.Models;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.ToolbarItemsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BranchesPage : ContentPage
    {
        private SearchBar searchBar;
        public BranchesPage()
        {
            InitializeComponent();
            // The view model is given this page's Navigation so it can move between pages itself.
            BindingContext  = new BranchesViewModel(Navigation);
            // Only iOS gets these adjustments; other platforms keep the XAML values.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    NavigationPage.SetTitleIcon (this,"star_logo.png");
                    searchBranches.Margin = new Thickness(0, 0, 0, 0);
                    MainFrame.HasShadow = false;
                    break;
            }
        }

        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
           await Navigation.PopAsync();
        }

        private void BtnDirections_OnClicked(object sender, EventArgs e)
        {

            try
            {
                // A failure to open the address is written to the console and then rethrown.
                Device.OpenUri(new Uri("https://www.google.com/maps/place/Example+Insurance+-+Main+Branch/@5.5994313,-0.1802636,17z/data=!3m1!4b1!4m5!3m4!1s0xfdf9afcb3047e37:0x9ad119dc27cab09b!8m2!3d5.599426!4d-0.1780749"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
           
            
        }
        
        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            searchBar = sender as SearchBar;
            if (BranchesList.DataSource != null)
            {
                // RefreshFilter re-runs the filter over every item on each keystroke, so the list
                // follows the current text; with no DataSource the keystroke is ignored.
                BranchesList.DataSource.Filter = FilterBranches;
                BranchesList.DataSource.RefreshFilter();
            }

        }

        private bool FilterBranches(object obj)
        {
            // Empty or null text keeps every item; otherwise only Branches items whose name
            // contains the text, ignoring case, stay, so "acc" keeps "Accra".
            if (String.IsNullOrEmpty(searchBranches?.Text))
                return true;
            else
            {
                if (obj is Branches item)
                {
                    if (item.BranchName.ToLower().Contains(searchBranches.Text.ToLower()))
                        return true;
                    else
                        return false;
                }

                return false;
            }
        }

        private void BranchesList_OnSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        { 
            var addedItems = e.AddedItems;
            if (addedItems == null || addedItems.Count == 0)
                return;
            // The index is the row's place among the filtered, displayed items, not in the full
            // source, and only the first added item counts.
            var  index = BranchesList.DataSource.DisplayItems.IndexOf(addedItems[0]);
            IndexLabel.Text = index.ToString();
        }
    }
}
