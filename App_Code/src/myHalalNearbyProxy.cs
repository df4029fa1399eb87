/*
 * Searches a venue endpoint, based on VENUES_URL or the built-in default, for venues of one
 * category within a radius of the given coordinates, sending client credentials and today's date
 * as the version parameter. The reply is parsed into data contract classes; a failed HTTP status
 * gives null, while network errors and timeouts are not caught here and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using System.Net.Http;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Json;

namespace App_Code
{
	public class myHalalNearbyProxy
	{
		public static async Task<RootObject_HalalNearby> getHalal(string my_lat, string my_lng)
		{
			// Stays null unless the response status is successful.
			RootObject_HalalNearby ret = null;

			string my_client_id = "YOUR_FOURSQUARE_CLIENT_ID";
			string my_client_secret = "YOUR_FOURSQUARE_CLIENT_SECRET";
			using var client = new HttpClient();
			// Ten-second timeout; expiry throws a TaskCanceledException to the caller.
			client.Timeout = TimeSpan.FromMilliseconds(10000);
			using HttpResponseMessage response = await client.GetAsync(string.Format((Environment.GetEnvironmentVariable("VENUES_URL") ?? "https://api.foursquare.com") + "/v2/venues/search?radius=100000&categoryId=52e81612bcbc57f1066b79ff&ll={0},{1}&client_id={2}&client_secret={3}&v={4}", Uri.EscapeDataString(my_lat), Uri.EscapeDataString(my_lng), Uri.EscapeDataString(my_client_id), Uri.EscapeDataString(my_client_secret), Uri.EscapeDataString(DateTime.Today.ToString("yyyyMMdd"))));

			if (response.IsSuccessStatusCode)
			{
				string retJSON = await response.Content.ReadAsStringAsync();
				DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(RootObject_HalalNearby));
				MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(retJSON));
				ret = (RootObject_HalalNearby)deserializer.ReadObject(ms);
			}

			return ret;
		}

	}

	/// <summary>
	/// Members map to JSON keys by name; keys missing from the reply leave members at their default
	/// values.
	/// </summary>
	[DataContract]
	public class Meta_HalalNearby
	{
		[DataMember]
		public int code { get; set; }
		[DataMember]
		public string requestId { get; set; }
	}

	[DataContract]
	public class Location_HalalNearby
	{
		[DataMember]
		public string address { get; set; }
		[DataMember]
		public int distance { get; set; }
	}

	[DataContract]
	public class Venue_HalalNearby
	{
		[DataMember]
		public string name { get; set; }
		[DataMember]
		public Location_MosqueNearby location { get; set; }
	}

	[DataContract]
	public class Response_HalalNearby
	{
		[DataMember]
		public List<Venue_MosqueNearby> venues { get; set; }
	}

	[DataContract]
	public class RootObject_HalalNearby
	{
		[DataMember]
		public Meta_MosqueNearby meta { get; set; }
		[DataMember]
		public Response_MosqueNearby response { get; set; }
	}
}
