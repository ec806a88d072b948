// Stand-in for Mapsui and Mapsui.UI.Forms (Mapsui.Forms is not served; the served Mapsui 5 has
// another API). The map renderer and tile server are not rebuilt: the map keeps its layers,
// resolutions, home, limits and viewport, the view keeps its pins and callouts, and the host
// shows them and reports touches. The projection is the real spherical Mercator.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mapsui.Layers;
using Xamarin.Forms;

namespace Mapsui
{
    public class MPoint
    {
        public MPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class MinMax
    {
        public MinMax(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }
        public double Max { get; }
    }

    public class Limiter
    {
        public MinMax ZoomLimits { get; set; }
    }

    public class Viewport
    {
        public MPoint Center { get; internal set; }
        public double Resolution { get; internal set; }
    }

    public class Navigator
    {
        readonly Viewport viewport;

        public Navigator(Viewport viewport) => this.viewport = viewport;

        /// <summary>
        /// Center and resolution are stored as given, with no animation and no clamping to
        /// Map.Limiter's zoom limits, whereas Mapsui's navigator keeps the viewport within the
        /// bounds its limiter sets.
        /// </summary>
        public void NavigateTo(MPoint center, double resolution)
        {
            viewport.Center = center;
            viewport.Resolution = resolution;
        }
    }

    public class Map
    {
        /// <summary>OpenStreetMap's zoom levels 0 to 19, in metres a pixel.</summary>
        public Map()
        {
            var resolutions = new List<double>();
            for (var level = 0; level < 20; level++)
                resolutions.Add(2 * Math.PI * 6378137 / 256 / Math.Pow(2, level));
            Resolutions = resolutions;
        }

        public string CRS { get; set; }
        public IList<ILayer> Layers { get; } = new List<ILayer>();
        public IReadOnlyList<double> Resolutions { get; }
        public bool RotationLock { get; set; }
        public Action<Navigator> Home { get; set; }
        public Limiter Limiter { get; } = new Limiter();
    }
}

namespace Mapsui.Layers
{
    public interface ILayer
    {
        string Name { get; }
    }

    public class TileLayer : ILayer
    {
        public TileLayer(string name) => Name = name;

        public string Name { get; }
    }
}

namespace Mapsui.Tiling
{
    /// <summary>
    /// The userAgent argument is ignored here, while Mapsui sends it with the tile requests of the
    /// layer it builds.
    /// </summary>
    public static class OpenStreetMap
    {
        /// <summary>The OSM tile layer; no tile is fetched here.</summary>
        public static TileLayer CreateTileLayer(string userAgent = null) => new TileLayer("OpenStreetMap");
    }
}

namespace Mapsui.Projections
{
    public static class SphericalMercator
    {
        const double Radius = 6378137;

        public static (double x, double y) FromLonLat(double lon, double lat)
        {
            var x = lon * Math.PI / 180 * Radius;
            var y = Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) * Radius;
            return (x, y);
        }
    }
}

namespace Mapsui.Extensions
{
    public static class PointExtensions
    {
        public static MPoint ToMPoint(this (double x, double y) point) => new MPoint(point.x, point.y);
    }
}

namespace Mapsui.Styles
{
    /// <summary>How a pin is drawn: its symbol's scale and opacity.</summary>
    public class SymbolStyle
    {
        public double SymbolScale { get; set; } = 1;
        public float Opacity { get; set; } = 1;
    }
}

namespace Mapsui.UI
{
    public interface IMapControl
    {
        Map Map { get; set; }
        void Refresh();
    }
}

namespace Mapsui.UI.Forms
{
    using Mapsui.Styles;

    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public enum PinType { Pin, Icon, Svg }

    public enum CalloutType { Single, Detail, Custom }

    public class CalloutClickedEventArgs : EventArgs
    {
        public Callout Callout { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Callout
    {
        public CalloutType Type { get; set; }
        public string Title { get; set; }
        public double TitleFontSize { get; set; } = 16;
        public double ArrowHeight { get; set; } = 12;
        public bool IsVisible { get; internal set; }

        public event EventHandler<CalloutClickedEventArgs> CalloutClicked;

        /// <summary>What the view calls when the callout is touched.</summary>
        public bool Click()
        {
            var args = new CalloutClickedEventArgs { Callout = this };
            CalloutClicked?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class Pin
    {
        public string Label { get; set; }
        public Position Position { get; set; }
        public PinType Type { get; set; }
        public string Svg { get; set; }
        public SymbolStyle Style { get; } = new SymbolStyle();

        public float Transparency
        {
            get => 1 - Style.Opacity;
            set => Style.Opacity = 1 - value;
        }

        public float Scale
        {
            get => (float)Style.SymbolScale;
            set => Style.SymbolScale = value;
        }

        public Callout Callout { get; } = new Callout();

        public void ShowCallout() => Callout.IsVisible = true;

        public void HideCallout() => Callout.IsVisible = false;
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin) => Pin = pin;

        public Pin Pin { get; }
        public bool Handled { get; set; }
    }

    public class PinCollection : ObservableCollection<Pin>
    {
        public void AddRange(IEnumerable<Pin> pins)
        {
            foreach (var pin in pins)
                Add(pin);
        }
    }

    public class MyLocationLayer
    {
        public bool Enabled { get; set; } = true;
        public Position MyLocation { get; private set; }

        /// <summary>
        /// The animated flag is ignored and the position is stored at once, where Mapsui.UI.Forms
        /// can move the location marker in an animation.
        /// </summary>
        public void UpdateMyLocation(Position position, bool animated = true) => MyLocation = position;
    }

    public class MapView : View, IMapControl
    {
        Map map;

        public static readonly BindableProperty IsMyLocationButtonVisibleProperty = BindableProperty.Create(nameof(IsMyLocationButtonVisible), typeof(bool), typeof(MapView), true);
        public static readonly BindableProperty IsNorthingButtonVisibleProperty = BindableProperty.Create(nameof(IsNorthingButtonVisible), typeof(bool), typeof(MapView), true);
        public static readonly BindableProperty IsZoomButtonVisibleProperty = BindableProperty.Create(nameof(IsZoomButtonVisible), typeof(bool), typeof(MapView), true);
        public static readonly BindableProperty UniqueCalloutProperty = BindableProperty.Create(nameof(UniqueCallout), typeof(bool), typeof(MapView), false);

        public bool IsMyLocationButtonVisible { get => (bool)GetValue(IsMyLocationButtonVisibleProperty); set => SetValue(IsMyLocationButtonVisibleProperty, value); }
        public bool IsNorthingButtonVisible { get => (bool)GetValue(IsNorthingButtonVisibleProperty); set => SetValue(IsNorthingButtonVisibleProperty, value); }
        public bool IsZoomButtonVisible { get => (bool)GetValue(IsZoomButtonVisibleProperty); set => SetValue(IsZoomButtonVisibleProperty, value); }

        public bool UniqueCallout { get => (bool)GetValue(UniqueCalloutProperty); set => SetValue(UniqueCalloutProperty, value); }

        public PinCollection Pins { get; } = new PinCollection();
        public MyLocationLayer MyLocationLayer { get; } = new MyLocationLayer();
        public Viewport Viewport { get; } = new Viewport();

        /// <summary>A new map starts at its home.</summary>
        public Map Map
        {
            get => map;
            set
            {
                map = value;
                map?.Home?.Invoke(new Navigator(Viewport));
                OnPropertyChanged();
            }
        }

        public event EventHandler<PinClickedEventArgs> PinClicked;

        /// <summary>
        /// Empty in this stub, whereas in Mapsui a refresh asks the control to redraw the map.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>What the view does when a pin is touched: the handler may take it over.</summary>
        public void ClickPin(Pin pin)
        {
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            if (args.Handled)
                return;
            // UniqueCallout is not consulted here, so other pins' callouts stay open; in
            // Mapsui.UI.Forms a true UniqueCallout hides them before this pin's callout is shown.
            if (pin.Callout.IsVisible)
                pin.HideCallout();
            else
                pin.ShowCallout();
        }
    }
}
