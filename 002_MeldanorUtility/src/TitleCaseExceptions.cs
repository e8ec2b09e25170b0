/*
 * Supplies word lists that override default title casing and looks words up in them.
 * ApaTitleCaseExceptions fills a set with minor words to keep lowercase, and GaelicNames and
 * WesternNames fill a map from name spellings to their preferred form. ENUSTitleCaseExceptions
 * combines these lists into presets. TitleCaseExceptions copies the lists into case-insensitive
 * dictionaries and, for each word, returns a replacement spelling, or null to keep the default.
 * SortableTitleCaseExceptions changes only how the word after the last comma is looked up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Meldanor.Utility
{
	public static class ApaTitleCaseExceptions
	{
		/// <summary>
		/// HashSet.Add ignores words already present, so repeated calls add nothing new.
		/// </summary>
		public static void AddApaTitleCaseExceptions(HashSet<string> words)
		{
			if (words == null)
				throw new ArgumentNullException(nameof(words));

			foreach (string conjunction in _conjunctions)
				words.Add(conjunction);
			foreach (string article in _articles)
				words.Add(article);
			foreach (string preposition in _prepositions)
				words.Add(preposition);
			foreach (string classical in _classical)
				words.Add(classical);
		}

		/// <summary>
		/// The entries are lowercase and end up in the AlwaysLowercase map, so a mid-title "AND"
		/// comes back as "and".
		/// </summary>
		private static readonly string[] _conjunctions = new string[]
		{
			"and",
			"but",
			"for",
			"nor",
			"or",
			"so",
			"yet"
		};

		private static readonly string[] _articles = new string[]
		{
			"a",
			"an",
			"the"
		};

		private static readonly string[] _prepositions = new string[]
		{
			"as",
			"at",
			"by",
			"in",
			"of",
			"on",
			"per",
			"to"
		};

		private static readonly string[] _classical = new string[]
		{
			"vs",
			"et",
			"ex"
		};
	}

	public class TitleCaseExceptions
		: ITitleCaseExceptions
	{
		/// <summary>
		/// Each map is keyed without regard to case. The two word maps return the spelling from the
		/// source set, and PreferredCase returns the caller's chosen value.
		/// </summary>
		protected Dictionary<string, string> AlwaysLowercase { get; }

		protected Dictionary<string, string> AlwaysUppercase { get; }

		protected Dictionary<string, string> PreferredCase { get; }

		/// <summary>
		/// A null argument gives an empty map. Because the copies ignore case, two source entries
		/// that differ only in case, such as "And" and "and", make Add throw ArgumentException.
		/// </summary>
		public TitleCaseExceptions(HashSet<string> alwaysLowercase, HashSet<string> alwaysUppercase,
								   Dictionary<string, string> preferredCase)
		{
			this.AlwaysLowercase = new Dictionary<string, string>(alwaysLowercase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
			if (alwaysLowercase != null)
				foreach (string word in alwaysLowercase)
					this.AlwaysLowercase.Add(word, word);

			this.AlwaysUppercase = new Dictionary<string, string>(alwaysUppercase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
			if (alwaysUppercase != null)
				foreach (string word in alwaysUppercase)
					this.AlwaysUppercase.Add(word, word);

			this.PreferredCase = new Dictionary<string, string>(preferredCase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
			if (preferredCase != null)
				foreach (var pair in preferredCase)
					this.PreferredCase.Add(pair.Key, pair.Value);
		}

		/// <summary>
		/// After a stop, the lowercase map is skipped, so a leading "the" is not forced lowercase;
		/// elsewhere the lowercase map is checked first. With ApaAndNames, "mcdonald" returns
		/// "McDonald", a mid-title "OF" returns "of", and "Zebra" returns null.
		/// </summary>
		public virtual string GetTitleCase(string word, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma)
		{
			if (isFirstWordAfterStop)
			{
				if (this.AlwaysUppercase.TryGetValue(word, out var replacement))
					return replacement;
				if (this.PreferredCase.TryGetValue(word, out replacement))
					return replacement;
			}
			else
			{
				if (this.AlwaysLowercase.TryGetValue(word, out var replacement))
					return replacement;
				if (this.AlwaysUppercase.TryGetValue(word, out replacement))
					return replacement;
				if (this.PreferredCase.TryGetValue(word, out replacement))
					return replacement;
			}

			// When a word is not found, null is returned which tells the title case to keep the default.
			return null;
		}
	}

	public class SortableTitleCaseExceptions
		: TitleCaseExceptions
	{
		public SortableTitleCaseExceptions(HashSet<string> alwaysLowercase, HashSet<string> alwaysUppercase,
										   Dictionary<string, string> preferredCase)
			: base(alwaysLowercase, alwaysUppercase, preferredCase)
		{
		}

		/// <summary>
		/// A word after the last comma is looked up as if it followed a stop, so "The" there
		/// returns null instead of "the".
		/// </summary>
		public override string GetTitleCase(string word, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma)
		{
			if (isFirstWordAfterLastComma)
				return base.GetTitleCase(word, culture, true, true);

			return base.GetTitleCase(word, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);
		}
	}

	public static class ENUSTitleCaseExceptions
	{
		/// <summary>
		/// Each preset builds fresh sets and dictionaries for the constructor to copy, once, when
		/// this class is first used.
		/// </summary>
		public static TitleCaseExceptions ApaOnly { get; } = new TitleCaseExceptions(GetLowercaseWords(), null, null);

		public static TitleCaseExceptions ApaAndNames { get; } = new TitleCaseExceptions(GetLowercaseWords(), GetUppercaseWords(), GetNamesDictionary());

		public static SortableTitleCaseExceptions ApaOnlySortable { get; } = new SortableTitleCaseExceptions(GetLowercaseWords(), null, null);

		public static SortableTitleCaseExceptions ApaAndNamesSortable { get; } = new SortableTitleCaseExceptions(GetLowercaseWords(), GetUppercaseWords(), GetNamesDictionary());

		/// <summary>
		/// NameCount plus ValueCount covers the four keys per stem and every suffix. The comparer
		/// ignores case, so lookups and the ContainsKey checks in the Add methods treat "MACDONALD"
		/// and "MacDonald" as one key.
		/// </summary>
		public static Dictionary<string, string> GetNamesDictionary()
		{
			var names = new Dictionary<string, string>(GaelicNames.NameCount + WesternNames.ValueCount, StringComparer.OrdinalIgnoreCase);

			GaelicNames.AddMacNames(names, true);
			GaelicNames.AddONames(names, true);
			WesternNames.AddSuffixes(names);

			return names;
		}

		public static HashSet<string> GetLowercaseWords()
		{
			var exceptions = new HashSet<string>();
			ApaTitleCaseExceptions.AddApaTitleCaseExceptions(exceptions);
			return exceptions;
		}

		/// <summary>
		/// Returns an empty set, so the ApaAndNames presets have no always-uppercase words.
		/// </summary>
		public static HashSet<string> GetUppercaseWords()
		{
			return new HashSet<string>();
		}
	}

	public static class GaelicNames
	{
		/// <summary>
		/// Stems that AddMacNames prefixes with "Mc" and "Mac". A stem whose keys already exist, up
		/// to the dictionary's comparer, is skipped by the ContainsKey checks, and the first
		/// spelling added is kept.
		/// </summary>
		private static readonly string[] _macNames = new string[]
		{
			"Adam",
			"Adie",
			"Affer",
			"Ainsh",
			"Alister",
			"All",
			"Allan",
			"Allister",
			"Alonie",
			"Alpine",
			"Andie",
			"Andrew",
			"Anroy",
			"Ara",
			"Arthur",
			"Askill",
			"Askin",
			"Ateer",
			"Aughtrie",
			"Aulay",
			"Auslan",
			"Bain",
			"Bean",
			"Beath",
			"Beth",
			"Bethock",
			"Bey",
			"Blane",
			"Bratney",
			"Brayne",
			"Bridan",
			"Bryde",
			"Cabe",
			"Cadie",
			"Caffer",
			"Caffey",
			"Caffie",
			"Caig",
			"Cail",
			"Cain",
			"Call",
			"Callan",
			"Callum",
			"Calman",
			"Cambridge",
			"Cance",
			"Candlish",
			"Cann",
			"Carthy",
			"Cartney",
			"Caskie",
			"Cavity",
			"Caw",
			"Cheyne",
			"Clanachan",
			"Clelland",
			"Clery",
			"Clew",
			"Clintock",
			"Cloy",
			"Cluie",
			"Clumpha",
			"Clung",
			"Clure",
			"Codrum",
			"Coll",
			"Comb",
			"Combie",
			"Còmhghan",
			"Conie",
			"Connachie",
			"Connell",
			"Corkill",
			"Corkindale",
			"Cormack",
			"Cormick",
			"Corquodale",
			"Coshin",
			"Coskrie",
			"Cowan",
			"Cracken",
			"Crain",
			"Creadie",
			"Crimmon",
			"Crindle",
			"Cririe",
			"Crone",
			"Crossan",
			"Crum",
			"Crystal",
			"Cuaig",
			"Cuidh",
			"Cuish",
			"Culloch",
			"Curdy",
			"Curley",
			"Cutcheon",
			"Dermid",
			"Dhonnchaidh",
			"Dhunlèibhe",
			"Diarmid",
			"Donald",
			"Dougall",
			"Dowell",
			"Duff",
			"Duffie",
			"Dui",
			"Duthy",
			"Eachen",
			"Eachern",
			"Elfrish",
			"Erchar",
			"Ewan",
			"Ewen",
			"Fadyen",
			"Fadzean",
			"Fall",
			"Farlane",
			"Farquhar",
			"Fater",
			"Feat",
			"Fee",
			"Ferries",
			"Fetridge",
			"Figan",
			"Garrie",
			"Garva",
			"Garvie",
			"Gavin",
			"Geachen",
			"Geachie",
			"Geachy",
			"George",
			"Ghie",
			"Gibbon",
			"Gilchrist",
			"Gill",
			"Gillivray",
			"Gillonie",
			"Gillony",
			"Gilp",
			"Glashan",
			"Gobhainn",
			"Gorrie",
			"Gowan",
			"Gregor",
			"Gruer",
			"Gruther",
			"Guaire",
			"Guire",
			"Gumerait",
			"Gurk",
			"Haffie",
			"Hardie",
			"Hardy",
			"Heth",
			"Hray",
			"Hugh",
			"Hutcheon",
			"Ian",
			"Ichan",
			"Ildonich",
			"Ildownie",
			"Ilherran",
			"Ilroy",
			"Ilvain",
			"Ilwaine",
			"Ilwraith",
			"Inally",
			"indeoir",
			"indoe",
			"Indoe",
			"Inesker",
			"Inlay",
			"Innes",
			"Inroy",
			"Intosh",
			"Intyre",
			"Iroy",
			"Isaac",
			"Iver",
			"Jarrow",
			"Kail",
			"Kay",
			"Kean",
			"Kechnie",
			"Kee",
			"Keegan",
			"Keggie",
			"Kellaig",
			"Kellar",
			"Kelvie",
			"Kendrick",
			"Kenna",
			"Kenzie",
			"Kenzie",
			"Kerchar",
			"Kerlich",
			"Kerracher",
			"Kerral",
			"Kerras",
			"Kerron",
			"Kerrow",
			"Kerruish",
			"Kessock",
			"Kettrick",
			"Kichan",
			"Kie",
			"Killigan",
			"Killop",
			"Killop",
			"Kim",
			"Kimmie",
			"Kinlay",
			"Kinnie",
			"Kinnon",
			"Kintosh",
			"Kinven",
			"Kirdie",
			"Kirdy",
			"Kirdy",
			"Knockater",
			"Krycul",
			"Lachlan",
			"Lafferty",
			"Lagan",
			"Laine",
			"Laren",
			"Larty",
			"Latchie",
			"Lauchlan",
			"Laurin",
			"Laverty",
			"Lean",
			"Learnan",
			"Leay",
			"Lehose",
			"Leish",
			"Lellan",
			"Leman",
			"Lennan",
			"Leod",
			"Lergan",
			"Lerie",
			"Letchie",
			"Lintock",
			"Linton",
			"Liver",
			"Loy",
			"Lucas",
			"Luckie",
			"Lugash",
			"Lulaich",
			"Lullich",
			"Lumpha",
			"Lung",
			"Lure",
			"Lurg",
			"Mann",
			"Manus",
			"Martin",
			"Master",
			"Meeken",
			"Michael",
			"Millan",
			"Minn",
			"Morran",
			"Morrow",
			"Mullen",
			"Murchie",
			"Murchy",
			"Murdo",
			"Murray",
			"Namara",
			"Nab",
			"Nair",
			"Nally",
			"Naughton",
			"Nee",
			"Neil",
			"Neilage",
			"Neill",
			"Neillie",
			"Neish",
			"Nevin",
			"Nichol",
			"Nicol",
			"Nider",
			"Nish",
			"Niven",
			"Nucator",
			"Partland",
			"Phail",
			"Pharlane",
			"Phater",
			"Phatrick",
			"Phedran",
			"Phee",
			"Pherson",
			"Quarrie",
			"Queen",
			"Quien",
			"Quilken",
			"Rae",
			"Raild",
			"Ranald",
			"Ritchie",
			"Robb",
			"Robbie",
			"Robert",
			"Rory",
			"Rostie",
			"Rury",
			"Ryrie",
			"Shane",
			"Sherry",
			"Sorley",
			"Sporran",
			"Swan",
			"Sween",
			"Taggart",
			"Tavish",
			"Tear",
			"Turk",
			"Usbaig",
			"Vanish",
			"Vannan",
			"Varish",
			"Vaxter",
			"Vean",
			"Veigh",
			"Vey",
			"Vicar",
			"Vitie",
			"Vurich",
			"Walter",
			"Wattie",
			"Whannell",
			"Whillan",
			"Whinnie",
			"Whirter",
			"William"
		};

		private static readonly string[] _oNames = new string[]
		{
			"Bannon",
			"Beirne",
			"Brian",
			"Brien",
			"Bryan",
			"Callaghan",
			"Casey",
			"Ciosiog",
			"Connell",
			"Connor",
			"Day",
			"Dell",
			"Donnell",
			"Dowd",
			"Driscoll",
			"Faolain",
			"Flaherty",
			"Gorman",
			"Grady",
			"Hair",
			"Halleran",
			"Halloran",
			"Hanlon",
			"Hara",
			"Hare",
			"Heir",
			"Herlihy",
			"Higgins",
			"Hurley",
			"Keefe",
			"Keeffee",
			"Leary",
			"Loughlin",
			"Mahoney",
			"Maley",
			"Malley",
			"Mally",
			"Mara",
			"Meara",
			"Neal",
			"Neil",
			"Quinn",
			"Rielly",
			"Rourke",
			"Scannlain",
			"Shea",
			"Sullivan",
			"Toole"
		};

		/// <summary>
		/// For "Donald" with possessives, this adds McDonald, MacDonald, McDonald's and
		/// MacDonald's, each mapped to itself.
		/// </summary>
		public static void AddMacNames(IDictionary<string, string> words, bool addPossessives)
		{
			if (words == null)
				throw new ArgumentNullException(nameof(words));

			foreach (string name in _macNames)
			{
				string mcName = "Mc" + name;
				string macName = "Mac" + name;

				if (!words.ContainsKey(mcName))
					words.Add(mcName, mcName);
				if (!words.ContainsKey(macName))
					words.Add(macName, macName);

				if (addPossessives)
				{
					AddPosessive(mcName, words);
					AddPosessive(macName, words);
				}
			}
		}

		/// <summary>
		/// The key without an apostrophe maps to the apostrophe form, so a lookup of "oconnor"
		/// yields "O'Connor". With possessives, "Connor" also adds OConnor's and O'Connor's, each
		/// mapped to itself.
		/// </summary>
		public static void AddONames(IDictionary<string, string> words, bool addPossessives)
		{
			if (words == null)
				throw new ArgumentNullException(nameof(words));

			foreach (string name in _oNames)
			{
				string oName = "O" + name;
				string oApostropheName = "O'" + name;

				if (!words.ContainsKey(oName))
					words.Add(oName, oApostropheName);
				if (!words.ContainsKey(oApostropheName))
					words.Add(oApostropheName, oApostropheName);

				if (addPossessives)
				{
					AddPosessive(oName, words);
					AddPosessive(oApostropheName, words);
				}
			}
		}

		/// <summary>
		/// A final "s" takes only an apostrophe: "MacInnes" gives "MacInnes'", while "MacLean"
		/// gives "MacLean's".
		/// </summary>
		private static void AddPosessive(string word, IDictionary<string, string> words)
		{
			string possessiveWord;
			if (word.EndsWith("s", StringComparison.OrdinalIgnoreCase))
				possessiveWord = word + "'";
			else
				possessiveWord = word + "'s";

			if (!words.ContainsKey(possessiveWord))
				words.Add(possessiveWord, possessiveWord);
		}

		/// <summary>
		/// Four keys per stem: two spellings and their two possessives. It is declared after both
		/// arrays because static initializers run in textual order, and placed earlier it would
		/// read null arrays.
		/// </summary>
		public static readonly int NameCount = _macNames.Length * 4 + _oNames.Length * 4;
	}

	public static class WesternNames
	{
		private static readonly string[] _generationalTitles = new string[]
		{
			"Jr",
			"Sr",
			"II",
			"III",
			"IV",
			"V",
			"VI",
			"VII"
		};

		private static readonly string[] _academic = new string[]
		{
			"Dr",
			"Ph",
			"PhD"
		};

		/// <summary>
		/// Each suffix maps to itself, so "phd" yields "PhD" and "iii" yields "III"; keys already
		/// present are left untouched.
		/// </summary>
		public static void AddSuffixes(IDictionary<string, string> words)
		{
			if (words == null)
				throw new ArgumentNullException(nameof(words));

			foreach (string suffix in _generationalTitles)
				if (!words.ContainsKey(suffix))
					words.Add(suffix, suffix);

			foreach (string suffix in _academic)
				if (!words.ContainsKey(suffix))
					words.Add(suffix, suffix);
		}

		/// <summary>
		/// Declared after both arrays for the same textual-order reason as NameCount, and added to
		/// it for the names dictionary's capacity.
		/// </summary>
		public static readonly int ValueCount = _generationalTitles.Length + _academic.Length;
	}
}
