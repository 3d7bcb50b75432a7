using System;

namespace RestreamAPIWrapper
{
    /// <summary>
    /// Reply of the token endpoint: the access token, the renewal token and its expiry.
    /// </summary>
    public class TokenInfo
    {
        public String accessToken { get; set; }
        public String refreshToken { get; set; }
        public String refreshTokenExpiresEpoch { get; set; }
    }
}
