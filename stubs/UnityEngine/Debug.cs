// Stand-in for UnityEngine.Debug: writes to the console and keeps the last messages for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> Messages = new List<string>();

        public static void Log(object message) => Write("Log", message);

        public static void LogWarning(object message) => Write("Warning", message);

        public static void LogError(object message) => Write("Error", message);

        public static void LogException(Exception exception) => Write("Exception", exception);

        /// <summary>
        /// Draws nothing here; Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        static void Write(string kind, object message)
        {
            var line = kind + ": " + message;
            Messages.Add(line);
            Console.WriteLine(line);
        }
    }
}
