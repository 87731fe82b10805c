/*
 * Declares an Editor subclass that adds no members and keeps all base behaviour.
 */
using Xamarin.Forms;

namespace PelneFen.CustomControls
{
    public class CustomEditor : Editor
    {
        public CustomEditor()
        {
        }
    }
}
