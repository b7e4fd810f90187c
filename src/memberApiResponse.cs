/*
 * Data contracts for a JSON member API response. memberApiResponse holds a status and a Data
 * object, which nests channel_Data and profile_Data. Member names must match the JSON keys
 * exactly.
 */
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace FC2Live
{
	[DataContract]
	public class channel_Data
	{
		[DataMember]
		public string channelid { get; set; }
		[DataMember]
		public string userid { get; set; }
		[DataMember]
		public string title { get; set; }
		[DataMember]
		public string info { get; set; }
		[DataMember]
		public string category { get; set; }
		[DataMember]
		public string category_name { get; set; }
		/// <summary>
		/// Several values, such as adult, category and login_only, are declared as strings, while
		/// twoshot, count, amount and interval are ints, so the JSON types must match these
		/// declarations.
		/// </summary>
		[DataMember]
		public string adult { get; set; }
		[DataMember]
		public int twoshot { get; set; }
		[DataMember]
		public string login_only { get; set; }
		[DataMember]
		public string comment_limit { get; set; }
		[DataMember]
		public string tfollow { get; set; }
		/// <summary>
		/// is_publish and fee are bool, so the JSON must carry true or false here.
		/// </summary>
		[DataMember]
		public bool is_publish { get; set; }
		[DataMember]
		public int count { get; set; }
		[DataMember]
		public string image { get; set; }
		[DataMember]
		public int is_app { get; set; }
		[DataMember]
		public bool fee { get; set; }
		[DataMember]
		public int amount { get; set; }
		[DataMember]
		public int interval { get; set; }
		[DataMember]
		public string start { get; set; }
	}

	[DataContract]
	public class profile_Data
	{
		[DataMember]
		public string userid { get; set; }
		[DataMember]
		public string fc2id { get; set; }
		[DataMember]
		public string name { get; set; }
		[DataMember]
		public string info { get; set; }
		[DataMember]
		public string age { get; set; }
		[DataMember]
		public string sex { get; set; }
		[DataMember]
		public string icon { get; set; }
		[DataMember]
		public string image { get; set; }
	}

	[DataContract]
	public class Data
	{
		/// <summary>
		/// These are public fields rather than properties; DataMember applies to both.
		/// </summary>
		[DataMember]
		public channel_Data channel_data;
		[DataMember]
		public profile_Data profile_data;
	}

	[DataContract]
	public class memberApiResponse
	{
		[DataMember]
		public int status { get; set; }

		[DataMember]
		public Data data { get; set; }
	}
}
