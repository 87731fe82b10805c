/*
 * Builds a fixed list of four insurance products, each pairing an image file name with a display
 * name, in a bindable collection filled once when the view model is created.
 */
using System.Collections.ObjectModel;
using PelneFen.Models;

namespace PelneFen.ViewModels
{
    public class OtherProductsViewModel
    {
        public ObservableCollection<ProductsSpin> ProductsSpins { get; set; }

        public OtherProductsViewModel()
        {
            // List order here is the display order; later adds or removes notify bound views, but
            // assigning a new collection to the property raises no change notice.
            ProductsSpins = new ObservableCollection<ProductsSpin>
            {
                new ProductsSpin
                {
                    ImgUrl = "fireinsurance.png",
                    Name = "Fire"
                },
                new ProductsSpin
                {
                    ImgUrl = "marines.png",
                    Name = "Marine"
                },
                new ProductsSpin
                {
                    ImgUrl = "contractorsrisk.png",
                    Name = "Constructors' Risk"
                },
                new ProductsSpin
                {
                    ImgUrl = "housebreakinginsurance.png",
                    Name = "House Burglary"
                }
            };
        }
    }
}
