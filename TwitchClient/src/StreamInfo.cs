using System.Xml.Serialization;

namespace TwitchClient
{
	public class StreamInfo
	{
		//this class should be able to deserialize the stream info on a given stream

		public string _id { get; set; } //this is the id (name) of the steam
		/// <summary>
		/// Property names must match the response's field names exactly.
		/// </summary>
		public int viewers { get; set; } //this is the number of viewers for that stream
		
		/// <summary>
		/// Parameterless constructor lets deserializers create an instance before setting
		/// properties.
		/// </summary>
		public StreamInfo()
		{

		}
	}
}
