/*
 * Creates StopwatchLog instances and keeps each one in a list, locking the list so that concurrent
 * StartNew and Clear calls don't corrupt it.
 */
using System.Collections.Generic;

namespace Meldanor.Utility
{
	public class StopwatchLogger
	{
		private readonly List<StopwatchLog> logs = new List<StopwatchLog>();

		public StopwatchLog StartNew(string firstMessage)
		{
			var log = new StopwatchLog(firstMessage);

			lock (logs)
				logs.Add(log);

			return log;
		}

		public void Clear()
		{
			lock (logs)
				logs.Clear();
		}
	}
}
