// Stand-in for the Firebase Analytics SDK: events are only printed to the console.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) =>
            Console.WriteLine("Analytics event: " + name);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Console.WriteLine("Analytics event: " + name + " " + parameterName + "=" + parameterValue);
    }
}
