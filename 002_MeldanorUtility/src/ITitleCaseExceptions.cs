/*
 * Contract that returns a word's title-cased form given its culture and position flags.
 */
using System.Globalization;

namespace Meldanor.Utility
{
	public interface ITitleCaseExceptions
	{
		string GetTitleCase(string word, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma);
	}
}
