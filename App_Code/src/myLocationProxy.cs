/*
 * Turns a latitude and longitude into address data. It requests the geocoding JSON endpoint, at
 * the host in GEOCODING_URL or at the default one, and parses the body with
 * DataContractJsonSerializer into the AutoLocationAddress contracts. tryUpdateLocation passes
 * coordinates rounded to 4 decimals and reads status, then the first result's components and
 * formatted_address.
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
	/// Reverse geocoding from coordinates. It returns null on a non-success status code and does
	/// not catch network errors.
	/// </summary>
	public class myLocationProxy
	{
		public static async Task<RootObject_AutoLocationAddress> getmyLocation(string lat, string lng)
		{
			using var client = new HttpClient();
			// A request that takes longer than ten seconds throws, and tryUpdateLocation's catch
			// turns that into false.
			client.Timeout = TimeSpan.FromMilliseconds(10000);
			using HttpResponseMessage response = await client.GetAsync(string.Format((Environment.GetEnvironmentVariable("GEOCODING_URL") ?? "http://maps.google.com") + "/maps/api/geocode/json?latlng={0},{1}&sensor=false", Uri.EscapeDataString(lat), Uri.EscapeDataString(lng)));

			// On a null return, tryUpdateLocation throws when it reads status, so its catch also
			// returns false.
			if (response.IsSuccessStatusCode)
			{
				string retJSON = await response.Content.ReadAsStringAsync();
				DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(RootObject_AutoLocationAddress));
				MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(retJSON));
				return (RootObject_AutoLocationAddress)deserializer.ReadObject(ms);
			}

			return null;
		}

	}

	/// <summary>
	/// Only long_name, types and formatted_address are read, so the other response fields are
	/// ignored.
	/// </summary>
	[DataContract]
	public class AddressComponent_AutoLocationAddress
	{
		[DataMember]
		public string long_name { get; set; }
		[DataMember]
		public List<string> types { get; set; }
	}

	[DataContract]
	public class Result_AutoLocationAddress
	{
		[DataMember]
		public List<AddressComponent_AutoLocationAddress> address_components { get; set; }
		[DataMember]
		public string formatted_address { get; set; }
	}

	[DataContract]
	public class RootObject_AutoLocationAddress
	{

		/// <summary>
		/// The caller reads results[0] only when status is "OK".
		/// </summary>
		[DataMember]
		public List<Result_AutoLocationAddress> results { get; set; }
		[DataMember]
		public string status { get; set; }

	}



}
