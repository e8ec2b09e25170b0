// The library's one short example: one job of each area, called the way a caller calls it.
using System.Globalization;
using Meldanor.Utility;

CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

// A: dates and times
Console.WriteLine("A: new Date(2024, 1, 17).GetStartOfWeek(DayOfWeek.Monday) = " + new Date(2024, 1, 17).GetStartOfWeek(DayOfWeek.Monday).FmtInv("yyyy-MM-dd"));

// B: numbers, money, parsing
Console.WriteLine("B: USD 1.10 + USD 2.205 = " + (Money.USD(1.10m) + Money.USD(2.205m)));

// C: strings
var title = "the lord of the rings";
Console.WriteLine("C: \"" + title + "\".ToTitleCase2() = " + title.ToTitleCase2());

// D: collections
Console.WriteLine("D: " + new[] { "a", "b", "c" }.StringJoin(", ", " and "));

// E: enums, reflection, type names
var access = FileAccess.ReadWrite;
Console.WriteLine("E: " + access + " without Write = " + access.Without(FileAccess.Write) + ", parsed \"0x2\" = " + EnumParser.TryParse<FileAccess>("0x2"));

// F: data readers, CSV
var csv = new StringWriter(); csv.WriteCsvRow(new IConvertible[] { "a b", 12, 3.5 });
Console.Write("F: WriteCsvRow(\"a b\", 12, 3.5) = " + csv);

// G: streams, HTTP, files, exceptions
Console.WriteLine("G: " + new RootRelativeUriBuilder("/search?q=1#top").AddQueryParameter("name", "John Doe"));
