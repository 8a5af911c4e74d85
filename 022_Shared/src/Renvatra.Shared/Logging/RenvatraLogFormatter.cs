/*
 * Formats a log entry as one pipe-separated line: time to the millisecond, level, managed thread
 * id, category, tag and unescaped message, with ' --> ' and a trimmed exception text appended when
 * there is one. It writes into a pooled StringBuilder and returns a ToString copy, so later reuse
 * of that builder does not alter the returned text.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using SYDENOR.Common.Utils;
using XLog;

namespace BRITEVEX.Shared.Logging
{
	public class RenvatraLogFormatter : IFormatter
	{
		public string Format(Entry entry) {
			StringBuilder builder = StaticStringBuilderPool.Get();
			builder.Append(entry.TimeStamp.ToString("HH:mm:ss:fff"));
			builder.Append("|");
			builder.Append(entry.LevelStr);
			builder.Append("|");
			builder.Append(NumberStrings.Get(Environment.CurrentManagedThreadId));
			builder.Append("|");
			builder.Append(CategoryFormatter.Get(entry.Category));
			builder.Append("|");
			builder.Append(entry.Tag);
			builder.Append("|");
			builder.Append(LogFormatter.Unescape(entry.Message));
			if (entry.Exception != null) {
				builder.Append(" --> ");
				builder.Append(CutStackTrace(entry.Exception.ToString()));
			}
			return builder.ToString();
		}

		/// <summary>
		/// Deletes CompilerServices and ExceptionServices frames with their trailing whitespace,
		/// the 'End of stack trace' separator lines, and the location texts '[0x00000] in
		/// &lt;filename unknown&gt;:0' and '(code.cs:1)', leaving the rest of the trace.
		/// </summary>
		private static string CutStackTrace(string textWithStackTrace) {
			string input = textWithStackTrace;
			input = Regex.Replace(input, "at System\\.Runtime\\.CompilerServices\\.[^\\n\\r]+[\\n\\r\\s]*", string.Empty);
			input = Regex.Replace(input, "at System\\.Runtime\\.ExceptionServices\\.[^\\n\\r]+[\\n\\r\\s]*", string.Empty);
			input = Regex.Replace(input, "--- End of stack trace from previous location where exception was thrown ---[\\n\\r]*", string.Empty);
			input = Regex.Replace(input, "\\[0x00000\\] in <filename unknown>:0", string.Empty);
			return Regex.Replace(input, "\\(code\\.cs:1\\)", string.Empty);
		}
	}
}
