// Stand-in for the maker's logging library Telvonex.LoggerRegistryConfig, which can't be had here.
// It holds the one member that RadarTracker calls and writes the message to standard error.
using System;

namespace Telvonex.LoggerRegistryConfig
{
    public static class Log
    {
        public static void Error(string message)
        {
            Console.Error.WriteLine("ERROR " + message);
        }
    }
}
