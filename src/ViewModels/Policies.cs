/*
 * Holds a name, a number and an icon URL for one policy entry.
 */
namespace PelneFen.ViewModels
{
    class Policies
    {
        public string Name { get; set; }
        public int Number { get; set; }
        public string IconUrl { get; set; }
    }
}
