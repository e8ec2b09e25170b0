/*
 * Title-casing variant for sortable text in which a leading part has been moved behind a comma:
 * the first word after the last comma is handled as if it began a sentence, so the trailing "The"
 * in "Lord of the Rings, The" skips the lowercase list.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Meldanor.Utility.CaseExceptions
{
    public class SortableTitleCaseExceptions : TitleCaseExceptions
    {
        public SortableTitleCaseExceptions
        (
            HashSet<string> alwaysLowercase,
            HashSet<string> alwaysUppercase,
            Dictionary<string, string> preferredCase
        )
            : base(alwaysLowercase, alwaysUppercase, preferredCase)
        {
        }

        public override string GetTitleCase(string word, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma) =>
            isFirstWordAfterLastComma ?
                base.GetTitleCase(word, culture, isFirstWordAfterStop: true, isFirstWordAfterLastComma: true) :
                base.GetTitleCase(word, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);
    }
}
