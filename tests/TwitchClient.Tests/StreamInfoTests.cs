/*
 * Checks that XmlSerializer maps the _id and viewers elements of an XML document onto StreamInfo's
 * members of those names.
 */
using System.IO;
using System.Xml.Serialization;
using TwitchClient;
using Xunit;

public class StreamInfoTests
{
    [Fact]
    public void DeserializesStreamInfoResponse()
    {
        var xml = "<StreamInfo><_id>some_channel</_id><viewers>42</viewers></StreamInfo>";
        var info = (StreamInfo)new XmlSerializer(typeof(StreamInfo)).Deserialize(new StringReader(xml));
        Assert.Equal("some_channel", info._id);
        Assert.Equal(42, info.viewers);
    }
}
