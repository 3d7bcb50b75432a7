using System;
using System.IO;
using System.Xml.Serialization;
using TwitchClient;

// Reads a stream-info response (XML, from a file or standard input) into StreamInfo and prints both fields.
class Program
{
    static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        var info = (StreamInfo)new XmlSerializer(typeof(StreamInfo)).Deserialize(input);
        Console.WriteLine("_id: " + info._id);
        Console.WriteLine("viewers: " + info.viewers);
    }
}
