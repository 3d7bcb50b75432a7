using System;

namespace RestreamAPIWrapper
{
    /// <summary>
    /// The user's profile as the service returns it.
    /// </summary>
    public class User
    {
        public int id { get; set; }
        public String username { get; set; }
        public String email { get; set; }
    }
}
