/*
 * Holds a nullable integer id and a double charge.
 */
namespace PelneFen.Models.GetModels
{
    public class Delivery
    {
        public int? id { get; set; }
        public double charge { get; set; }
    }
}
