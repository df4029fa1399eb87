/*
 * Finds venues in one category within 100000 metres of a latitude and longitude by querying the
 * venue search endpoint, at the host in VENUES_URL or at the default one. The query carries the
 * client credentials and today's date as the v parameter. The body is parsed into the MosqueNearby
 * contracts, which RootObject_HalalNearby also reuses for its meta and response members, so both
 * searches yield the same venue shape.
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
	/// <summary>
	/// Same request as getHalal with a different category id; it returns null on a non-success
	/// status code.
	/// </summary>
	public class myMosqueNearbyProxy
	{
		public static async Task<RootObject_MosqueNearby> getMosques(string my_lat, string my_lng)
		{
			RootObject_MosqueNearby ret = null;

			// Both credentials are sent in the query string, escaped like the coordinates.
			string my_client_id = "YOUR_FOURSQUARE_CLIENT_ID";
			string my_client_secret = "YOUR_FOURSQUARE_CLIENT_SECRET";
			using var client = new HttpClient();
			// After ten seconds the request throws, and this method does not catch it, so the
			// caller receives the exception.
			client.Timeout = TimeSpan.FromMilliseconds(10000);
			using HttpResponseMessage response = await client.GetAsync(string.Format((Environment.GetEnvironmentVariable("VENUES_URL") ?? "https://api.foursquare.com") + "/v2/venues/search?radius=100000&categoryId=4bf58dd8d48988d138941735&ll={0},{1}&client_id={2}&client_secret={3}&v={4}", Uri.EscapeDataString(my_lat), Uri.EscapeDataString(my_lng), Uri.EscapeDataString(my_client_id), Uri.EscapeDataString(my_client_secret), Uri.EscapeDataString(DateTime.Today.ToString("yyyyMMdd"))));

			if (response.IsSuccessStatusCode)
			{
				string retJSON = await response.Content.ReadAsStringAsync();
				DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(RootObject_MosqueNearby));
				MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(retJSON));
				// The service's own status arrives in meta.code, which is not checked here.
				ret = (RootObject_MosqueNearby)deserializer.ReadObject(ms);
			}

			return ret;
		}

	}

	/// <summary>
	/// The meta code holds the status code reported inside the response body.
	/// </summary>
	[DataContract]
	public class Meta_MosqueNearby
	{
		[DataMember]
		public int code { get; set; }
		[DataMember]
		public string requestId { get; set; }
	}

	[DataContract]
	public class Location_MosqueNearby
	{
		[DataMember]
		public string address { get; set; }
		/// <summary>
		/// Distance from the search point, as reported by the service.
		/// </summary>
		[DataMember]
		public int distance { get; set; }
	}

	[DataContract]
	public class Venue_MosqueNearby
	{
		[DataMember]
		public string name { get; set; }
		[DataMember]
		public Location_MosqueNearby location { get; set; }
	}

	[DataContract]
	public class Response_MosqueNearby
	{
		/// <summary>
		/// If the body has no venues key, the list stays null, since no default is set.
		/// </summary>
		[DataMember]
		public List<Venue_MosqueNearby> venues { get; set; }
	}

	[DataContract]
	public class RootObject_MosqueNearby
	{
		[DataMember]
		public Meta_MosqueNearby meta { get; set; }
		[DataMember]
		public Response_MosqueNearby response { get; set; }
	}
}
