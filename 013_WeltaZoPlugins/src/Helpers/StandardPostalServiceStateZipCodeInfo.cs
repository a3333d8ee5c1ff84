/*
 * Validates US state and zip-code pairs and maps between two-letter postal codes and state names,
 * all from one static table that gives each code its name, category and inclusive numeric zip
 * ranges. The public constructor is the only validation path: it checks both inputs, parses the
 * zip with UsZipCodeParts, looks up the state, and accepts the zip only if its number falls inside
 * one of that entry's ranges. Parse, TryParse and both Find overloads all go through that
 * constructor, and differ only in whether a failure throws, returns false or returns null. The
 * GetState helpers query the same table and accept either a code or a full name.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace WeltaZo.Plugins.Helpers
{
    public class StandardPostalServiceStateZipCodeInfo
    {
        /// <summary>
        /// Sorts each table entry into states, possessions or military codes, and is exposed on
        /// instances as StateCategory.
        /// </summary>
        public enum Category
        {
            State,
            Possession,
            Military
        }

        /// <summary>
        /// An inclusive span of zip numbers, compared against UsZipCodeParts.ZipAsNumber; a single
        /// zip such as 501 is written as ZipRange(501, 501).
        /// </summary>
        public class ZipRange
        {
            /// <summary>
            /// Each bound is checked on its own against 0..99999, so new ZipRange(35000, 100000)
            /// throws on the end value, while the begin value alone would pass.
            /// </summary>
            public ZipRange(int begin, int end)
            {
                if (begin < 0 || begin > 99999)
                {
                    throw new ArgumentOutOfRangeException("Begin Zip Range");
                }

                if (end < 0 || end > 99999)
                {
                    throw new ArgumentOutOfRangeException("End Zip Range");
                }

                this.beginField = begin;
                this.endField = end;
            }

            private readonly int beginField;

            private readonly int endField;

            public int Begin
            {
                get { return this.beginField; }
            }

            public int End
            {
                get { return this.endField; }
            }
        }

        /// <summary>
        /// One row of the lookup table; instances are shared through the static dictionary, and
        /// GetState hands them out as they are.
        /// </summary>
        public class StateLookupItem
        {
            public Category Category { get; set; }

            public string StateCode { get; set; }

            public string StateName { get; set; }

            /// <summary>
            /// Scanned in order by the constructor and by Find, and the first range that contains
            /// the zip number ends the search.
            /// </summary>
            public IEnumerable<ZipRange> ZipRanges { get; set; }
        }

        /// <summary>
        /// Keyed by the two-letter code with InvariantCultureIgnoreCase, so "ny" and "NY" reach the
        /// same entry, and each key repeats its entry's StateCode. The table is built once, when
        /// the class is first used. Any ZipRange that throws here turns into a
        /// TypeInitializationException, and every later use of the class then fails.
        /// </summary>
        private static readonly Dictionary<string, StateLookupItem> lookup = new Dictionary<string, StateLookupItem>(StringComparer.InvariantCultureIgnoreCase) 
        { 
            { "AA", new StateLookupItem{ Category=Category.Military, StateCode = "AA", StateName="Armed Forces (the) Americas", ZipRanges = new ZipRange[] { new ZipRange(34000,34099) } }},
            { "AE", new StateLookupItem{ Category=Category.Military, StateCode = "AE", StateName="Armed Forces Eurpoe", ZipRanges = new ZipRange[] { new ZipRange(9000,9899) } }},
            { "AP", new StateLookupItem{ Category=Category.Military, StateCode = "AP", StateName="Armed Forces Pacific", ZipRanges = new ZipRange[] { new ZipRange(96200,96699) } }},
            { "AL", new StateLookupItem{ Category=Category.State, StateCode = "AL", StateName = "Alabama", ZipRanges = new ZipRange[] { new ZipRange(35000,35299), new ZipRange(35400,36999) } } },
            { "AK", new StateLookupItem{ Category=Category.State, StateCode = "AK", StateName = "Alaska", ZipRanges = new ZipRange[] { new ZipRange(99500,99999) } } },
            { "AZ", new StateLookupItem{ Category=Category.State, StateCode = "AZ", StateName = "Arizona", ZipRanges = new ZipRange[] { new ZipRange(85000,85399), new ZipRange(85500,85799), new ZipRange(85900,86099), new ZipRange(86300,86599) } } },
            { "AR", new StateLookupItem{ Category=Category.State, StateCode = "AR", StateName = "Arkansas", ZipRanges = new ZipRange[] { new ZipRange(71600,72999) } } },
            { "CA", new StateLookupItem{ Category=Category.State, StateCode = "CA", StateName = "California", ZipRanges = new ZipRange[] { new ZipRange(90000,90899), new ZipRange(91000,92899), new ZipRange(93000,96199) } } },
            { "CO", new StateLookupItem{ Category=Category.State, StateCode = "CO", StateName = "Colorado", ZipRanges = new ZipRange[] { new ZipRange(80000,81699) } } },
            { "CT", new StateLookupItem{ Category=Category.State, StateCode = "CT", StateName = "Connecticut", ZipRanges = new ZipRange[] { new ZipRange(6000,6999) } } },
            { "DE", new StateLookupItem{ Category=Category.State, StateCode = "DE", StateName = "Delaware", ZipRanges = new ZipRange[] { new ZipRange(19700,19999) } } },
            { "DC", new StateLookupItem{ Category=Category.State, StateCode = "DC", StateName = "District of Columbia", ZipRanges = new ZipRange[] { new ZipRange(20000,20099), new ZipRange(20200,20599), new ZipRange(56900,56999) } } },
            { "FL", new StateLookupItem{ Category=Category.State, StateCode = "FL", StateName = "Florida", ZipRanges = new ZipRange[] { new ZipRange(32000,33999), new ZipRange(34100,34199), new ZipRange(34200,34299), new ZipRange(34400,34499), new ZipRange(34600,34699), new ZipRange(34700,34799), new ZipRange(34900,34999) } } },
            { "GA", new StateLookupItem{ Category=Category.State, StateCode = "GA", StateName = "Georgia", ZipRanges = new ZipRange[] { new ZipRange(30000,31999), new ZipRange(39800,39999) } } },
            { "HI", new StateLookupItem{ Category=Category.State, StateCode = "HI", StateName = "Hawaii", ZipRanges = new ZipRange[] { new ZipRange(96700,96799), new ZipRange(96800,96899) } } },
            { "ID", new StateLookupItem{ Category=Category.State, StateCode = "ID", StateName = "Idaho", ZipRanges = new ZipRange[] { new ZipRange(83200,83899) } } },
            { "IL", new StateLookupItem{ Category=Category.State, StateCode = "IL", StateName = "Illinois", ZipRanges = new ZipRange[] { new ZipRange(60000,62099), new ZipRange(62200,62999) } } },
            { "IN", new StateLookupItem{ Category=Category.State, StateCode = "IN", StateName = "Indiana", ZipRanges = new ZipRange[] { new ZipRange(46000,47999) } } },
            { "IA", new StateLookupItem{ Category=Category.State, StateCode = "IA", StateName = "Iowa", ZipRanges = new ZipRange[] { new ZipRange(50000,51699), new ZipRange(52000,52899) } } },
            { "KS", new StateLookupItem{ Category=Category.State, StateCode = "KS", StateName = "Kansas", ZipRanges = new ZipRange[] { new ZipRange(66000,66299), new ZipRange(66400,67999) } } },
            { "KY", new StateLookupItem{ Category=Category.State, StateCode = "KY", StateName = "Kentucky", ZipRanges = new ZipRange[] { new ZipRange(40000,42799) } } },
            { "LA", new StateLookupItem{ Category=Category.State, StateCode = "LA", StateName = "Louisiana", ZipRanges = new ZipRange[] { new ZipRange(70000,70199), new ZipRange(70300,70899), new ZipRange(71000,71499) } } },
            { "ME", new StateLookupItem{ Category=Category.State, StateCode = "ME", StateName = "Maine", ZipRanges = new ZipRange[] { new ZipRange(3900,4999) } } },
            { "MD", new StateLookupItem{ Category=Category.State, StateCode = "MD", StateName = "Maryland", ZipRanges = new ZipRange[] { new ZipRange(20600,21299), new ZipRange(21400,21999) } } },
            { "MA", new StateLookupItem{ Category=Category.State, StateCode = "MA", StateName = "Massachusetts", ZipRanges = new ZipRange[] { new ZipRange(1000,2799), new ZipRange(5500,5599) } } },
            { "MI", new StateLookupItem{ Category=Category.State, StateCode = "MI", StateName = "Michigan", ZipRanges = new ZipRange[] { new ZipRange(48000,49999) } } },
            { "MN", new StateLookupItem{ Category=Category.State, StateCode = "MN", StateName = "Minnesota", ZipRanges = new ZipRange[] { new ZipRange(55000,55199), new ZipRange(55300,56799) } } },
            { "MS", new StateLookupItem{ Category=Category.State, StateCode = "MS", StateName = "Mississippi", ZipRanges = new ZipRange[] { new ZipRange(38600,39799) } } },
            { "MO", new StateLookupItem{ Category=Category.State, StateCode = "MO", StateName = "Missouri", ZipRanges = new ZipRange[] { new ZipRange(63000,63199), new ZipRange(63300,64199), new ZipRange(64400,65899) } } },
            { "MT", new StateLookupItem{ Category=Category.State, StateCode = "MT", StateName = "Montana", ZipRanges = new ZipRange[] { new ZipRange(59000,59999) } } },
            { "NE", new StateLookupItem{ Category=Category.State, StateCode = "NE", StateName = "Nebraska", ZipRanges = new ZipRange[] { new ZipRange(68000,68199), new ZipRange(68300,69399) } } },
            { "NV", new StateLookupItem{ Category=Category.State, StateCode = "NV", StateName = "Nevada", ZipRanges = new ZipRange[] { new ZipRange(88900,89199), new ZipRange(89300,89599), new ZipRange(89700,89899) } } },
            { "NH", new StateLookupItem{ Category=Category.State, StateCode = "NH", StateName = "New Hampshire", ZipRanges = new ZipRange[] { new ZipRange(3000,3899) } } },
            { "NJ", new StateLookupItem{ Category=Category.State, StateCode = "NJ", StateName = "New Jersey", ZipRanges = new ZipRange[] { new ZipRange(7000,8999) } } },
            { "NM", new StateLookupItem{ Category=Category.State, StateCode = "NM", StateName = "New Mexico", ZipRanges = new ZipRange[] { new ZipRange(87000,87199), new ZipRange(87300,87599), new ZipRange(87700,88499) } } },
            { "NY", new StateLookupItem{ Category=Category.State, StateCode = "NY", StateName = "New York", ZipRanges = new ZipRange[] { new ZipRange(501,501), new ZipRange(6390,6390), new ZipRange(10000,14999) } } },
            { "NC", new StateLookupItem{ Category=Category.State, StateCode = "NC", StateName = "North Carolina", ZipRanges = new ZipRange[] { new ZipRange(27000,28999) } } },
            { "ND", new StateLookupItem{ Category=Category.State, StateCode = "ND", StateName = "North Dakota", ZipRanges = new ZipRange[] { new ZipRange(58000,58899) } } },
            { "OH", new StateLookupItem{ Category=Category.State, StateCode = "OH", StateName = "Ohio", ZipRanges = new ZipRange[] { new ZipRange(43000,45999) } } },
            { "OK", new StateLookupItem{ Category=Category.State, StateCode = "OK", StateName = "Oklahoma", ZipRanges = new ZipRange[] { new ZipRange(73000,73199), new ZipRange(73400,74199), new ZipRange(74300,74999) } } },
            { "OR", new StateLookupItem{ Category=Category.State, StateCode = "OR", StateName = "Oregon", ZipRanges = new ZipRange[] { new ZipRange(97000,97999) } } },
            { "PA", new StateLookupItem{ Category=Category.State, StateCode = "PA", StateName = "Pennsylvania", ZipRanges = new ZipRange[] { new ZipRange(15000,19699) } } },
            { "RI", new StateLookupItem{ Category=Category.State, StateCode = "RI", StateName = "Rhode Island", ZipRanges = new ZipRange[] { new ZipRange(2800,2999) } } },
            { "SC", new StateLookupItem{ Category=Category.State, StateCode = "SC", StateName = "South Carolina", ZipRanges = new ZipRange[] { new ZipRange(29000,29999) } } },
            { "SD", new StateLookupItem{ Category=Category.State, StateCode = "SD", StateName = "South Dakota", ZipRanges = new ZipRange[] { new ZipRange(57000,57799) } } },
            { "TN", new StateLookupItem{ Category=Category.State, StateCode = "TN", StateName = "Tennessee", ZipRanges = new ZipRange[] { new ZipRange(37000,38599) } } },
            { "TX", new StateLookupItem{ Category=Category.State, StateCode = "TX", StateName = "Texas", ZipRanges = new ZipRange[] { new ZipRange(73300,73399), new ZipRange(75000,77099), new ZipRange(77200,79999) } } },
            { "UT", new StateLookupItem{ Category=Category.State, StateCode = "UT", StateName = "Utah", ZipRanges = new ZipRange[] { new ZipRange(84000,84799) } } },
            { "VT", new StateLookupItem{ Category=Category.State, StateCode = "VT", StateName = "Vermont", ZipRanges = new ZipRange[] { new ZipRange(5000,5499), new ZipRange(5600,5999) } } },
            { "VA", new StateLookupItem{ Category=Category.State, StateCode = "VA", StateName = "Virginia", ZipRanges = new ZipRange[] { new ZipRange(20100,20199), new ZipRange(22000,24699) } } },
            { "WA", new StateLookupItem{ Category=Category.State, StateCode = "WA", StateName = "Washington", ZipRanges = new ZipRange[] { new ZipRange(98000,98699), new ZipRange(98800,99499) } } },
            { "WV", new StateLookupItem{ Category=Category.State, StateCode = "WV", StateName = "West Virginia", ZipRanges = new ZipRange[] { new ZipRange(24700,26899) } } },
            { "WI", new StateLookupItem{ Category=Category.State, StateCode = "WI", StateName = "Wisconsin", ZipRanges = new ZipRange[] { new ZipRange(53000,53299), new ZipRange(53400,53599), new ZipRange(53700,54999) } } },
            { "WY", new StateLookupItem{ Category=Category.State, StateCode = "WY", StateName = "Wyoming", ZipRanges = new ZipRange[] { new ZipRange(82000,83199), new ZipRange(83400,83499) } } },
            { "AS", new StateLookupItem{ Category=Category.Possession, StateCode = "AS", StateName="American Samoa", ZipRanges = new ZipRange[] { new ZipRange(96799,96799) } }},
            { "GU", new StateLookupItem{ Category=Category.Possession, StateCode = "GU", StateName="Guam", ZipRanges = new ZipRange[] { new ZipRange(96900,96999) } }},
            { "FM", new StateLookupItem{ Category=Category.Possession, StateCode = "FM", StateName="Federeated States of Micronesia", ZipRanges = new ZipRange[] { new ZipRange(96900,96999)} }},
            { "MH", new StateLookupItem{ Category=Category.Possession, StateCode = "MH", StateName="Marshall Islands", ZipRanges = new ZipRange[] { new ZipRange(96900,96999) } }},
            { "MP", new StateLookupItem{ Category=Category.Possession, StateCode = "MP", StateName="Northern Mariana Islands", ZipRanges = new ZipRange[] { new ZipRange(96900,96999) } }},
            { "PR", new StateLookupItem{ Category=Category.Possession, StateCode = "PR", StateName="Peurto Rico", ZipRanges = new ZipRange[] { new ZipRange(600,799), new ZipRange(900,999) } }},
            { "PW", new StateLookupItem{ Category=Category.Possession, StateCode = "PW", StateName="Palau", ZipRanges = new ZipRange[] { new ZipRange(96939,96940) } }},
            { "VI", new StateLookupItem{ Category=Category.Possession, StateCode = "VI", StateName="Virign Islands (U.S.)", ZipRanges = new ZipRange[] { new ZipRange(800,899) } }}
        };

        /// <summary>
        /// Assigned only in the public constructor, and ZipCode formats its value back out; an
        /// instance exists only if this parsed as valid.
        /// </summary>
        private readonly UsZipCodeParts zipParts;

        /// <summary>
        /// Being private, this stops outside code from building an instance that skips validation;
        /// callers must use the public constructor, Parse, TryParse or Find.
        /// </summary>
        private StandardPostalServiceStateZipCodeInfo()
        {
        }

        /// <summary>
        /// The checks run in a fixed order, and each failure has its own exception type. A null or
        /// empty state or zip gives ArgumentNullException, a state that is not two characters or an
        /// invalid zip gives FormatException, an unknown code gives ArgumentException, and a known
        /// code whose ranges miss the zip gives ArgumentOutOfRangeException. TryParse depends on
        /// exactly these types.
        /// </summary>
        public StandardPostalServiceStateZipCodeInfo(string stateCode, string zipCode)
        {
            if (String.IsNullOrEmpty(stateCode))
            {
                throw new ArgumentNullException("State Code");
            }
            // Only the length is checked here, so a two-character name such as "ZZ" passes this
            // step and is rejected later by the table lookup.
            if (stateCode.Length != 2)
            {
                throw new FormatException("State Code must be two characters");
            }

            if (String.IsNullOrEmpty(zipCode))
            {
                throw new ArgumentNullException("Zip Code");
            }

            // The zip is parsed before the state is looked up, so a call that has both a bad zip
            // and an unknown state reports FormatException.
            this.zipParts = new UsZipCodeParts(zipCode);
            if (!this.zipParts.IsValid())
            {
                throw new FormatException("Zip Code format is not valid");
            }

            // The lookup uses the dictionary's ignore-case comparer, so a lowercase code is
            // accepted here.
            if (!lookup.ContainsKey(stateCode))
            {
                throw new ArgumentException("State code is not valid");
            }

            var item = lookup[stateCode];
            if (item == null)
            {
                throw new ArgumentException("State code is not valid");
            }

            // The match is inclusive at both ends. For example, with state "ny", a ZipAsNumber of
            // 501 matches NY's 501..501 range, and 10000 or 14999 matches its 10000..14999 range.
            foreach (var zipRange in item.ZipRanges)
            {
                if (this.zipParts.ZipAsNumber >= zipRange.Begin && this.zipParts.ZipAsNumber <= zipRange.End)
                {
                    // The values are copied from the table entry rather than from the caller's
                    // input, so "ny" is stored as the canonical "NY".
                    this.StateCode = item.StateCode;
                    this.StateName = item.StateName;
                    this.StateCategory = item.Category;
                    return;
                }
            }

            // This is reached only when the code exists but none of its ranges contains the zip
            // number.
            throw new ArgumentOutOfRangeException(string.Format("State/Zip Code range mismatch"));
        }

        /// <summary>
        /// Accepts either a code or a full name and returns null for empty or unknown input, never
        /// throwing. The object returned is the table's own instance, and since its setters are
        /// public, changing it changes what every later lookup sees.
        /// </summary>
        public static StateLookupItem GetState(string state)
        {
            if (String.IsNullOrEmpty(state))
            {
                return null;
            }

            // The fast path is a case-insensitive key match on the two-letter code.
            if (lookup.ContainsKey(state))
            {
                return lookup[state];
            }

            // As a fallback, the method scans names linearly with a case-insensitive compare, so
            // "california" finds the entry "California".
            foreach (var kvp in lookup)
            {
                if (string.Compare(kvp.Value.StateName, state, true) == 0)
                {
                    return kvp.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Normalises a code or name to the table's spelling of the name, so "ca" and "CALIFORNIA"
        /// both give "California". Empty or unknown input gives null.
        /// </summary>
        public static string GetStateName(string state)
        {
            if (String.IsNullOrEmpty(state))
            {
                return null;
            }

            if (lookup.ContainsKey(state))
            {
                return lookup[state].StateName;
            }

            foreach (var kvp in lookup)
            {
                if (string.Compare(kvp.Value.StateName, state, true) == 0)
                {
                    return kvp.Value.StateName;
                }
            }

            return null;
        }

        /// <summary>
        /// Normalises a code or name to the table's canonical code: "california" gives "CA" and
        /// "ca" gives "CA". Empty or unknown input gives null.
        /// </summary>
        public static string GetStateCode(string state)
        {
            if (String.IsNullOrEmpty(state))
            {
                return null;
            }

            if (lookup.ContainsKey(state))
            {
                return lookup[state].StateCode;
            }

            foreach (var kvp in lookup)
            {
                if (string.Compare(kvp.Value.StateName, state, true) == 0)
                {
                    return kvp.Value.StateCode;
                }
            }

            return null;
        }

        /// <summary>
        /// Infers the state from the zip alone. Empty, unparsable or uncovered zips return null
        /// rather than throwing.
        /// </summary>
        public static StandardPostalServiceStateZipCodeInfo Find(string zipCode)
        {
            if (String.IsNullOrEmpty(zipCode))
            {
                return null;
            }

            // The zip is parsed once here so the numeric range test can use ZipAsNumber.
            var parts = new UsZipCodeParts(zipCode);
            if (!parts.IsValid())
            {
                return null;
            }

            // Every entry and range is searched in the dictionary's enumeration order. If a number
            // falls in ranges of more than one entry, whichever entry enumeration reaches first is
            // returned.
            foreach (var kvp in lookup)
            {
                foreach (var zipRange in kvp.Value.ZipRanges)
                {
                    if (parts.ZipAsNumber >= zipRange.Begin && parts.ZipAsNumber <= zipRange.End)
                    {
                        // The parsed form of the zip is passed to the validating constructor
                        // together with the matched code, so the instance returned is built the
                        // same way as one from Parse.
                        return new StandardPostalServiceStateZipCodeInfo(kvp.Value.StateCode, parts.ZipCode);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Prefers the caller's state, but if that pair fails validation for any reason the state
        /// is discarded and the result comes from the zip alone. For example, ("TX", a zip numbered
        /// 10001) misses every TX range and then resolves to NY through Find(zipCode).
        /// </summary>
        public static StandardPostalServiceStateZipCodeInfo Find(string state, string zipCode)
        {
            StandardPostalServiceStateZipCodeInfo info;
            // With an empty state, TryParse is never tried, so only the zip-based search runs.
            if (!String.IsNullOrEmpty(state) && TryParse(state, zipCode, out info))
            {
                return info;
            }

            if (!String.IsNullOrEmpty(zipCode))
            {
                return Find(zipCode);
            }

            // This is reached when the state is empty or the pair fails, and the zip is also
            // empty.
            return null;
        }

        /// <summary>
        /// Keeps every exception from the constructor, for callers that want the specific failure
        /// reason.
        /// </summary>
        public static StandardPostalServiceStateZipCodeInfo Parse(string stateCode, string zipCode)
        {
            return new StandardPostalServiceStateZipCodeInfo(stateCode, zipCode);
        }

        /// <summary>
        /// Turns the constructor's four validation exception types into a false return, with result
        /// left null. Any other exception type still propagates.
        /// </summary>
        public static bool TryParse(string stateCode, string zipCode, out StandardPostalServiceStateZipCodeInfo result)
        {
            result = null;
            // ArgumentOutOfRangeException and ArgumentNullException derive from ArgumentException,
            // so they must be caught before it. The language rejects a more-derived catch that
            // follows its base type.
            try
            {
                result = Parse(stateCode, zipCode);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The three state properties have private setters and are assigned together only once a
        /// range matches, so every instance has all three filled from the same table entry.
        /// </summary>
        public string StateCode { get; private set; }

        public string StateName { get; private set; }

        public Category StateCategory { get; private set; } 

        /// <summary>
        /// The text comes from the UsZipCodeParts parsed in the constructor, not from the caller's
        /// zipCode string as it was passed.
        /// </summary>
        public string ZipCode
        {
            get
            {
                return this.zipParts.ToString();
            }
        }        
    }
}
