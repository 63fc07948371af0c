// Stand-in de Xamarin.Forms.Maps : les types de la carte (position, zone, épingles) ;
// rien n'est dessiné, la carte garde ce qu'on lui donne.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        private Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000);
    }

    public sealed class MapSpan
    {
        private MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public enum MapType { Street }

    public enum PinType { Place = 1 }

    public class PinClickedEventArgs : EventArgs
    {
    }

    public class Pin
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }

        public event EventHandler<PinClickedEventArgs> MarkerClicked;

        /// <summary>Ce que fait la plateforme quand l'utilisateur touche l'épingle.</summary>
        public void SendMarkerClick() => MarkerClicked?.Invoke(this, new PinClickedEventArgs());
    }

    public class Map : View
    {
        public Map(MapSpan region)
        {
            // VisibleRegion is the requested span straight away here, while in Xamarin.Forms.Maps
            // it is set by the renderer once the map is shown.
            VisibleRegion = region;
        }

        public MapSpan VisibleRegion { get; }
        public IList<Pin> Pins { get; } = new List<Pin>();
        public MapType MapType { get; set; }
        public bool IsShowingUser { get; set; }
    }

    public class Geocoder
    {
    }
}
