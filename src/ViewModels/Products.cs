using System;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// A product of the other-products list: its card texts and the page that opens for it.
    /// </summary>
    public class Products
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string imgSource { get; set; }
        public Type TargetType { get; set; }
    }
}
