using System;
using System.Collections.Generic;
using System.Text;

namespace Meldanor.Utility
{
	public static class StringSplitExtensions
	{
		#region Fields

		private enum TermSplitState
		{
			InWhitespace,
			InQuotes,
			Else
		}

		private enum TermSplit2State
		{
			InWhitespace,
			InBackslash,
			InOpeningQuote,
			InQuotedRun,
			InDoubleQuotesInQuotedRun,
			InComma,
			Else
		}

		#endregion Fields

		#region Methods

		public static string[] SplitOnWhiteSpace(this string value)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			return value.Split(StringSeparators.AnyWhiteSpace, StringSplitOptions.RemoveEmptyEntries);
		}

		public static string[] SplitOnCommas(this string value)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			return value.Split(StringSeparators.Comma, StringSplitOptions.None);
		}

		public static string[] SplitLines(this string value) => SplitLines(value, true);

		public static string[] SplitLines(this string value, bool coalesce)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			return value.Split(StringSeparators.LineBreaks, coalesce ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
		}

		/// <summary>
		/// Split2 is like the original Split method except StringSplitOptions are a Boolean
		/// </summary>
		/// <param name="value"></param>
		/// <param name="removeEmptyEntries"></param>
		/// <param name="separatorChar"></param>
		/// <returns></returns>
		public static string[] Split2(this string value, bool removeEmptyEntries, char separatorChar)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			var options = removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;
			
			return value.Split(new char[] { separatorChar }, options);
		}

		/// <summary>
		/// Split2 is like the original Split method except StringSplitOptions are a Boolean
		/// </summary>
		/// <param name="value"></param>
		/// <param name="removeEmptyEntries"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string[] Split2(this string value, bool removeEmptyEntries, string separator)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (separator == null)
				throw new ArgumentNullException(nameof(separator));

			var options = removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;

			return value.Split(new string[] { separator }, options);
		}

		/// <summary>
		/// Split2 is like the original Split method except StringSplitOptions are a Boolean
		/// </summary>
		/// <param name="value"></param>
		/// <param name="removeEmptyEntries"></param>
		/// <param name="separatorChars"></param>
		/// <returns></returns>
		public static string[] Split2(this string value, bool removeEmptyEntries, params char[] separatorChars)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (separatorChars == null)
				throw new ArgumentNullException(nameof(separatorChars));

			var options = removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;

			return value.Split(separatorChars, options);
		}

		/// <summary>
		/// Split2 is like the original Split method except StringSplitOptions are a Boolean
		/// </summary>
		/// <param name="value"></param>
		/// <param name="removeEmptyEntries"></param>
		/// <param name="separators"></param>
		/// <returns></returns>
		public static string[] Split2(this string value, bool removeEmptyEntries, params string[] separators)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (separators == null)
				throw new ArgumentNullException(nameof(separators));

			var options = removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;

			return value.Split(separators, options);
		}

		/// <summary>
		/// Splits terms where quoted text is treated as one term
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		/// <remarks>
		/// Probably should be named SplitOnWhiteSpaceOrQuotes, but we're reusing the name from the VB .NET stuff, where this was called SplitTerms
		/// </remarks>
		public static IReadOnlyList<string> SplitTerms(this string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return Array.Empty<string>();

			if (value.IndexOf('"') == -1)
				return value.SplitOnWhiteSpace();	// Simple case!

			List<string> terms = new List<string>();
			var state = TermSplitState.InWhitespace;
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];

				switch (state)
				{
					case TermSplitState.InWhitespace:
						if (c == '"')
						{
							state = TermSplitState.InQuotes;
							continue;
						}
						else if (char.IsWhiteSpace(c))
						{
							continue;   // Stays in whitespace
						}
						else
						{
							sb.Append(c);
							state = TermSplitState.Else;
							continue;
						}

					case TermSplitState.InQuotes:
						if (c == '"')
						{
							terms.Add(sb.ToString());
							sb.Length = 0;
							state = TermSplitState.InWhitespace;
							continue;
						}
						else
						{
							sb.Append(c);
							continue;
						}
				}

				// If we get here, we're in else mode, in which we're building a term

				if (c == '"')
				{
					terms.Add(sb.ToString());
					sb.Length = 0;
					state = TermSplitState.InQuotes;
				}
				else if (char.IsWhiteSpace(c))
				{
					terms.Add(sb.ToString());
					sb.Length = 0;
					state = TermSplitState.InWhitespace;
				}
				else
				{
					sb.Append(c);
				}
			}

			if (state != TermSplitState.InWhitespace)
			{
				if (state == TermSplitState.InQuotes)
				{
					// Unterminated quote: resplit what's left on white space
					string value2 = sb.ToString();
					sb.Length = 0;
					terms.AddRange(value2.SplitOnWhiteSpace());
				}
				else if (state == TermSplitState.Else)
				{
					terms.Add(sb.ToString());
					sb.Length = 0;
				}
			}
			return terms;
		}

		/// <summary>
		/// Splits terms where (by choice) quoted text is treated as one term, and the separator can be white space, commas, or both
		/// </summary>
		/// <param name="value"></param>
		/// <param name="splitOn"></param>
		/// <param name="quotes"></param>
		/// <param name="includeEmpty"></param>
		/// <returns></returns>
		public static IReadOnlyList<string> SplitTerms2(this string value, SplitOn splitOn = SplitOn.WhiteSpace, EscapeQuotes quotes = EscapeQuotes.DoubleDoubleQuotes, bool includeEmpty = false)
		{
			if (string.IsNullOrWhiteSpace(value))
				return Array.Empty<string>();

			if (splitOn != SplitOn.Commas && value.IndexOf('"') == -1 && value.IndexOf(',') == -1)
				return value.SplitOnWhiteSpace();	// Simple case!

			var splitOnWhiteSpace = (splitOn == SplitOn.WhiteSpace || splitOn == SplitOn.WhiteSpaceAndCommas);
			var splitOnCommas = (splitOn == SplitOn.Commas || splitOn == SplitOn.WhiteSpaceAndCommas);

			List<string> runs = new List<string>();
			var state = TermSplit2State.InWhitespace;
			var returnToState = TermSplit2State.InWhitespace;
			StringBuilder sb = new StringBuilder();

			void addCurrentRun()
			{
				if (sb.Length == 0)
				{
					if (includeEmpty)
						runs.Add(string.Empty);
				}
				else
				{
					var run = sb.ToString();
					sb.Length = 0;
					runs.Add(run);
				}
			}

			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];

				switch (state)
				{
					case TermSplit2State.InWhitespace:
						if (c == '"')
						{
							state = TermSplit2State.InOpeningQuote;
							continue;
						}
						else if (c == ',' && splitOnCommas)
						{
							addCurrentRun();
							state = TermSplit2State.InComma;
							continue;
						}
						else if (char.IsWhiteSpace(c))
						{
							continue;   // Stays in whitespace
						}
						else if (c == '\\' && quotes == EscapeQuotes.Backslash)
						{
							returnToState = state;
							state = TermSplit2State.InBackslash;
							continue;
						}
						else
						{
							sb.Append(c);
							state = TermSplit2State.Else;
							continue;
						}

					case TermSplit2State.InComma:
						if (c == ',')
						{
							addCurrentRun();
							continue;
						}
						else if (char.IsWhiteSpace(c))
						{
							continue;
						}
						else if (c == '\\' && quotes == EscapeQuotes.Backslash)
						{
							returnToState = TermSplit2State.Else;
							state = TermSplit2State.InBackslash;
							continue;
						}
						else if (c == '"')
						{
							returnToState = TermSplit2State.Else;
							state = TermSplit2State.InOpeningQuote;
							continue;
						}
						else
						{
							sb.Append(c);
							state = TermSplit2State.Else;
							continue;
						}

					case TermSplit2State.InBackslash:
						if (c == '"')
						{
							sb.Append('"');
						}
						else if (c == '\\')
						{
							sb.Append('\\');
						}
						else
						{
							sb.Append('\\');
							sb.Append(c);
						}
						state = returnToState;
						continue;

					case TermSplit2State.InOpeningQuote:
						if (c == '"')
						{
							sb.Append('"');
							state = TermSplit2State.Else;
							continue;
						}
						else
						{
							sb.Append(c);
							state = TermSplit2State.InQuotedRun;
							continue;
						}

					case TermSplit2State.InQuotedRun:
						if (c == '"')
						{
							if (quotes == EscapeQuotes.DoubleDoubleQuotes)
							{
								state = TermSplit2State.InDoubleQuotesInQuotedRun;
								continue;
							}
							else
							{
								addCurrentRun();
								state = TermSplit2State.InWhitespace;
								continue;
							}
						}
						else if (c == '\\' && quotes == EscapeQuotes.Backslash)
						{
							returnToState = TermSplit2State.InQuotedRun;
							state = TermSplit2State.InBackslash;
							continue;
						}
						else
						{
							sb.Append(c);
							continue;
						}

					case TermSplit2State.InDoubleQuotesInQuotedRun:
						if (c == '"')
						{
							// We are now no longer in the quoted run, but since we had a pair of quote escaped in a quoted run,
							// we need to add a single double-quote and go back to the quoted run
							sb.Append('"');
							state = TermSplit2State.InQuotedRun;
							continue;
						}
						else
						{
							addCurrentRun();
							state = TermSplit2State.InWhitespace;
							continue;
						}
				}

				// If we get here, we're in else mode, in which we're building a run

				if (c == '"')
				{
					state = TermSplit2State.InOpeningQuote;
				}
				else if (char.IsWhiteSpace(c))
				{
					if (splitOnWhiteSpace)
					{
						addCurrentRun();
						state = TermSplit2State.InWhitespace;
					}
					else
					{
						sb.Append(c);
					}
				}
				else if (c == ',' && splitOnCommas)
				{
					addCurrentRun();
					state = TermSplit2State.InComma;
				}
				else
				{
					sb.Append(c);
				}
			}

			switch (state)
			{
				case TermSplit2State.InBackslash:
					sb.Append('\\');
					addCurrentRun();
					break;

				case TermSplit2State.InOpeningQuote:
					sb.Append('"');
					addCurrentRun();
					break;

				case TermSplit2State.InDoubleQuotesInQuotedRun:
					addCurrentRun();
					break;

				case TermSplit2State.InQuotedRun:
					// Unterminated quote: resplit what's left
					var value2 = sb.ToString();
					sb.Length = 0;

					// quoted run might have been empty
					if (value2.Length > 0)
					{
						if (splitOn == SplitOn.WhiteSpaceAndCommas)
						{
							if (!value2.ContainsOrd(','))
							{
								if (value2.HasWhiteSpace())
									runs.AddRange(value2.SplitOnWhiteSpace());
								else
									runs.Add(value2);
							}
							else
							{
								foreach (var c in value2.SplitOnCommas())
								{
									if (c.HasWhiteSpace())
										runs.AddRange(c.SplitOnWhiteSpace());
									else
										runs.Add(c);
								}
							}
						}
						else if (splitOn == SplitOn.WhiteSpace)
						{
							if (value2.HasWhiteSpace())
								runs.AddRange(value2.SplitOnWhiteSpace());
							else
								runs.Add(value2);
						}
						else if (splitOn == SplitOn.Commas)
						{
							if (value2.ContainsOrd(','))
								runs.AddRange(value2.Split2(removeEmptyEntries: !includeEmpty, ','));
							else
								runs.Add(value2);
						}
					}
					break;

				case TermSplit2State.InWhitespace:
				case TermSplit2State.InComma:
				case TermSplit2State.Else:
					addCurrentRun();
					break;
			}
			return runs;
		}

		private static bool HasWhiteSpace(this string s)
		{
			// Not checking for argument null here, because it's already checked in the routine that's calling it
			for (int i = 0; i < s.Length; i++)
				if (char.IsWhiteSpace(s, i))
					return true;

			return false;
		}

		#endregion Methods
	}
}
