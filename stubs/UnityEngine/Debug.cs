// Stand-in for Unity's Debug (UnityEngine): plain engine for running the scripts without Unity.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // One line on standard output each.
        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
