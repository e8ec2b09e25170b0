// The library's one short example: one job of each area, called the way a caller calls it.
using System.Globalization;
using Meldanor.Utility;

CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

// A: dates and times

// B: numbers, money, parsing
Console.WriteLine("B: Integer.Add(2, 3) = " + Integer.Add(2, 3));

// C: strings
var title = "the lord of the rings";
Console.WriteLine("C: \"" + title + "\".ToTitleCase2() = " + title.ToTitleCase2());

// D: collections

// E: enums, reflection, type names

// F: data readers, CSV

// G: streams, HTTP, files, exceptions
