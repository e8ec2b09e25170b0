/*
 * Adds the usual spellings of Scottish and Irish surnames to a caller's dictionary so that a
 * case-insensitive lookup can restore them. Each root in the Mac list yields a Mc and a Mac form,
 * each root in the O list an unpunctuated form and an apostrophe form, and AddPosessive can add a
 * possessive of every form. Every add is guarded by ContainsKey, so repeated roots and entries the
 * caller already holds are kept as they are, and the first spelling added for a key wins.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.CaseExceptions
{
    public static class GaelicNames
    {
        /// <summary>
        /// Roots without their prefix; AddMacNames attaches it, so "Donald" becomes both "McDonald"
        /// and "MacDonald".
        /// </summary>
        private static readonly string[] _macNames =
        {
            "Adam",   "Adie",   "Affer",   "Ainsh",      "Alister",    "All",       "Allan",       "Allister",   "Alonie",    "Alpine",
            "Andie",  "Andrew", "Anroy",   "Ara",        "Arthur",     "Askill",    "Askin",       "Ateer",      "Aughtrie",  "Aulay",
            "Auslan", "Bain",   "Bean",    "Beath",      "Beth",       "Bethock",   "Bey",         "Blane",      "Bratney",   "Brayne",
            "Bridan", "Bryde",  "Cabe",    "Cadie",      "Caffer",     "Caffey",    "Caffie",      "Caig",       "Cail",      "Cain",
            "Call",   "Callan", "Callum",  "Calman",     "Cambridge",  "Cance",     "Candlish",    "Cann",       "Carthy",    "Cartney",
            "Caskie", "Cavity", "Caw",     "Cheyne",     "Clanachan",  "Clelland",  "Clery",       "Clew",       "Clintock",  "Cloy",
            "Cluie",  "Clumpha","Clung",   "Clure",      "Codrum",     "Coll",      "Comb",        "Combie",     "Còmhghan",  "Conie",
            "Connachie","Connell","Corkill","Corkindale","Cormack",   "Cormick",   "Corquodale",  "Coshin",     "Coskrie",   "Cowan",
            "Cracken","Crain",  "Creadie", "Crimmon",    "Crindle",    "Cririe",    "Crone",       "Crossan",    "Crum",      "Crystal",
            "Cuaig",  "Cuidh",  "Cuish",   "Culloch",    "Curdy",      "Curley",    "Cutcheon",    "Dermid",     "Dhonnchaidh","Dhunlèibhe",
            "Diarmid","Donald", "Dougall", "Dowell",     "Duff",       "Duffie",    "Dui",         "Duthy",      "Eachen",    "Eachern",
            "Elfrish","Erchar", "Ewan",    "Ewen",       "Fadyen",     "Fadzean",   "Fall",        "Farlane",    "Farquhar",  "Fater",
            "Feat",   "Fee",    "Ferries", "Fetridge",   "Figan",      "Garrie",    "Garva",       "Garvie",     "Gavin",     "Geachen",
            "Geachie","Geachy", "George",  "Ghie",       "Gibbon",     "Gilchrist", "Gill",        "Gillivray",  "Gillonie",  "Gillony",
            "Gilp",   "Glashan","Gobhainn","Gorrie",     "Gowan",      "Gregor",    "Gruer",       "Gruther",    "Guaire",    "Guire",
            "Gumerait","Gurk",  "Haffie",  "Hardie",     "Hardy",      "Heth",      "Hray",        "Hugh",       "Hutcheon",  "Ian",
            "Ichan",  "Ildonich","Ildownie","Ilherran",  "Ilroy",      "Ilvain",    "Ilwaine",     "Ilwraith",   "Inally",    "indeoir",
            "indoe",  "Indoe",  "Inesker", "Inlay",      "Innes",      "Inroy",     "Intosh",      "Intyre",     "Iroy",      "Isaac",
            "Iver",   "Jarrow", "Kail",    "Kay",        "Kean",       "Kechnie",   "Kee",         "Keegan",     "Keggie",    "Kellaig",
            "Kellar", "Kelvie", "Kendrick","Kenna",      "Kenzie",     "Kenzie",    "Kerchar",     "Kerlich",    "Kerracher", "Kerral",
            "Kerras", "Kerron", "Kerrow",  "Kerruish",   "Kessock",    "Kettrick",  "Kichan",      "Kie",        "Killigan",  "Killop",
            "Killop", "Kim",    "Kimmie",  "Kinlay",     "Kinnie",     "Kinnon",    "Kintosh",     "Kinven",     "Kirdie",    "Kirdy",
            "Kirdy",  "Knockater","Krycul","Lachlan",    "Lafferty",   "Lagan",     "Laine",       "Laren",      "Larty",     "Latchie",
            "Lauchlan","Laurin","Laverty", "Lean",       "Learnan",    "Leay",      "Lehose",      "Leish",      "Lellan",    "Leman",
            "Lennan", "Leod",   "Lergan",  "Lerie",      "Letchie",    "Lintock",   "Linton",      "Liver",      "Loy",       "Lucas",
            "Luckie", "Lugash", "Lulaich", "Lullich",    "Lumpha",     "Lung",      "Lure",        "Lurg",       "Mann",      "Manus",
            "Martin", "Master", "Meeken",  "Michael",    "Millan",     "Minn",      "Morran",      "Morrow",     "Mullen",    "Murchie",
            "Murchy", "Murdo",  "Murray",  "Namara",     "Nab",        "Nair",      "Nally",       "Naughton",   "Nee",       "Neil",
            "Neilage","Neill",  "Neillie", "Neish",      "Nevin",      "Nichol",    "Nicol",       "Nider",      "Nish",      "Niven",
            "Nucator","Partland","Phail",  "Pharlane",   "Phater",    "Phatrick",  "Phedran",     "Phee",       "Pherson",   "Quarrie",
            "Queen",  "Quien",  "Quilken", "Rae",        "Raild",    "Ranald",    "Ritchie",     "Robb",       "Robbie",    "Robert",
            "Rory",   "Rostie", "Rury",    "Ryrie",      "Shane",    "Sherry",    "Sorley",      "Sporran",    "Swan",      "Sween",
            "Taggart","Tavish", "Tear",    "Turk",       "Usbaig",   "Vanish",    "Vannan",      "Varish",     "Vaxter",    "Vean",
            "Veigh",  "Vey",    "Vicar",   "Vitie",      "Vurich",    "Walter",    "Wattie",     "Whannell",  "Whillan",   "Whinnie",
            "Whirter","William",
        };

        /// <summary>
        /// Roots for O names; "Connor" yields "OConnor" and "O'Connor".
        /// </summary>
        private static readonly string[] _oNames =
        {
            "Bannon",   "Beirne",       "Brian",       "Brien",     "Bryan",      "Callaghan", "Casey",   "Ciosiog",  "Connell",   "Connor",
            "Day",      "Dell",         "Donnell",     "Dowd",      "Driscoll",   "Faolain",    "Flaherty", "Gorman",  "Grady",     "Hair",
            "Halleran", "Halloran",     "Hanlon",      "Hara",      "Hare",      "Heir",      "Herlihy",  "Higgins",  "Hurley",    "Keefe",
            "Keeffee",  "Leary",        "Loughlin",    "Mahoney",   "Maley",      "Malley",     "Mally",    "Mara",     "Meara",     "Neal",
            "Neil",     "Quinn",        "Rielly",      "Rourke",    "Scannlain",  "Shea",      "Sullivan", "Toole",
        };

        /// <summary>
        /// For each root the Mc form is added before the Mac form and then, if requested, both
        /// possessives, giving at most four keys per root. A null dictionary throws before anything
        /// is added.
        /// </summary>
        public static void AddMacNames(IDictionary<string,string> words, bool addPossessives)
        {
            if (words == null)
            {
                throw new ArgumentNullException("words");
            }

            foreach (string name in _macNames)
            {
                // Key and value are the same string, so with a case-insensitive dictionary a
                // lookup returns the capitalised prefix and root whatever the input casing:
                // "MCDONALD" gives "McDonald".
                string mcWord = "Mc" + name;
                string macWord = "Mac" + name;
                // Guarding each add avoids the ArgumentException that Dictionary.Add throws on an
                // existing key, which repeated roots such as "Kenzie" would otherwise cause.
                if (!words.ContainsKey(mcWord))
                {
                    words.Add(mcWord, mcWord);
                }
                if (!words.ContainsKey(macWord))
                {
                    words.Add(macWord, macWord);
                }
                if (addPossessives)
                {
                    AddPosessive(mcWord, words);
                    AddPosessive(macWord, words);
                }
            }
        }

        /// <summary>
        /// Adds up to four keys per root in the same guarded way as AddMacNames; a null dictionary
        /// throws first.
        /// </summary>
        public static void AddONames(IDictionary<string, string> words, bool addPossessives)
        {
            if (words == null)
            {
                throw new ArgumentNullException("words");
            }

            foreach (string name in _oNames)
            {
                string oWord = "O" + name;
                string oApoWord = "O'" + name;

                // The unpunctuated key maps to the apostrophe spelling, so text written "Oconnor"
                // or "OCONNOR" comes back as "O'Connor".
                if (!words.ContainsKey(oWord))
                {
                    words.Add(oWord, oApoWord);
                }
                // The apostrophe form maps to itself, so names that already carry the apostrophe
                // are normalised too.
                if (!words.ContainsKey(oApoWord))
                {
                    words.Add(oApoWord, oApoWord);
                }
                if (addPossessives)
                {
                    // Possessives are built from each form separately and map to themselves, so
                    // "OConnor's" keeps its own spelling while "O'Connor's" keeps the apostrophe.
                    AddPosessive(oWord, words);
                    AddPosessive(oApoWord, words);
                }
            }
        }

        /// <summary>
        /// Uses just an apostrophe when EndsWithIns reports a final 's' and apostrophe-s otherwise:
        /// "O'Higgins" gives "O'Higgins'" and "McAdam" gives "McAdam's". Existing keys are left
        /// alone.
        /// </summary>
        private static void AddPosessive(string word, IDictionary<string,string> words)
        {
            string posWord;
            if (word.EndsWithIns('s'))
            {
                posWord = word + "'";
            }
            else
            {
                posWord = word + "'s";
            }
            if (!words.ContainsKey(posWord))
            {
                words.Add(posWord, posWord);
            }
        }

        /// <summary>
        /// Capacity hint: each root in either list adds at most four keys (two spellings and their
        /// possessives); repeated roots and guarded adds can make the real count lower.
        /// </summary>
        public static readonly int NameCount = (_macNames.Length * 4) + (_oNames.Length * 4);
    }
}
