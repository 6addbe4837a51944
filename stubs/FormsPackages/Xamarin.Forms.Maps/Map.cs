// Stand-in for Xamarin.Forms.Maps' Map: map settings as bindable properties, pins, and the region shown.
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public enum MapType { Street, Satellite, Hybrid }

    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);
        public static readonly BindableProperty IsShowingUserProperty =
            BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);
        public static readonly BindableProperty HasZoomEnabledProperty =
            BindableProperty.Create(nameof(HasZoomEnabled), typeof(bool), typeof(Map), true);

        public MapType MapType { get => (MapType)GetValue(MapTypeProperty); set => SetValue(MapTypeProperty, value); }
        public bool IsShowingUser { get => (bool)GetValue(IsShowingUserProperty); set => SetValue(IsShowingUserProperty, value); }
        public bool HasZoomEnabled { get => (bool)GetValue(HasZoomEnabledProperty); set => SetValue(HasZoomEnabledProperty, value); }
        public IList<Pin> Pins { get; } = new List<Pin>();

        MapSpan visibleRegion;
        public MapSpan VisibleRegion
        {
            get => visibleRegion;
            private set { visibleRegion = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// VisibleRegion takes the span at once here, while in Xamarin.Forms.Maps it follows the
        /// native map after the move.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }
}
