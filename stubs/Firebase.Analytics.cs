// Stand-in for Firebase Analytics (Firebase.Analytics): an event is printed, not sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("[analytics] " + name);
    }
}
