// Stand-in for the Google.Apis.YouTube.v3 package (not served here): the service, its two list requests
// and their data, with only the members YoutubeAPIWrapper/src/YoutubeData.cs uses. It is built on the
// served Google.Apis base classes, so the real HTTP, auth and JSON path runs against whatever BaseUri says.
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Requests.Parameters;
using Google.Apis.Services;
using Google.Apis.Util;
using Google.Apis.YouTube.v3.Data;

namespace Google.Apis.YouTube.v3 {
	public class YouTubeService : BaseClientService {
		public YouTubeService(Initializer initializer) : base(initializer) {
			LiveBroadcasts = new LiveBroadcastsResource(this);
			LiveStreams = new LiveStreamsResource(this);
		}

		public LiveBroadcastsResource LiveBroadcasts { get; }
		public LiveStreamsResource LiveStreams { get; }

		public override string Name => "youtube";
		public override string BaseUri => GetEffectiveUri(BaseUriOverride, "https://youtube.googleapis.com/");
		public override string BasePath => "";
		public override string BatchUri => BaseUri + "batch";
		public override string BatchPath => "batch";
		public override IList<string> Features => new string[0];
	}

	public abstract class YouTubeBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse> {
		protected YouTubeBaseServiceRequest(IClientService service, string part) : base(service) {
			Part = part;
		}

		[RequestParameter("part", RequestParameterType.Query)]
		public virtual string Part { get; private set; }

		public override string HttpMethod => "GET";

		protected void AddQuery(string name, bool isRequired = false) {
			RequestParameters.Add(name, new Parameter { Name = name, IsRequired = isRequired, ParameterType = "query" });
		}

		/// <summary>
		/// Only part is registered here, whereas the real base request also registers standard
		/// parameters such as alt, fields, key, prettyPrint and quotaUser, which this stub neither
		/// declares nor sends.
		/// </summary>
		protected override void InitParameters() {
			base.InitParameters();
			AddQuery("part", true);
		}
	}

	public class LiveBroadcastsResource {
		private readonly IClientService service;

		public LiveBroadcastsResource(IClientService service) {
			this.service = service;
		}

		public virtual ListRequest List(string part) => new ListRequest(service, part);

		public class ListRequest : YouTubeBaseServiceRequest<LiveBroadcastListResponse> {
			public ListRequest(IClientService service, string part) : base(service, part) {
				InitParameters();
			}

			public enum BroadcastTypeEnum {
				[StringValue("activeEvent")]
				ActiveEvent
			}

			[RequestParameter("mine", RequestParameterType.Query)]
			public virtual bool? Mine { get; set; }

			[RequestParameter("broadcastType", RequestParameterType.Query)]
			public virtual BroadcastTypeEnum? BroadcastType { get; set; }

			public override string MethodName => "list";
			public override string RestPath => "youtube/v3/liveBroadcasts";

			/// <summary>
			/// Only mine and broadcastType are offered, whereas the real request also has filters
			/// and paging parameters such as id, broadcastStatus, maxResults and pageToken.
			/// </summary>
			protected override void InitParameters() {
				base.InitParameters();
				AddQuery("mine");
				AddQuery("broadcastType");
			}
		}
	}

	public class LiveStreamsResource {
		private readonly IClientService service;

		public LiveStreamsResource(IClientService service) {
			this.service = service;
		}

		public virtual ListRequest List(string part) => new ListRequest(service, part);

		public class ListRequest : YouTubeBaseServiceRequest<LiveStreamListResponse> {
			public ListRequest(IClientService service, string part) : base(service, part) {
				InitParameters();
			}

			[RequestParameter("id", RequestParameterType.Query)]
			public virtual Repeatable<string> Id { get; set; }

			public override string MethodName => "list";
			public override string RestPath => "youtube/v3/liveStreams";

			protected override void InitParameters() {
				base.InitParameters();
				AddQuery("id");
			}
		}
	}
}
