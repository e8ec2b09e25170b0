using Meldanor.Utility.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Meldanor.Utility;

public static class StringBuilderAlignmentExtensions
{
    /// <summary>
    /// Aligns each line by a specific character. Can be used to align e.g. values and comments in code.
    /// </summary>
    /// <param name="alignThisText">The text/code to be aligned.</param>
    /// <param name="alignBy">The character to align by, for example `|`.</param>
    /// <param name="keepAlignChar">if set to <c>true</c> the `alignBy` will remain in the output text. Default `false`.</param>
    /// <param name="lineSeparator">The line separator emitted between the output lines.</param>
    /// <param name="emptyLineStartsNewGroup">if set to <c>true</c> empty lines will map to a new align group index. If false empty lines will be transparent and in the same group before and after the empty line.</param>
    /// <returns>The aligned text, or the input unchanged if it is null or whitespace.</returns>
    public static string AlignLines(this string alignThisText, char alignBy = '¦', bool keepAlignChar = false, LineSeparator lineSeparator = default, bool emptyLineStartsNewGroup = false)
    {
        if (string.IsNullOrWhiteSpace(alignThisText)) return alignThisText;

        var newOutput = new StringBuilder(alignThisText.Length);
        var options = new AlignmentOptions(alignBy, keepAlignChar, tabAware: true, trimAllStart: false, trimAllEnd: false, emptyLineStartsNewGroup, lineSeparator);

        AlignOutputImpl(alignThisText, newOutput, options);

        return newOutput.ToString();
    }

    /// <summary>
    /// Aligns each line by a specific character. Can be used to align e.g. values and comments in code.
    /// NOTE: supports leading tabs (\t).
    /// </summary>
    /// <param name="sb">The StringBuilder containing text to be aligned.</param>
    /// <param name="alignBy">The character to align by, for example `¦`.</param>
    /// <param name="keepAlignChar">if set to <c>true</c> the `alignBy` will remain in the StringBuilder. Default `false`.</param>
    /// <exception cref="ArgumentNullException">Throws if `sb` parameter null.</exception>
    [return: ReturnsThis]
    public static StringBuilder AlignLines([ValidatedNotNull] this StringBuilder sb, char alignBy = '¦', bool keepAlignChar = false, LineSeparator lineSeparator = default, bool emptyLineStartsNewGroup = false)
    {
        if (sb is null) throw new ArgumentNullException(nameof(sb));

        string alignThisText = sb.ToString();
        
        if (string.IsNullOrWhiteSpace(alignThisText)) return sb;
        if (alignThisText.IndexOfOrd(alignBy) < 0) return sb;

        try
        {
            sb.Length = 0; // or .Clear();

            var options = new AlignmentOptions(alignBy, keepAlignChar, tabAware: true, trimAllStart: false, trimAllEnd: false, emptyLineStartsNewGroup, lineSeparator);
            AlignOutputImpl(alignThisText, sb, options);

            return sb;
        }
        catch
        {
            sb.Length = 0;
            sb.Append(alignThisText);
            throw;
        }
    }


    const RegexOptions Regex_Microsoft_Compiled = RegexOptions.Compiled;

    private static readonly Regex _leadingTabsWithOptionalCommentRegex = new Regex(@"^(?:(?:\/\/)|(?:\#)|(?:\-\-))?(?<tabs>\t+)", Regex_Microsoft_Compiled);
    private static readonly Regex _undoRegex = new Regex(@"^(?<nulls>\0+)", Regex_Microsoft_Compiled);

    private sealed class AlignmentOptions
    {
        public AlignmentOptions(char alignBy, bool keepAlignChar, bool tabAware, bool trimAllStart, bool trimAllEnd, bool emptyLineStartsNewGroup, LineSeparator lineSeparator)
        {
            AlignBy = alignBy;
            KeepAlignChar = keepAlignChar;
            TabAware = tabAware;
            TrimAllStart = trimAllStart;
            TrimAllEnd = trimAllEnd;
            EmptyLineStartsNewGroup = emptyLineStartsNewGroup;
            (var text, var lineSepCRLF, var char1) = lineSeparator; LineSepString = text; LineSepCRLF = lineSepCRLF; LineSepChar = char1;
        }
        public char AlignBy { get; }
        public bool KeepAlignChar { get; }
        public bool TabAware { get; }
        public bool TrimAllStart { get; }
        public bool TrimAllEnd { get; }
        public bool EmptyLineStartsNewGroup { get; }


        public bool LineSepCRLF { get; }
        public string LineSepString { get; }
        public char LineSepChar { get; }
    }

    /// <summary>
    /// Implementation of Align features on a string. The result is appended to `newOutput` StringBuilder.
    /// </summary>
    /// <param name="alignThisText">The text/code to align.</param>
    /// <param name="newOutput">The StringBuilder used for output.</param>
    /// <param name="options">The alignment options.</param>
    /// <exception cref="ArgumentNullException">
    /// alignThisText
    /// or
    /// newOutput
    /// or
    /// options
    /// </exception>
    private static void AlignOutputImpl(string alignThisText, StringBuilder newOutput, AlignmentOptions options)
    {
        if (alignThisText is null) throw new ArgumentNullException(nameof(alignThisText));
        if (newOutput is null) throw new ArgumentNullException(nameof(newOutput));
        if (options is null) throw new ArgumentNullException(nameof(options));

        string[] lines = alignThisText.SplitLines(false);
        IReadOnlyDictionary<int, string> linesWithNulls = ImmutableDictionary2.Empty<int, string>();
        
        if (options.TabAware)
        {
            linesWithNulls = HandleLeadingTabs(lines, options.AlignBy);
        }


        bool alignGroupStarted = false;
        int groupId = -1;
        var alignmentGroups = new Dictionary<int, Dictionary<int, int>>();
        foreach (string line in lines)
        {
            int alignIdx = line.IndexOfOrd(options.AlignBy);// <0 no hit)
            if (alignGroupStarted)
            {
                if (options.EmptyLineStartsNewGroup || (!string.IsNullOrWhiteSpace(line)))
                {
                    if (alignIdx < 0)
                    {
                        alignGroupStarted = false;
                    }
                    else
                    {
                        AddLineToAlignmentGroup(line, alignmentGroups[groupId], options.AlignBy);
                    }
                }
            }
            else // alignGroupNotStarted
            {
                if (alignIdx >= 0)
                {
                    alignGroupStarted = true;
                    groupId++;
                    alignmentGroups.Add(groupId, new Dictionary<int, int>());
                    AddLineToAlignmentGroup(line, alignmentGroups[groupId], options.AlignBy);
                }
            }
        }
        RebuildOutput(lines, newOutput, alignmentGroups, linesWithNulls, options);
    }

    /// <summary>
    /// Workaround for same-tab indentation bug for nested text.
    /// Removes the leading tabs of lines where TAB is in `lines` collection. 
    /// These lines can never modify the final string builder because we always add spaces.. We only use the NUL char to save the current indentation of the lines that have them. 
    /// So even if we don't write anything there when finished, the source `lines` strings will look correct.
    /// Also, the top text as is would give the alignment code a mistake for another group/line because it starts with a tab..
    /// </summary>
    /// <param name="lines">The lines; modified in place.</param>
    /// <returns>
    /// A dictionary, where the key is a line number, and the value is the comment prefix that preceded the leading tabs. 
    /// The NUL chars are used to represent each removed tab character, so the code will look correct when finished.
    /// </returns>
    private static Dictionary<int, string> HandleLeadingTabs(string[] lines, char alignBy)
    {
        var alignByStr = alignBy.ToString();
        var alignEx = new Dictionary<int, string>();

        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            if (_leadingTabsWithOptionalCommentRegex.IsMatch(line) && line.ContainsOrd(alignBy))
            {
                if (line.StartsWith('\t')) alignEx.Add(i, "");
                else if (line.StartsWithOrd("#\t")) alignEx.Add(i, "#");
                else if (line.StartsWithOrd("//\t")) alignEx.Add(i, "//");
                else if (line.StartsWithOrd("--\t")) alignEx.Add(i, "--");
                else
                {
                    line = line.ReplaceOrd(alignByStr, "");
                    continue;
                }
                
                string modifiedLine = _leadingTabsWithOptionalCommentRegex.Replace(line, m =>
                {
                    return m.Groups["tabs"].Value.ReplaceOrd("\t", "\0\0\0\0");
                });
                lines[i] = modifiedLine;
            }
        }
        return alignEx;
    }

    /// <summary>
    /// Add an entry to an alignment group where `group` is a Dictionary with the index of the hit on 
    /// the line as key, and the number of chars since last hit as value.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="group">The group.</param>
    /// <param name="alignBy">The align by character.</param>
    private static void AddLineToAlignmentGroup(string line, Dictionary<int, int> group, char alignBy)
    {
        int markerN = 0;
        int lastMarker = -1;
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == alignBy)
            {
                int charsSinceLastMarker = i - lastMarker;
                lastMarker = i;
                SetOrIncrement(group, markerN, charsSinceLastMarker);
                markerN++;
            }
        }
    }

    /// <summary>
    /// Sets the or increment.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="markerN">The marker n.</param>
    /// <param name="charsSinceLastMarker">The chars since last marker.</param>
    private static void SetOrIncrement(Dictionary<int, int> group, int markerN, int charsSinceLastMarker)
    {
        if (group.TryGetValue(markerN, out int counter))
        {
            if (charsSinceLastMarker > counter)
            {
                group[markerN] = charsSinceLastMarker;
            }
        }
        else
        {
            group[markerN] = charsSinceLastMarker;
        }
    }


    /// <summary>
    /// Rebuilds the output.
    /// </summary>
    /// <param name="lines">The lines.</param>
    /// <param name="newOutput">The new output.</param>
    /// <param name="alignmentGroups">The alignment groups.</param>
    /// <param name="linesWithNulls">The lines whose leading tabs were replaced by NUL chars.</param>
    /// <param name="options">The alignment options.</param>
    private static void RebuildOutput(string[] lines, StringBuilder newOutput, IReadOnlyDictionary<int, Dictionary<int, int>> alignmentGroups, IReadOnlyDictionary<int, string> linesWithNulls, AlignmentOptions options)
    {
        var tmpStringBuilder = new StringBuilder(lines.Max(l => l.Length));
        bool inAlignedGroup = false;
        int alignmentGroupIdx = -1;

        int startIdx = 0;
        int endIdx = lines.Length - 1;
        if ( options.TrimAllStart)
        {
            startIdx = lines.FirstIndexOf(line => !IsTrimmableOuterLine(line));
        }
        if (options.TrimAllEnd)
        {
            endIdx = lines.LastIndexOf(line => !IsTrimmableOuterLine(line));
        }

        char alignBy = options.AlignBy;

        for (int i = startIdx; i <= endIdx; i++)
        {
            string line = lines[i];

            string alignedLine;
            if (!options.EmptyLineStartsNewGroup && string.IsNullOrWhiteSpace(line))
            {
                alignedLine = line; // skip this line because it's empty, don't lookup in dict..
            }
            else
            {
                alignedLine = AlignLineIfNecessary(ref inAlignedGroup, ref alignmentGroupIdx, line, alignmentGroups, tmpStringBuilder, alignBy, options.KeepAlignChar);
            }

            
            // NUL REPLACE FIX: we have to be able to replace the "\0\0\0\0" Representation with the original line... as we look it up..
            if (linesWithNulls.TryGetValue(i, out string leadingChars))
            {
                string alignedLineWithNulls = leadingChars + _undoRegex.Replace(alignedLine, m =>
                {
                    return m.Groups["nulls"].Value.ReplaceOrd("\0\0\0\0", "\t");
                });
                if (alignedLineWithNulls.IndexOfOrd('\0') >= 0)
                {
                    throw new InvalidOperationException("Line still contains NULL characters. This should not happen.");
                }
                alignedLine = alignedLineWithNulls;
            }

            newOutput.Append(alignedLine);
            if (i < endIdx)
            {
                // determine LineSeparator to emit
                if (options.LineSepCRLF)
                {
                    newOutput.Append('\r').Append('\n');
                }
                else if (options.LineSepString != null)
                {
                    newOutput.Append(options.LineSepString);
                }
                else
                {
                    newOutput.Append(options.LineSepChar);
                }
            }
        }
    }

    /// <summary>
    /// Determines whether this instance is an outer trimmable line.
    /// Either contains whitespace, or is just Line Separators `/` and Whitespace `^\s`..
    /// </summary>
    /// <param name="line">The line.</param>
    /// <returns>
    ///   <c>true</c> if this instance is trimmable outer line; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsTrimmableOuterLine(string line)
    {
        if (string.IsNullOrWhiteSpace(line)) return true;
        if (line.All(c => char.IsWhiteSpace(c) || c == '/')) return true;

        return false;
    }

    /// <summary>
    /// Attempts to continue an aligned group with a newly found alignBy char occurrence on the line, otherwise
    /// returns the `line` unchanged.
    /// </summary>
    /// <param name="inAlignedGroup">if set to <c>true</c> [in aligned group].</param>
    /// <param name="alignmentGroupId">The alignment group id.</param>
    /// <param name="line">The line.</param>
    /// <param name="alignmentGroups">The alignment groups.</param>
    /// <param name="reusableSB">The reusable sb.</param>
    /// <param name="alignBy">The align by.</param>
    /// <param name="keepAlignByChars">if set to <c>true</c> [keep align by chars].</param>
    /// <returns></returns>
    private static string AlignLineIfNecessary(ref bool inAlignedGroup, ref int alignmentGroupId, string line, IReadOnlyDictionary<int, Dictionary<int, int>> alignmentGroups, StringBuilder reusableSB, char alignBy, bool keepAlignByChars)
    {
        int lineAlignmentHit = line.IndexOfOrd(alignBy);
        if (inAlignedGroup)
        {
            if (lineAlignmentHit < 0)
            {
                // nothing to align
                inAlignedGroup = false;
                return line;
            }

            return AlignLine(line, alignmentGroups[alignmentGroupId], reusableSB, alignBy, keepAlignByChars);
        }
        else
        {
            if (lineAlignmentHit < 0)
            {
                // nothing to align
                return line;
            }

            inAlignedGroup = true;
            alignmentGroupId++;
            return AlignLine(line, alignmentGroups[alignmentGroupId], reusableSB, alignBy, keepAlignByChars);
        }
    }

    /// <summary>
    /// Aligns the line.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="group">The alignment group.</param>
    /// <param name="reusableSB">The reusable sb.</param>
    /// <param name="alignBy">The align by.</param>
    /// <param name="keepAlignByChars">if set to <c>true</c> [keep align by chars].</param>
    /// <returns></returns>
    private static string AlignLine(string line, IReadOnlyDictionary<int, int> group, StringBuilder reusableSB, char alignBy, bool keepAlignByChars)
    {
        int alignByArrayHitN = 0;
        int lastAlignByArray = -1;
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == alignBy)
            {
                int lengthSinceLastAlignByString = lastAlignByArray + 1;

                int charsUntilCurrentAlignCharTarget = i - lengthSinceLastAlignByString;

                int alignByCharsNeeded = group[alignByArrayHitN] - charsUntilCurrentAlignCharTarget;

                // write to reusableSB
                reusableSB.Append(line, lengthSinceLastAlignByString, charsUntilCurrentAlignCharTarget);
                reusableSB.Append(' ', alignByCharsNeeded-1); // -1 because we add an extra char..
                if (keepAlignByChars)
                {
                    reusableSB.Append(alignBy);
                }

                alignByArrayHitN++;
                lastAlignByArray = i;
            }
        }
        int idx1 = lastAlignByArray + 1;
        int charsSinceLastGroupLength = line.Length - idx1;
        reusableSB.Append(line, lastAlignByArray + 1, charsSinceLastGroupLength);


        string output = reusableSB.ToString();
        reusableSB.Length = 0;
        return output;
    }
}
