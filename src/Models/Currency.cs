/*
 * Pairs a currency code with its display name.
 */
namespace PelneFen.Models
{
    public class Currency
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
