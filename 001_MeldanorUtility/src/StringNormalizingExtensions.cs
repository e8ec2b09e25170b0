/*
 * Rewrites every line break in a string, whether CR, LF or CRLF, to one chosen ending.
 * NormalizeLineEndings picks a path by the target. For a CRLF or LF target it first counts the
 * three kinds of break with GetLineEndingsCounts; when only one kind is present it does a single
 * replace, or returns the input unchanged. Mixed input, and any other target, goes through a
 * three-pass StringBuilder rewrite. The counter is a small state machine over the characters and
 * is also public on its own.
 */
using System;
using System.Text;

namespace Meldanor.Utility
{
  public static class StringNormalizingExtensions
  {
    public static string NormalizeLineEndings(this string value, string to = "\r\n")
    {
      if (value == null)
        throw new ArgumentNullException(nameof(value));
      if (to == null)
        throw new ArgumentNullException(nameof(to));

      // Only the exact strings "\r\n" and "\n" get the counted fast paths; any other target,
      // including "\r" or an empty string, takes the general rewrite, which with "" joins the
      // lines together.
      return to.Length == 2 && to[0] == '\r' && to[1] == '\n'
               ? NormalizeLineEndingsCRLF(value)
               : to.Length == 1 && to[0] == '\n'
                 ? NormalizeLineEndingsLF(value)
                 : NormalizeLineEndings_StraightforwardImpl(value, to);
    }

    private static string NormalizeLineEndingsCRLF(string value)
    {
      GetLineEndingsCounts(value, out var countCR, out var countLF, out var countCRLF);

      // Example: "a\nb" gives countCR 0, countLF 1 and countCRLF 0, so each LF simply becomes
      // CRLF. Text that already uses only CRLF, or has no breaks, is returned as is. Any mix needs
      // the general rewrite, because replacing "\n" in "a\r\nb\nc" would turn the existing CRLF
      // into "\r\r\n".
      return countCR == 0
               ? countLF == 0
                 ? value
                 : countCRLF == 0
                   ? NormalizeLineEndings_LF_to_CRLF(value)
                   : NormalizeLineEndings_StraightforwardImpl(value, "\r\n")
               : countLF == 0
                 ? countCRLF == 0
                   ? NormalizeLineEndings_CR_to_CRLF(value)
                   : NormalizeLineEndings_StraightforwardImpl(value, "\r\n")
                 : countCRLF == 0
                   ? NormalizeLineEndings_StraightforwardImpl(value, "\r\n")
                   : NormalizeLineEndings_StraightforwardImpl(value, "\r\n");
    }

    private static string NormalizeLineEndingsLF(string value)
    {
      GetLineEndingsCounts(value, out var countCR, out var countLF, out var countCRLF);

      // A string with only lone CRs maps with a char replace. CRLFs without lone CRs map with one
      // string replace, which leaves any LFs already present alone.
      return countCR == 0
               ? countLF == 0
                 ? countCRLF == 0
                   ? value
                   : value.ReplaceOrd("\r\n", "\n")
                 : countCRLF == 0
                   ? value
                   : value.ReplaceOrd("\r\n", "\n")
               : countLF == 0
                 ? countCRLF == 0
                   ? value.Replace('\r', '\n')
                   : NormalizeLineEndings_StraightforwardImpl(value, "\n")
                 : NormalizeLineEndings_StraightforwardImpl(value, "\n");
    }

    public static void GetLineEndingsCounts(string value, out int countCR, out int countLF, out int countCRLF)
    {
      if (value == null)
        throw new ArgumentNullException(nameof(value));

      var state = NormalizeLineEndingsState.Text;
      countCR = 0;
      countLF = 0;
      countCRLF = 0;

      // A CR is held in the CR or CRPlus state until the next character shows whether it starts a
      // CRLF, so "\r\r\n" counts as one CR and one CRLF.
      for (var i = 0; i < value.Length; ++i)
      {
        var c = value[i];
        switch (state)
        {
        default:
          throw EnumException.New(state);
        case NormalizeLineEndingsState.Text:
          // At text
          if (c == '\r')
            state = NormalizeLineEndingsState.CR;
          else if (c == '\n')
            ++countLF;
          break;
        case NormalizeLineEndingsState.CR:
          // After a CR
          if (c == '\r')
          {
            state = NormalizeLineEndingsState.CRPlus;
            ++countCR;
          }
          else if (c == '\n')
          {
            state = NormalizeLineEndingsState.Text;
            ++countCRLF;
          }
          else
          {
            state = NormalizeLineEndingsState.Text;
            ++countCR;
          }
          break;
        case NormalizeLineEndingsState.CRPlus:
          // After multiple CRs
          if (c == '\r')
          {
            state = NormalizeLineEndingsState.CRPlus;
            ++countCR;
          }
          else if (c == '\n')
          {
            state = NormalizeLineEndingsState.Text;
            ++countCRLF;
          }
          else
          {
            state = NormalizeLineEndingsState.Text;
            ++countCR;
          }
          break;
        }
      }

      // A CR at the very end never saw a following character, so it is counted here as a lone CR.
      switch (state)
      {
      default:
        throw EnumException.New(state);
      case NormalizeLineEndingsState.Text:
        break;
      case NormalizeLineEndingsState.CR:
      case NormalizeLineEndingsState.CRPlus:
        ++countCR;
        break;
      }
    }

    private static string NormalizeLineEndings_LF_to_CRLF(string value)
    {
      return value.ReplaceOrd("\n", "\r\n");
    }

    private static string NormalizeLineEndings_CR_to_CRLF(string value)
    {
      return value.ReplaceOrd("\r", "\r\n");
    }

    private static string NormalizeLineEndings_StraightforwardImpl(string value, string newLineEnding)
    {
      // The capacity is only a starting size: for a two-character ending it adds a quarter more,
      // e.g. 100 characters give 125.
      var sanitizedLength = value.Length + (newLineEnding.Length == 2? value.Length / 4: 0);
      var builder = new StringBuilder(value, sanitizedLength);
      // Order matters: CRLF is folded to LF first so its CR does not become a second LF, then lone
      // CRs become LF, and only then is every LF expanded; "a\r\nb\rc" becomes "a\nb\nc" before
      // the last pass.
      return builder.Replace("\r\n", "\n")
                    .Replace('\r', '\n')
                    .Replace("\n", newLineEnding)
                    .ToString();
    }

    private enum NormalizeLineEndingsState
    {
      Text,
      CR,
      CRPlus
    }
  }
}
