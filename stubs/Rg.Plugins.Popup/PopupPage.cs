// Stand-in for Rg.Plugins.Popup (not served here): PopupPage, its MoveAnimation and the options enum,
// the members the app's XAML and code use.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>A page shown above the app's pages; PopupNavigation keeps the stack of them.</summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(MoveAnimation), typeof(PopupPage));

        public MoveAnimation Animation
        {
            get => (MoveAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Top, Bottom }
}

namespace Rg.Plugins.Popup.Animations
{
    using Rg.Plugins.Popup.Enums;

    /// <summary>How a popup moves in and out; kept as set, nothing is animated here.</summary>
    public class MoveAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; } = 300;
        public uint DurationOut { get; set; } = 300;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
    }
}
