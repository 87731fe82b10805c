/*
 * Declares a Button subclass that adds no members and keeps all base behaviour.
 */
using Xamarin.Forms;

namespace PelneFen.CustomControls
{
    public class CustomButton : Button
    {
        public CustomButton()
        {

        }
    }
}
