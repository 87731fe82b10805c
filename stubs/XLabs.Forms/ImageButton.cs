// Stand-in for XLabs.Forms (not served here): ImageButton, a Button that shows an image beside its text.
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class ImageButton : Button
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(ImageButton),
            propertyChanged: (b, o, n) => ((Button)b).ImageSource = (ImageSource)n);

        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
    }
}
