using System.Windows;

namespace Assistant
{
    public partial class App : Application
    {
        /// <summary>
        /// The licence server's host:port that activation calls. None ships with the program.
        /// </summary>
        public const string HOST = "localhost:8090";
    }
}
