// Stand-in for the game's logging plug-in: messages go to standard output, errors to standard error.
using System;

namespace DebugUtility
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
