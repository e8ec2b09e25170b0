/*
 * Records timed messages: the constructor stores a zero-time entry and then starts a stopwatch,
 * and each Add stores the current elapsed time along with the previous entry's, so every entry can
 * report its own delta. Both Write overloads format the entries in order with the same three
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
	public class StopwatchLog
	{
		private readonly Stopwatch stopwatch;
		private readonly List<StopwatchLogEntry> entries = new List<StopwatchLogEntry>();

		public StopwatchLog(string firstMessage)
		{
			entries.Add(new StopwatchLogEntry(TimeSpan.Zero, TimeSpan.Zero, firstMessage));
			this.stopwatch = Stopwatch.StartNew();
		}

		public void Add(string message)
		{
			// The constructor's entry keeps the list from being empty. With entries at 0, 120 and
			// 300 ms, the deltas are 0, 120 and 180 ms.
			StopwatchLogEntry lastEntry = entries[entries.Count - 1];
			entries.Add(new StopwatchLogEntry(lastEntry.Elapsed, this.stopwatch.Elapsed, message));
		}

		public IReadOnlyList<StopwatchLogEntry> Entries => entries;

		public TimeSpan Elapsed => this.stopwatch.Elapsed;

		/// <summary>
		/// {0} is the TimeSpan, {1} the message and {2} the whole milliseconds, truncated and
		/// padded to three digits: 45.8 ms gives "045ms - msg" followed by CRLF.
		/// </summary>
		public const string MillisecondsFormat = "{2:000}ms - {1}\r\n";

		#region Write

		public void Write(TextWriter writer)
		{
			this.Write(writer, MillisecondsFormat);
		}

		public void Write(TextWriter writer, string lineFormat)
		{
			if (writer == null)
				throw new ArgumentNullException(nameof(writer));

			foreach (StopwatchLogEntry entry in this.entries)
				writer.Write(lineFormat, entry.Elapsed, entry.Message, (long)entry.Elapsed.TotalMilliseconds);
		}

		public Task WriteAsync(TextWriter writer)
		{
			return this.WriteAsync(writer, MillisecondsFormat);
		}

		public async Task WriteAsync(TextWriter writer, string lineFormat)
		{
			if (writer == null)
				throw new ArgumentNullException(nameof(writer));

			foreach (StopwatchLogEntry entry in this.entries)
			{
				string line = lineFormat.FmtInv(entry.Elapsed, entry.Message, (long)entry.Elapsed.TotalMilliseconds);
				await writer.WriteAsync(line).ConfigureAwait(false);
			}
		}

		#endregion
	}
}
