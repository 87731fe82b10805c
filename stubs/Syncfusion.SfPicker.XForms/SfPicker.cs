// Stand-in for Syncfusion.Xamarin.SfPicker (not served here): SfPicker keeps ItemsSource, SelectedItem,
// SelectedIndex (in step with each other) and IsOpen, and raises SelectionChanged when the selection changes.
// The look (header, footer, sizes, colours) is kept as set; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    public enum PickerMode { Default, Dialog }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object newValue, object oldValue) { NewValue = newValue; OldValue = oldValue; }
        public object NewValue { get; }
        public object OldValue { get; }
    }

    public class SfPicker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfPicker),
            propertyChanged: (b, o, n) => ((SfPicker)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfPicker), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfPicker)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfPicker), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfPicker)b).OnSelectedIndexChanged((int)n));
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPicker), false, BindingMode.TwoWay);
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(SfPicker));
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfPicker));
        public static readonly BindableProperty FooterViewProperty = BindableProperty.Create(nameof(FooterView), typeof(View), typeof(SfPicker),
            propertyChanged: (b, o, n) => { if (o is View old) old.Parent = null; if (n is View footer) footer.Parent = (SfPicker)b; });
        public static readonly BindableProperty PickerModeProperty = BindableProperty.Create(nameof(PickerMode), typeof(PickerMode), typeof(SfPicker), PickerMode.Default);
        public static readonly BindableProperty PickerHeightProperty = BindableProperty.Create(nameof(PickerHeight), typeof(double), typeof(SfPicker), 400d);
        public static readonly BindableProperty PickerWidthProperty = BindableProperty.Create(nameof(PickerWidth), typeof(double), typeof(SfPicker), 300d);
        public static readonly BindableProperty ColumnHeaderHeightProperty = BindableProperty.Create(nameof(ColumnHeaderHeight), typeof(double), typeof(SfPicker), 40d);
        public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(SfPicker), true);
        public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPicker), false);
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(SfPicker), Color.Default);
        public static readonly BindableProperty SelectedItemTextColorProperty = BindableProperty.Create(nameof(SelectedItemTextColor), typeof(Color), typeof(SfPicker), Color.Default);

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public View FooterView { get => (View)GetValue(FooterViewProperty); set => SetValue(FooterViewProperty, value); }
        public PickerMode PickerMode { get => (PickerMode)GetValue(PickerModeProperty); set => SetValue(PickerModeProperty, value); }
        public double PickerHeight { get => (double)GetValue(PickerHeightProperty); set => SetValue(PickerHeightProperty, value); }
        public double PickerWidth { get => (double)GetValue(PickerWidthProperty); set => SetValue(PickerWidthProperty, value); }
        public double ColumnHeaderHeight { get => (double)GetValue(ColumnHeaderHeightProperty); set => SetValue(ColumnHeaderHeightProperty, value); }
        public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty); set => SetValue(ShowHeaderProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color SelectedItemTextColor { get => (Color)GetValue(SelectedItemTextColorProperty); set => SetValue(SelectedItemTextColorProperty, value); }

        /// <summary>
        /// ItemsSource is read as a single flat column, so an item that is itself a collection
        /// counts as one entry; Syncfusion's SfPicker shows a collection of collections as several
        /// columns.
        /// </summary>
        int IndexOf(object item) => ItemsSource?.Cast<object>().ToList().IndexOf(item) ?? -1;

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnItemsChanged;
            if (newItems != null) newItems.CollectionChanged += OnItemsChanged;
            OnItemsChanged(this, null);
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => SelectedIndex = IndexOf(SelectedItem);

        void OnSelectedItemChanged(object oldItem, object newItem)
        {
            SelectedIndex = IndexOf(newItem);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(newItem, oldItem));
        }

        void OnSelectedIndexChanged(int index)
        {
            var items = ItemsSource?.Cast<object>().ToList();
            if (items != null && index >= 0 && index < items.Count) SelectedItem = items[index];
        }
    }
}
