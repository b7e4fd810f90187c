/*
 * Holds per-channel display settings in serializable form. Font and colors are not data members
 * themselves. Instead, they round-trip through string properties using TypeDescriptor converters,
 * alongside the id, name, scroll and grid members.
 */
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;

namespace FC2Live
{
	[DataContract]
	public class channelSetting
	{
		public channelSetting(string id, Font font)
		{
			Id = id;
			Font = font;
			ForeColor = Color.White;
			BackColor = Color.Black;
			Grid = false;
			Scroll = false;
			Name = "";
		}
		public channelSetting()
		{
			Id = "";
			Font = SystemInformation.MenuFont;
			ForeColor = Color.White;
			BackColor = Color.Black;
			Grid = false;
			Scroll = false;
			Name = "";
		}
		/// <summary>
		/// Deserialization runs neither constructor, so Font and the colors are restored only
		/// through the str* setters.
		/// </summary>
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }

		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public bool Scroll { get; set; }
		[DataMember]
		public bool Grid { get; set; }
		/// <summary>
		/// HoldSetting has no DataMember, so it is not saved and is false after loading.
		/// </summary>
		public bool HoldSetting { get; set; }

		[DataMember]
		public string strFont
		{
			get { return ConvertToString<Font>(Font); }
			set { Font = ConvertFromString<Font>(value); }
		}

		[DataMember]
		public string strForeColor
		{
			get { return ConvertToString<Color>(ForeColor); }
			set { ForeColor = ConvertFromString<Color>(value); }
		}

		[DataMember]
		public string strBackColor
		{
			get { return ConvertToString<Color>(BackColor); }
			set { BackColor = ConvertFromString<Color>(value); }
		}
		/// <summary>
		/// Uses the type's registered converter. For example, Color.White becomes "White", and
		/// ConvertFromString("White") gives the color back.
		/// </summary>
		public static string ConvertToString<T>(T value)
		{
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToString(value);
		}
		public static T ConvertFromString<T>(string value)
		{
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
		}
	}
}
