// Stand-in for Google Play Games: no service is reached from here. Activate writes what was asked;
// the engine stand-in's Social calls do the rest.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void Activate()
        {
            Console.WriteLine("PlayGames: Activate (debug log " + (DebugLogEnabled ? "on" : "off") + ")");
        }
    }
}
