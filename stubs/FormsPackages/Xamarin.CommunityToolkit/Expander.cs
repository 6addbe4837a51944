// Stand-in for Xamarin.CommunityToolkit's Expander: a tap on Header toggles IsExpanded; expanded, it shows the ContentTemplate's view.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// There is only Header, ContentTemplate and IsExpanded here, with no animation, while the
    /// toolkit's Expander also has a Content property, a Direction and animated expand and
    /// collapse.
    /// </summary>
    public class Expander : StackLayout
    {
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool),
            typeof(Expander), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((Expander)b).Update());
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View),
            typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).SetHeader((View)o, (View)n));
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate),
            typeof(DataTemplate), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).Update());

        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }
        public View Header { get => (View)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

        readonly TapGestureRecognizer headerTap;
        View content;

        public Expander()
        {
            Spacing = 0;
            headerTap = new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) };
        }

        void SetHeader(View oldHeader, View header)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(headerTap);
                Children.Remove(oldHeader);
            }
            if (header != null)
            {
                header.GestureRecognizers.Add(headerTap);
                Children.Insert(0, header);
            }
        }

        // The content is created from the template on first expand and hidden on collapse.
        void Update()
        {
            if (content == null && IsExpanded && ContentTemplate != null)
                Children.Add(content = (View)ContentTemplate.CreateContent());
            if (content != null)
                content.IsVisible = IsExpanded;
        }
    }
}
