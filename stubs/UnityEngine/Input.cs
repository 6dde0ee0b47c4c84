// Stand-in for Unity's Input: only the location service, answering from the setting MJ_LOCATION ("longitude,latitude").
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float longitude, latitude;
    }

    // There is no device here: Start takes the position from the setting; without it the service fails, as with location off.
    // As on a device, the service is Initializing until a later frame.
    public class LocationService
    {
        LocationServiceStatus answer;
        float startedAt;
        LocationServiceStatus state;
        public LocationServiceStatus status => state == LocationServiceStatus.Initializing && Time.time > startedAt ? state = answer : state;
        public LocationInfo lastData { get; private set; }

        /// <summary>
        /// Unity's Start also takes accuracy arguments and the service has Stop; this one has
        /// neither.
        /// </summary>
        public void Start()
        {
            string[] p = (Environment.GetEnvironmentVariable("MJ_LOCATION") ?? string.Empty).Split(',');
            answer = p.Length == 2 ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
            if (answer == LocationServiceStatus.Running)
                lastData = new LocationInfo { longitude = float.Parse(p[0], CultureInfo.InvariantCulture), latitude = float.Parse(p[1], CultureInfo.InvariantCulture) };
            state = LocationServiceStatus.Initializing;
            startedAt = Time.time;
        }
    }

    public static class Input
    {
        public static LocationService location { get; } = new LocationService();
    }
}
