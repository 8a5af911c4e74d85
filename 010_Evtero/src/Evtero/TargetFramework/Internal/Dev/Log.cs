/*
 * Static logger that prefixes each message with a level tag and writes through a replaceable
 * output, which defaults to the console.
 */
using System;

namespace Evtero.Dev
{
	public static class Log
	{
		private static ILogOuput _defaultOutput = new ConsoleOutput();

		public static ILogOuput DefaultOutput
		{
			get { return _defaultOutput; }
			// Assigning null restores the console output, so _defaultOutput is never null.
			set { _defaultOutput = value ?? new ConsoleOutput(); }
		}

		public static void Info(string message)
		{
			_defaultOutput.WriteLine("[Info] {0}", message);
		}

		public static void Error(string message)
		{
			_defaultOutput.WriteLine("[Error] {0}", message);
		}

		public static void Error(string message, Exception exception)
		{
			_defaultOutput.WriteLine("[Error] {0}: {1}", message, exception);
		}

		private sealed class ConsoleOutput : ILogOuput
		{
			public void WriteLine(string format, params object[] args)
			{
				// With no arguments the format is written verbatim, so braces in it are not
				// parsed.
				Console.Out.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
			}
		}
	}
}
