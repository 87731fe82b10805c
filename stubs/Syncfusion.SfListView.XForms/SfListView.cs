// Stand-in for Syncfusion.Xamarin.SfListView (not served here): SfListView keeps ItemsSource, SelectedItem,
// SelectedIndex and CurrentItem, shows its items through DataSource (filtered), and raises SelectionChanged
// and ItemTapped; TapItem is what a finger on a row does. Rows are built by whoever shows the list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Syncfusion.DataSource;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; } = new List<object>();
        public IList<object> RemovedItems { get; } = new List<object>();
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) { ItemData = itemData; }
        public object ItemData { get; }
    }

    /// <summary>
    /// ItemTemplate, AutoFitMode, IsScrollBarVisible and SelectionBackgroundColor are only stored;
    /// no row is ever made from ItemTemplate, unlike Syncfusion's control, which builds a row from
    /// it for each shown item.
    /// </summary>
    public class SfListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
            propertyChanged: (b, o, n) => ((SfListView)b).DataSource.Source = (IEnumerable)n);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfListView)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView));
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);

        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public DataSource.DataSource DataSource { get; } = new DataSource.DataSource();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }

        /// <summary>The place of SelectedItem among the shown items, or -1.</summary>
        public int SelectedIndex => SelectedItem == null ? -1 : DataSource.DisplayItems.IndexOf(SelectedItem);

        /// <summary>A tap on the row of a shown item: ItemTapped, then the item becomes the selected and current one.</summary>
        public void TapItem(object item)
        {
            // TapItem exists only in this stub; it throws ArgumentException for any item missing
            // from DisplayItems, such as one that Filter refuses.
            if (!DataSource.DisplayItems.Contains(item)) throw new ArgumentException("The item is not shown in the list", nameof(item));
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
            SelectedItem = item;
            CurrentItem = item;
        }

        void OnSelectedItemChanged(object oldItem, object newItem)
        {
            var e = new ItemSelectionChangedEventArgs();
            if (oldItem != null) e.RemovedItems.Add(oldItem);
            if (newItem != null) e.AddedItems.Add(newItem);
            SelectionChanged?.Invoke(this, e);
        }
    }
}

namespace Syncfusion.DataSource
{
    /// <summary>The items of a list as shown: Source, less those that Filter refuses.</summary>
    public class DataSource
    {
        readonly List<object> displayItems = new List<object>();
        IEnumerable source;

        public IEnumerable Source
        {
            get => source;
            set
            {
                if (source is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnSourceChanged;
                source = value;
                if (source is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnSourceChanged;
                RefreshFilter();
            }
        }

        public Predicate<object> Filter { get; set; }
        public IList<object> DisplayItems => displayItems.AsReadOnly();

        /// <summary>Applies Filter again to Source (a changed source is applied at once).</summary>
        public void RefreshFilter()
        {
            displayItems.Clear();
            if (source == null) return;
            foreach (var item in source)
                if (Filter == null || Filter(item)) displayItems.Add(item);
        }

        void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e) => RefreshFilter();
    }
}

namespace Syncfusion.DataSource.Extensions
{
    public static class FunctionalExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }
}
