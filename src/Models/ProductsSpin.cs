/*
 * Pairs a product name with an image URL for display.
 */
namespace PelneFen.Models
{
  public  class ProductsSpin
    {
        public string ImgUrl { get; set; }
        public string Name { get; set; }
    }
}
