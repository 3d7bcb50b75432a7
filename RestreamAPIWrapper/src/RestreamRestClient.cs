/*
 * Wraps a REST API behind an OAuth2 refresh-token flow whose refresh token and its expiry are kept
 * in the Windows registry. GenerateAccessToken turns an authorization code into the first stored
 * refresh token. After that, each GetUser or GetStreamKey call goes through GetRequest, which runs
 * SetToken to trade the stored refresh token for a new access token and a new refresh token before
 * sending the request. One RestClient is shared by all calls, and its Authenticator switches
 * between Basic client credentials for token calls and Bearer for API calls.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace RestreamAPIWrapper
{
    public class RestreamRestClient
    {
        
        /// <summary>
        /// Registry key that both token methods write the new refresh token and its expiry to.
        /// </summary>
        private const String DVR_RESTREAM_REG_PATH = @"HKEY_CURRENT_USER\SOFTWARE\LANLETRA\CN\RESTREAM";

        private RestClient client;
        private String refresh_Token;
        private String token;
        /// <summary>
        /// Base64 text, decoded in the constructor into the Basic-auth user name.
        /// </summary>
        private String clientId = "Q0xJRU5UX0lE";
        private String clientSecret = "Q0gTLJ6PJ0BVC4MIPQ==";
        private IAuthenticator clientAuthenticator;

        private readonly String redirectUri = "https://redirect.example";
        internal static byte[] Entropy = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public RestreamRestClient()
        {
            // The OR-assignment adds TLS 1.1 and 1.2 to the process-wide set without turning off
            // protocols that are already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11  | SecurityProtocolType.Tls12;

            // The base URL comes from application settings, which default to the API root.
            client = new RestClient(Properties.Settings.Default.ApiBaseUrl);

            Byte[] clientIdBytes = System.Convert.FromBase64String(clientId);
            Byte[] clientSecretBytes = System.Convert.FromBase64String(clientSecret);
            // Each Base64 value is decoded to bytes and then read as ASCII; invalid Base64 makes
            // FromBase64String throw a FormatException.
            client.Authenticator = (IAuthenticator)new HttpBasicAuthenticator(System.Text.Encoding.ASCII.GetString(clientIdBytes), System.Text.Encoding.ASCII.GetString(clientSecretBytes));
            // Kept so the token calls can restore Basic auth after GetRequest has replaced it with
            // Bearer.
            clientAuthenticator = client.Authenticator;
            
        }

        // Token is updated only while this function is called
        public RestRequest GetRequest(Method method)
        {
            // Makes a network round trip on every request and throws if it fails, so the request
            // is never built.
            this.SetToken();
            var request = new RestRequest(method);
            // This replaces the client-wide authenticator for the API call; the token-endpoint
            // calls put the client credentials back.
            client.Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token, "Bearer");

            return request;
        }

        // Get a new Access Token for every request.
        private void SetToken()
        {
            refresh_Token = DVRShared.GetEncryptedString(@"HKEY_CURRENT_USER\Software\LANLETRA\CN\Restream", "refreshToken");

            var request = new RestRequest(Method.POST);
            request.Resource = "oauth/token";
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("refresh_token", refresh_Token);
            // Restores client credentials, because an earlier GetRequest left the Bearer
            // authenticator in place.
            client.Authenticator = clientAuthenticator;

            IRestResponse<TokenInfo> response = client.Execute<TokenInfo>(request);

            // Every field must be present; otherwise the method throws before writing anything, so
            // the registry keeps the previous refresh token.
            if (response == null || response.Data == null || string.IsNullOrWhiteSpace(response.Data.accessToken) ||
                string.IsNullOrWhiteSpace(response.Data.refreshToken) ||
                string.IsNullOrWhiteSpace(response.Data.refreshTokenExpiresEpoch))
            {
                throw new Exception("Couldn't get the token");
            }

            String newToken = response.Data.refreshToken;
            String newExpire = response.Data.refreshTokenExpiresEpoch;

            // The server's new refresh token overwrites the stored one.
            DVRShared.SetEncryptedString(DVR_RESTREAM_REG_PATH, "refreshToken", newToken);
            DVRShared.SetString(DVR_RESTREAM_REG_PATH, "refreshTokenExpiresAt", newExpire);

            // The access token is set only after the new refresh token has been stored.
            token = response.Data.accessToken;
        }

        // Getting user information;
        public User GetUser()
        {
            var request = GetRequest(Method.GET);
            // The resource is set after GetRequest because that method creates the request without
            // one.
            request.Resource = "v2/user/profile";

            IRestResponse<User> response = client.Execute<User>(request);
            var error = response.ErrorException;

            // RestSharp leaves Data null when the call or deserialization fails, so callers may
            // receive null instead of an exception.
            return response.Data;
        }

        // Getting user's streaming key.
        public StreamKey GetStreamKey()
        {
            var request = GetRequest(Method.GET);
            request.Resource = "v2/user/streamKey";

            IRestResponse<StreamKey> response = client.Execute<StreamKey>(request);
            var error = response.ErrorException;



            return response.Data;
        }

        public void GenerateAccessToken(String code)
        {
            var request = new RestRequest(Method.POST);
            request.Resource = "oauth/token";
            request.AddParameter("grant_type", "authorization_code");
            request.AddParameter("redirect_uri", redirectUri);
            // Under OAuth2, this redirect_uri must match the one used when the code was issued.
            request.AddParameter("code", code);
            client.Authenticator = clientAuthenticator;

            IRestResponse<TokenInfo> response = client.Execute<TokenInfo>(request);

            // The access token is not required here; the next GetRequest obtains a fresh one from
            // the stored refresh token.
            if (response == null || response.Data == null || string.IsNullOrWhiteSpace(response.Data.refreshToken) ||
                string.IsNullOrWhiteSpace(response.Data.refreshTokenExpiresEpoch))
            {
                throw new Exception("Couldn't get the token");
            }

            String newToken = response.Data.refreshToken;
            String newExpire = response.Data.refreshTokenExpiresEpoch;

            DVRShared.SetEncryptedString(DVR_RESTREAM_REG_PATH, "refreshToken", newToken);
            DVRShared.SetString(DVR_RESTREAM_REG_PATH, "refreshTokenExpiresAt", newExpire);

        }


    }

}
