using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;

namespace YoutubeAPIWrapper {
	// The flow's Initializer takes its token server from a constructor that is protected; this one passes the setting.
	internal sealed class EndpointInitializer : GoogleAuthorizationCodeFlow.Initializer {
		public EndpointInitializer(string tokenServerUrl)
			: base(GoogleAuthConsts.OidcAuthorizationUrl, tokenServerUrl, GoogleAuthConsts.RevokeTokenUrl) {
		}
	}
}
