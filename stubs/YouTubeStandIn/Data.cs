// Stand-in for the data classes of the Google.Apis.YouTube.v3 package (not served here): the fields of the
// liveBroadcasts and liveStreams list replies that YoutubeAPIWrapper/src/YoutubeData.cs reads.
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.YouTube.v3.Data {
	/// <summary>
	/// Only the fields the wrapper reads are declared, so reply fields that the real classes map,
	/// such as nextPageToken or snippet, are dropped here.
	/// </summary>
	public class LiveBroadcastListResponse : IDirectResponseSchema {
		[JsonProperty("items")]
		public virtual IList<LiveBroadcast> Items { get; set; }

		public virtual string ETag { get; set; }
	}

	public class LiveBroadcast {
		[JsonProperty("id")]
		public virtual string Id { get; set; }

		[JsonProperty("contentDetails")]
		public virtual LiveBroadcastContentDetails ContentDetails { get; set; }
	}

	public class LiveBroadcastContentDetails {
		[JsonProperty("boundStreamId")]
		public virtual string BoundStreamId { get; set; }
	}

	public class LiveStreamListResponse : IDirectResponseSchema {
		[JsonProperty("items")]
		public virtual IList<LiveStream> Items { get; set; }

		public virtual string ETag { get; set; }
	}

	public class LiveStream {
		[JsonProperty("id")]
		public virtual string Id { get; set; }

		[JsonProperty("cdn")]
		public virtual CdnSettings Cdn { get; set; }
	}

	public class CdnSettings {
		[JsonProperty("ingestionInfo")]
		public virtual IngestionInfo IngestionInfo { get; set; }
	}

	public class IngestionInfo {
		[JsonProperty("ingestionAddress")]
		public virtual string IngestionAddress { get; set; }

		[JsonProperty("streamName")]
		public virtual string StreamName { get; set; }
	}
}
