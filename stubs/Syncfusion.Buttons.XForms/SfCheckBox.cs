// Stand-in for Syncfusion.Xamarin.Buttons (not served here): SfCheckBox and SfSwitch keep a bindable
// IsChecked (null = indeterminate) and Text, and raise StateChanged when IsChecked changes.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(bool? isChecked) { IsChecked = isChecked; }
        public bool? IsChecked { get; }
    }

    /// <summary>What SfCheckBox and SfSwitch share: a checked state that a tap or the app changes.</summary>
    public abstract class ToggleView : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(ToggleView), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ToggleView)b).StateChanged?.Invoke(b, new StateChangedEventArgs((bool?)n)));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ToggleView));

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        /// <summary>A tap: an enabled control flips between checked and unchecked.</summary>
        public void Toggle()
        {
            if (IsEnabled) IsChecked = IsChecked != true;
        }
    }

    public class SfCheckBox : ToggleView { }

    public class SfSwitch : ToggleView { }
}
