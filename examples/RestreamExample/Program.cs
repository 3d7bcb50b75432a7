using System;
using RestreamAPIWrapper;

// Does what a calling program does: exchanges an authorization code for tokens, then reads the
// user's profile and stream key (each refreshes the token). The service address is in App.config.
class Program
{
    static void Main(string[] args)
    {
        var client = new RestreamRestClient();
        client.GenerateAccessToken(args.Length > 0 ? args[0] : "code-alice");

        User user = client.GetUser();
        Console.WriteLine("id: " + user.id);
        Console.WriteLine("username: " + user.username);
        Console.WriteLine("email: " + user.email);

        StreamKey key = client.GetStreamKey();
        Console.WriteLine("streamKey: " + key.streamKey);
    }
}
