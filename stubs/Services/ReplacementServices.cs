// Stand-in for the geocoding service and the venue search that App_Code's proxies call, which this
// machine can't reach: a small replacement on 127.0.0.1 that computes its answers from places.json,
// a few real places and venues. The proxies find it through GEOCODING_URL and VENUES_URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Services
{
    public class ReplacementServices : IDisposable
    {
        /// <summary>A reverse lookup finds no place farther than this.</summary>
        const double ReverseRadiusMetres = 50000;

        readonly HttpListener listener = new HttpListener();
        readonly Data data;

        public string Url { get; }

        class Place
        {
            public string locality { get; set; }
            public string level2 { get; set; }
            public string level1 { get; set; }
            public string country { get; set; }
            public double lat { get; set; }
            public double lng { get; set; }
        }

        class Venue
        {
            public string category { get; set; }
            public string name { get; set; }
            public string address { get; set; }
            public double lat { get; set; }
            public double lng { get; set; }
        }

        class Data
        {
            public List<Place> places { get; set; }
            public List<Venue> venues { get; set; }
        }

        /// <summary>Listens on 127.0.0.1 at the given port, or at a free one for 0.</summary>
        public ReplacementServices(int port = 0)
        {
            using (Stream json = typeof(ReplacementServices).Assembly.GetManifestResourceStream("places.json"))
                data = JsonSerializer.Deserialize<Data>(json);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            var services = new ReplacementServices(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("GEOCODING_URL and VENUES_URL: " + services.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var query = context.Request.QueryString;
                int status = 200;
                object answer;
                if (context.Request.Url.AbsolutePath == "/maps/api/geocode/json")
                    answer = Geocode(query["address"], query["latlng"]);
                else if (context.Request.Url.AbsolutePath == "/v2/venues/search" && query["ll"] != null)
                    answer = Venues(query["ll"], query["categoryId"], double.Parse(query["radius"] ?? "100000", CultureInfo.InvariantCulture));
                else
                {
                    status = context.Request.Url.AbsolutePath == "/v2/venues/search" ? 400 : 404;
                    answer = new { meta = new { code = status } };
                }
                byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>By address: the places whose name the address holds. By "lat,lng": the nearest place in range.</summary>
        object Geocode(string address, string latlng)
        {
            IEnumerable<Place> found;
            // Unlike Google's geocoding API, no key is needed and the address is not parsed: a
            // place matches whenever its locality appears anywhere in the text, ignoring case, so
            // one address can match several places.
            if (address != null)
                found = data.places.Where(p => address.Contains(p.locality, StringComparison.OrdinalIgnoreCase));
            else
            {
                double[] point = Coordinates(latlng);
                // A reverse lookup here gives at most one result, the nearest place, while
                // Google's API usually returns several results of different kinds for one
                // coordinate pair.
                found = data.places.Where(p => Metres(point, p.lat, p.lng) <= ReverseRadiusMetres)
                    .OrderBy(p => Metres(point, p.lat, p.lng)).Take(1);
            }
            var results = found.Select(p => new
            {
                address_components = new[] { (p.locality, "locality"), (p.level2, "administrative_area_level_2"),
                    (p.level1, "administrative_area_level_1"), (p.country, "country") }
                    .Where(c => c.Item1 != null)
                    .Select(c => new { long_name = c.Item1, types = new[] { c.Item2, "political" } }),
                formatted_address = string.Join(", ", new[] { p.locality, p.level1, p.country }),
                geometry = new { location = new { lat = p.lat, lng = p.lng }, location_type = "APPROXIMATE" },
                types = new[] { "locality", "political" }
            }).ToList();
            return new { status = results.Count > 0 ? "OK" : "ZERO_RESULTS", results };
        }

        /// <summary>The venues of one category within the radius of ll, nearest first.</summary>
        object Venues(string ll, string category, double radius)
        {
            double[] point = Coordinates(ll);
            var venues = data.venues.Where(v => v.category == category)
                .Select(v => new { name = v.name, location = new { address = v.address, distance = (int)Math.Round(Metres(point, v.lat, v.lng)) } })
                .Where(v => v.location.distance <= radius)
                .OrderBy(v => v.location.distance);
            return new { meta = new { code = 200 }, response = new { venues } };
        }

        static double[] Coordinates(string pair)
        {
            return pair.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>Great-circle distance in metres (haversine, mean Earth radius).</summary>
        static double Metres(double[] from, double lat, double lng)
        {
            double dLat = (lat - from[0]) * Math.PI / 180, dLng = (lng - from[1]) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(from[0] * Math.PI / 180) * Math.Cos(lat * Math.PI / 180) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }
    }
}
