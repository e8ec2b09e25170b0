using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.CaseExceptions;

/// <summary>Words whose PascalCase spelling is not the plain capitalised one (e.g. "Id", "IO").</summary>
public interface IPascalCaseExceptions
{
	bool IsExcepted(char a, char b, [NotNullWhen(returnValue: true)] out string? corrected);

	bool IsExcepted(string value, int startIndex, int length, [NotNullWhen(returnValue: true)] out string? corrected);
}

/// <summary>How PascalCase and camelCase joining writes a two-letter word.</summary>
public enum TwoLetterCasing
{
	/// <summary>As the <see cref="IPascalCaseExceptions"/> say; else capitalised ("Io").</summary>
	UseExceptions,
	/// <summary>First letter upper, second lower ("Io").</summary>
	Capitalize,
	/// <summary>Both letters upper ("IO").</summary>
	Upper
}
