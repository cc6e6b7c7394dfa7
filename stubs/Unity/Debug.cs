// Stand-in for Unity's Debug log: each line goes to Host.Log and, while Host.EchoLog is set, to
// the console. Errors are marked "Error: ".
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Write(Text(message), false);
		public static void LogError(object message) => Write("Error: " + Text(message), true);

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Write(string line, bool problem)
		{
			Host.Log.Add(line);
			if (!Host.EchoLog)
				return;
			if (problem)
				Console.Error.WriteLine(line);
			else
				Console.WriteLine(line);
		}
	}
}
