/*
 * Looks up an address with an HTTP GET to a geocoding JSON endpoint, whose base comes from the
 * GEOCODING_URL environment variable or the built-in default, and parses the reply into data
 * contract classes that mirror it: a root with status and results, each result holding address
 * components, geometry with a location, and a formatted address. Any exception ends in the
 * internet alert and a null result, which tryUpdatetoCustomLocation checks for.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using System.Net.Http;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Json;
using Plugin.CurrentActivity;
using Android.App;

namespace App_Code
{
	public class myCoordinatesProxy
	{
		public static async Task<RootObject_AutoLocationCoordinates> getmyCoordinates(string address)
		{
			try
			{
				using var client = new HttpClient();
				client.Timeout = TimeSpan.FromMilliseconds(10000);
				using HttpResponseMessage response = await client.GetAsync(string.Format((Environment.GetEnvironmentVariable("GEOCODING_URL") ?? "http://maps.google.com") + "/maps/api/geocode/json?address={0}&sensor=false", Uri.EscapeDataString(address)));

				// The body is parsed whatever the HTTP status; a malformed body throws and is
				// handled by the catch below.
				string retJSON = await response.Content.ReadAsStringAsync();

				// The serializer matches JSON keys to member names, so renaming a DataMember
				// property breaks the mapping.
				DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(RootObject_AutoLocationCoordinates));
				MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(retJSON));
				return (RootObject_AutoLocationCoordinates)deserializer.ReadObject(ms);
			}
			catch (Exception)
			{
				helperMethods.ShowErrorInternet();
				return null;
			}
		}
	}


	[DataContract]
	public class AddressComponent_AutoLocationCoordinates
	{
		[DataMember]
		public string long_name { get; set; }
		[DataMember]
		public List<string> types { get; set; }
	}

	[DataContract]
	public class Location_AutoLocationCoordinates
	{
		[DataMember]
		public double lat { get; set; }
		[DataMember]
		public double lng { get; set; }
	}

	[DataContract]
	public class Geometry_AutoLocationCoordinates
	{
		[DataMember]
		public Location_AutoLocationCoordinates location { get; set; }
		[DataMember]
		public string location_type { get; set; }

	}

	[DataContract]
	public class Result_AutoLocationCoordinates
	{
		[DataMember]
		public List<AddressComponent_AutoLocationCoordinates> address_components { get; set; }
		[DataMember]
		public Geometry_AutoLocationCoordinates geometry { get; set; }
		[DataMember]
		public List<string> types { get; set; }
		[DataMember]
		public string formatted_address { get; set; }
	}

	[DataContract]
	public class RootObject_AutoLocationCoordinates
	{

		[DataMember]
		public List<Result_AutoLocationCoordinates> results { get; set; }
		[DataMember]
		public string status { get; set; }

	}



}
