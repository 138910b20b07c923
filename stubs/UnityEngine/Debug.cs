// Stand-in for the engine's Debug: one line per call on standard output, also kept in
// EngineHost.LogLines.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(Text(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(string line)
		{
			Console.WriteLine(line);
			EngineHost.LogLines.Add(line);
		}
	}
}
