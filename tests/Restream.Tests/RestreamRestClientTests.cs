/*
 * Drives RestreamRestClient against a local RestreamServer loaded from users.json, checking both
 * its results and what it leaves in the current user's registry. The constructor runs before each
 * test: it deletes the client's registry key, starts the server on a free port and points the
 * library's settings at it. Dispose stops the server afterwards. Stored tokens are read back
 * decrypted through DVRShared.GetEncryptedString and compared with the raw registry values.
 */
using System;
using System.IO;
using Microsoft.Win32;
using RestreamAPIWrapper;
using Xunit;

// Runs RestreamRestClient against the local stand-in (stubs/RestreamServer) with its users.json.
// Under Mono, test.runsettings gives the test host its own HOME for the registry and the data-protection key.
public class RestreamRestClientTests : IDisposable
{
    /// <summary>
    /// This is the full-hive form of the subkey the constructor deletes, as Registry.GetValue
    /// needs.
    /// </summary>
    const string RegPath = @"HKEY_CURRENT_USER\SOFTWARE\LANLETRA\CN\RESTREAM";

    readonly RestreamServer server;

    public RestreamRestClientTests()
    {
        // Passing false avoids an exception when the key is absent, so every test starts without
        // stored tokens.
        Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\LANLETRA\CN\RESTREAM", false);
        // The CodeBase URI is turned into a local path so that users.json is found next to the
        // test assembly.
        string dataFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(RestreamServer).Assembly.CodeBase).LocalPath), "users.json");
        server = new RestreamServer(dataFile, RestreamServer.FreePort());
        server.Start();
        // Settings.Default is reached by reflection, and its ApiBaseUrl is set so the client calls
        // this server.
        var settings = (System.Configuration.SettingsBase)typeof(RestreamRestClient).Assembly
            .GetType("RestreamAPIWrapper.Properties.Settings").GetProperty("Default").GetValue(null);
        settings["ApiBaseUrl"] = server.BaseUrl;
    }

    public void Dispose()
    {
        server.Stop();
    }

    [Fact]
    public void GenerateAccessTokenStoresEncryptedRefreshTokenAndExpiry()
    {
        new RestreamRestClient().GenerateAccessToken("code-alice");

        string stored = (string)Registry.GetValue(RegPath, "refreshToken", null);
        string refreshToken = DVRShared.GetEncryptedString(RegPath, "refreshToken");
        Assert.False(string.IsNullOrEmpty(refreshToken));
        // The decrypted token does not appear in the raw stored string, which shows it is stored
        // encrypted.
        Assert.DoesNotContain(refreshToken, stored);
        // The expiry is stored as a string of Unix seconds, and it must lie in the future.
        Assert.True(long.Parse((string)Registry.GetValue(RegPath, "refreshTokenExpiresAt", null)) > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    [Fact]
    public void GetUserRotatesRefreshTokenAndReturnsProfile()
    {
        var client = new RestreamRestClient();
        client.GenerateAccessToken("code-alice");
        string first = DVRShared.GetEncryptedString(RegPath, "refreshToken");

        User user = client.GetUser();

        Assert.Equal(1001, user.id);
        Assert.Equal("alice", user.username);
        Assert.Equal("alice@example.test", user.email);
        // GetUser stores a new refresh token in place of the first.
        Assert.NotEqual(first, DVRShared.GetEncryptedString(RegPath, "refreshToken"));
    }

    // The second refresh on the same client must again carry the client credentials.
    [Fact]
    public void GetStreamKeyAfterGetUserOnSameClientReturnsStreamKey()
    {
        var client = new RestreamRestClient();
        client.GenerateAccessToken("code-bob");
        client.GetUser();

        Assert.Equal("re_1002_b41e07c5", client.GetStreamKey().streamKey);
    }

    [Fact]
    public void UnknownCodeOrNoStoredTokenThrows()
    {
        var client = new RestreamRestClient();
        Assert.Equal("Couldn't get the token", Assert.Throws<Exception>(() => client.GetUser()).Message);
        Assert.Equal("Couldn't get the token", Assert.Throws<Exception>(() => client.GenerateAccessToken("no-such-code")).Message);
        // Neither failure leaves a refresh token behind.
        Assert.Null(Registry.GetValue(RegPath, "refreshToken", null));
    }
}
