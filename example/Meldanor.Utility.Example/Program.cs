// The library's one short example: one job of each area, called the way a caller calls it.
using System.Globalization;
using Meldanor.Utility;

CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

// A: dates and times
Console.WriteLine("A: new Date(2024, 1, 17).GetStartOfWeek(DayOfWeek.Monday) = " + new Date(2024, 1, 17).GetStartOfWeek(DayOfWeek.Monday).FmtInv("yyyy-MM-dd"));

// B: numbers, money, parsing
Console.WriteLine("B: Integer.Add(2, 3) = " + Integer.Add(2, 3));

// C: strings

// D: collections

// E: enums, reflection, type names

// F: data readers, CSV

// G: streams, HTTP, files, exceptions
