// The library's one short example: one job of each area, called the way a caller calls it.
using System.Globalization;
using Meldanor.Utility;

CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

// A: dates and times

// B: numbers, money, parsing
Console.WriteLine("B: Integer.Add(2, 3) = " + Integer.Add(2, 3));

// C: strings

// D: collections

// E: enums, reflection, type names

// F: data readers, CSV
var csv = new StringWriter(); csv.WriteCsvRow(new IConvertible[] { "a b", 12, 3.5 });
Console.Write("F: WriteCsvRow(\"a b\", 12, 3.5) = " + csv);

// G: streams, HTTP, files, exceptions
