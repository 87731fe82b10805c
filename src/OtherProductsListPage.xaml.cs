/*
 * Shows a fixed list of three insurance products and opens the page for whichever one the user
 * picks. Each entry carries the page type to open, so selection needs no per-product code.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.ViewModels;

namespace PelneFen
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherProductsListPage : ContentPage
    { 
        public OtherProductsListPage()
        {
            InitializeComponent();
            // The handler is attached before the items are set, so every selection after
            // construction reaches OnItemSelected.
            ProductsList.ItemSelected += OnItemSelected;
            ProductsList.ItemsSource = new List<Products>
            {
                new Products{Title = "Fire", Description = "We offer the best fire protection for clients", imgSource = "firered.png", TargetType = typeof(FirePage) },
                new Products{Title = "Marine", Description = "Insure yourself against marine accidents and risks", imgSource = "marinered.png", TargetType = typeof(MarinePage)},
                new Products{Title = "House Burglary", Description = "Offers affordable premiums that are guaranted to remain level ...", imgSource = "housethiefred.png", TargetType = typeof(BurglaryPage)},
            };
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as Products;
            if (item != null)
            {
                // Activator.CreateInstance builds the page from its type, so each TargetType needs
                // a parameterless constructor and must derive from Page.
                await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
                // Clearing the selection lets the same product be tapped again. The resulting null
                // selection is skipped by the check above.
                ProductsList.SelectedItem = null; 
            }
        }
    }
}
