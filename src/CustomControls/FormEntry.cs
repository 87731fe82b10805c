/*
 * Declares four Xamarin.Forms control subclasses (search bar, date picker, entry and picker), each
 * with an empty constructor and no added members, so each behaves exactly like its base control.
 */
using Xamarin.Forms;

namespace PelneFen.CustomControls
{
    public class CustomSearchBar : SearchBar
    {
        public CustomSearchBar()
        {
        }
    }
    public class FormDatePicker : DatePicker
    {
        public FormDatePicker()
        {
        }
    }
    public class FormEntry : Entry
    {
        public FormEntry()
        {
        }
    }

    public class FormPicker : Picker
    {
        public FormPicker()
        {
        }
    }
}
