using System;

namespace RestreamAPIWrapper
{
    /// <summary>
    /// The user's stream key as the service returns it.
    /// </summary>
    public class StreamKey
    {
        public String streamKey { get; set; }
    }
}
