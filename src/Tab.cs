using System.Collections.Generic;
using Assistant.Models;
using Assistant.ViewModels;

namespace Assistant
{
    /// <summary>
    /// One tab of the main window: the HOME tab holds the connect form, a KEYLIST tab one server.
    /// </summary>
    public class Tab
    {
        public string Type { get; set; }
        public string Title { get; set; }
        public RedisModel RedisModel { get; set; }
        public RedisDashboard RedisDashboard { get; set; }
        public List<RedisKeyModel> Keys { get; set; }
    }
}
