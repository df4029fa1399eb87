// Stand-ins for the Xam.Plugin.Geolocator and Plugin.CurrentActivity plug-ins, which no registry here
// serves. The geolocator is a device: it gives the position the host side set, and location is off
// while none is set.
using System.Threading.Tasks;
using Android.App;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Plugin.Geolocator
{
    public class Geolocator
    {
        /// <summary>Host side: the device's position, or null while location is off.</summary>
        public Position DevicePosition { get; set; }

        public bool IsGeolocationEnabled { get { return DevicePosition != null; } }
        public double DesiredAccuracy { get; set; }

        public Task<Position> GetPositionAsync(int timeoutMilliseconds)
        {
            return Task.FromResult(DevicePosition);
        }
    }

    public static class CrossGeolocator
    {
        public static Geolocator Current { get; } = new Geolocator();
    }
}

namespace Plugin.CurrentActivity
{
    public class CurrentActivity
    {
        public Activity Activity { get; set; } = new Activity();
    }

    public static class CrossCurrentActivity
    {
        public static CurrentActivity Current { get; } = new CurrentActivity();
    }
}
