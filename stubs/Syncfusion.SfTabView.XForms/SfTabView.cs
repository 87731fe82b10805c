// Stand-in for Syncfusion.Xamarin.SfTabView (not served here): SfTabView holds its SfTabItems; every tab's
// header and content are its children (so they share its BindingContext and Navigation), and only the
// content of the tab at SelectedIndex is visible.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public enum TabHeaderPosition { Top, Bottom }

    public enum SelectionIndicatorPosition { Top, Bottom }

    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SelectionIndicatorSettings), Color.Default);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(SelectionIndicatorPosition), typeof(SelectionIndicatorSettings), SelectionIndicatorPosition.Bottom);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SelectionIndicatorSettings), 2d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public SelectionIndicatorPosition Position { get => (SelectionIndicatorPosition)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class SfTabItem : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem));
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem));
        public static readonly BindableProperty HeaderContentProperty = BindableProperty.Create(nameof(HeaderContent), typeof(View), typeof(SfTabItem));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public View HeaderContent { get => (View)GetValue(HeaderContentProperty); set => SetValue(HeaderContentProperty, value); }
    }

    /// <summary>
    /// A tab's Title is never shown here; only HeaderContent becomes a header view, whereas
    /// Syncfusion's tab view shows the Title as header text.
    /// </summary>
    [ContentProperty(nameof(Items))]
    public class SfTabView : Layout<View>
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfTabView)b).ShowSelected());
        public static readonly BindableProperty TabHeaderPositionProperty = BindableProperty.Create(nameof(TabHeaderPosition), typeof(TabHeaderPosition), typeof(SfTabView), TabHeaderPosition.Top);
        public static readonly BindableProperty VisibleHeaderCountProperty = BindableProperty.Create(nameof(VisibleHeaderCount), typeof(int), typeof(SfTabView), -1);
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfTabView), true);
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfTabView),
            defaultValueCreator: b => new SelectionIndicatorSettings());

        /// <summary>
        /// The header strip is fixed at 50 units here. VisibleHeaderCount and EnableSwiping are
        /// stored but ignored, so every header gets an equal share of the width and no swipe
        /// changes the tab. With three headers across a width of 300, each header is 100 wide.
        /// </summary>
        const double HeaderHeight = 50;

        public SfTabView()
        {
            Items.CollectionChanged += OnItemsChanged;
        }

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public TabHeaderPosition TabHeaderPosition { get => (TabHeaderPosition)GetValue(TabHeaderPositionProperty); set => SetValue(TabHeaderPositionProperty, value); }
        public int VisibleHeaderCount { get => (int)GetValue(VisibleHeaderCountProperty); set => SetValue(VisibleHeaderCountProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (SfTabItem item in e.OldItems ?? new SfTabItem[0]) item.PropertyChanged -= OnItemChanged;
            foreach (SfTabItem item in e.NewItems ?? new SfTabItem[0]) item.PropertyChanged += OnItemChanged;
            Rebuild();
        }

        void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfTabItem.Content) || e.PropertyName == nameof(SfTabItem.HeaderContent)) Rebuild();
        }

        // Children: every header, then every content, in the order of Items.
        void Rebuild()
        {
            var views = Items.Select(i => i.HeaderContent).Concat(Items.Select(i => i.Content)).Where(v => v != null).ToList();
            foreach (var old in Children.Except(views).ToList()) Children.Remove(old);
            foreach (var view in views.Where(v => !Children.Contains(v))) Children.Add(view);
            ShowSelected();
        }

        void ShowSelected()
        {
            for (var i = 0; i < Items.Count; i++)
                if (Items[i].Content != null) Items[i].Content.IsVisible = i == SelectedIndex;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var headers = Items.Select(i => i.HeaderContent).Where(v => v != null).ToList();
            // With headers at the bottom, the header strip starts 50 above the bottom edge and the
            // content starts at the top.
            var headerY = TabHeaderPosition == TabHeaderPosition.Top ? y : y + height - HeaderHeight;
            var contentY = TabHeaderPosition == TabHeaderPosition.Top ? y + HeaderHeight : y;
            for (var i = 0; i < headers.Count; i++)
                LayoutChildIntoBoundingRegion(headers[i], new Rectangle(x + i * width / headers.Count, headerY, width / headers.Count, HeaderHeight));
            foreach (var content in Items.Select(i => i.Content).Where(v => v != null && v.IsVisible))
                LayoutChildIntoBoundingRegion(content, new Rectangle(x, contentY, width, Math.Max(0, height - HeaderHeight)));
        }
    }
}
