/*
 * Immutable value for one log line, with Delta derived as Elapsed minus Previous (300 ms minus 120
 * ms gives 180 ms). Equality compares all three fields.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
	public struct StopwatchLogEntry
		: IEquatable<StopwatchLogEntry>
	{
		public TimeSpan Previous { get; }

		public TimeSpan Elapsed { get; }

		public string Message { get; }

		public TimeSpan Delta => this.Elapsed - this.Previous;

		public StopwatchLogEntry(TimeSpan previous, TimeSpan elapsed, string message)
		{
			this.Previous = previous;
			this.Elapsed = elapsed;
			// A null message throws, although default(StopwatchLogEntry) skips this constructor
			// and leaves Message null.
			this.Message = message ?? throw new ArgumentNullException(nameof(message));
		}

		public bool Equals(StopwatchLogEntry other)
		{
			return this.Previous.Equals(other.Previous)
				   && this.Elapsed.Equals(other.Elapsed)
				   && this.Message == other.Message;
		}

		/// <summary>
		/// Hashes only Elapsed and Message. Entries that are equal under Equals still get equal
		/// hashes, because both fields take part in that comparison.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = -1312899081;
				hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan>.Default.GetHashCode(this.Elapsed);
				hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Message);
				return hashCode;
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is StopwatchLogEntry))
			{
				return false;
			}

			var entry = (StopwatchLogEntry)obj;
			return this.Equals(entry);
		}

		public static bool operator ==(StopwatchLogEntry entry1, StopwatchLogEntry entry2)
		{
			return entry1.Equals(entry2);
		}

		public static bool operator !=(StopwatchLogEntry entry1, StopwatchLogEntry entry2)
		{
			return !(entry1 == entry2);
		}
	}
}
