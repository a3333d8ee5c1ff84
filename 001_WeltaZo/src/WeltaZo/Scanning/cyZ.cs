/*
 * Fixes the shared vocabulary for the scanning side: a large numeric result-code enum, several
 * groups of string constants, two small enums that start at one, and two interfaces. One interface
 * sends a request string to an IP endpoint and returns a reply string. The other builds such
 * request strings and parses reply strings into a cQW. None of these types holds state or runs
 * logic; they only fix values and method shapes. The constants are strings, so callers compare
 * them as text, including leading zeros. The enum meanings rest on their explicit integers, so
 * changing a value breaks anything stored or sent as a number, while reordering lines changes
 * nothing.
 */
using System;
using System.Net.NetworkInformation;
using System.IO.Compression;
using Pelreto.DalsalorLinkH;

namespace WeltaZo.Scanning
{
    /// <summary>
    /// Each member is named after its own underlying value, so casting the int 404 gives Code404.
    /// The list is sparse and partly out of numeric order, and only the explicit values count. An
    /// integer with no member, such as 19, still casts without error, but Enum.IsDefined returns
    /// false for it and ToString prints the bare number 19.
    /// </summary>
    internal enum ResultCode
    {
        /// <summary>
        /// Code0 is the zero value, so default(ResultCode) and an uninitialized field of this type
        /// read as Code0. This differs from ScanStatus and TimingMode, whose defaults match no
        /// member.
        /// </summary>
        Code0 = 0,
        Code1 = 1,
        Code2 = 2,
        Code3 = 3,
        Code4 = 4,
        Code5 = 5,
        Code6 = 6,
        Code7 = 7,
        Code8 = 8,
        Code9 = 9,
        Code10 = 10,
        Code11 = 11,
        Code12 = 12,
        Code13 = 13,
        Code14 = 14,
        Code15 = 15,
        Code16 = 16,
        Code17 = 17,
        Code18 = 18,
        Code20 = 20,
        Code23 = 23,
        Code24 = 24,
        Code25 = 25,
        Code26 = 26,
        Code27 = 27,
        Code28 = 28,
        Code29 = 29,
        Code30 = 30,
        Code32 = 32,
        Code33 = 33,
        Code34 = 34,
        Code35 = 35,
        Code36 = 36,
        Code37 = 37,
        Code38 = 38,
        /// <summary>
        /// Obsolete with error set to true, so any source reference to Code40, Code41, Code42 or
        /// Code52 fails to compile. The members stay defined at run time, so casting 40 still
        /// yields a named value and Enum.Parse of "Code40" still succeeds.
        /// </summary>
        [System.Obsolete("No longer used. FSMS v10", true)]
        Code40 = 40,
        [System.Obsolete("No longer used. FSMS v10", true)]
        Code41 = 41,
        [System.Obsolete("No longer used. FSMS v10", true)]
        Code42 = 42,
        Code44 = 44,
        /// <summary>
        /// Code3148 sits between Code44 and Code46, and Code3145 between Code46 and Code47.
        /// Declaration order has no effect on the values, and Enum.GetValues returns members sorted
        /// by value rather than in this order.
        /// </summary>
        Code3148 = 3148,
        Code46 = 46,
        Code3145 = 3145,
        Code47 = 47,
        Code48 = 48,
        Code49 = 49,
        Code50 = 50,
        Code51 = 51,
        [System.Obsolete("No longer used. FSMS v10", true)]
        Code52 = 52,
        Code53 = 53,
        Code54 = 54,
        Code57 = 57,
        Code58 = 58,
        Code59 = 59,
        Code60 = 60,
        Code65 = 65,
        Code66 = 66,
        Code67 = 67,
        Code68 = 68,
        Code69 = 69,
        Code70 = 70,
        Code71 = 71,
        Code72 = 72,
        Code73 = 73,
        Code74 = 74,
        Code75 = 75,
        Code76 = 76,
        Code77 = 77,
        Code78 = 78,
        Code79 = 79,
        Code80 = 80,
        Code81 = 81,
        Code82 = 82,
        Code83 = 83,
        Code84 = 84,
        Code99 = 99,
        Code112 = 112,
        Code113 = 113,
        Code116 = 116,
        Code117 = 117,
        Code118 = 118,
        Code119 = 119,
        Code120 = 120,
        Code169 = 169,
        Code170 = 170,
        Code171 = 171,
        Code172 = 172,
        Code173 = 173,
        Code174 = 174,
        Code175 = 175,
        Code176 = 176,
        Code177 = 177,
        Code178 = 178,
        Code180 = 180,
        Code183 = 183,
        Code184 = 184,
        Code186 = 186,
        Code187 = 187,
        Code188 = 188,
        Code190 = 190,
        Code194 = 194,
        Code195 = 195,
        Code198 = 198,
        Code404 = 404,
        Code409 = 409,
        Code411 = 411,
        Code413 = 413,
        Code414 = 414,
        Code421 = 421,
        Code423 = 423,
        Code426 = 426,
        Code427 = 427,
        Code428 = 428,
        Code429 = 429,
        Code430 = 430,
        Code431 = 431,
        Code439 = 439,
        Code440 = 440,
        Code446 = 446,
        Code451 = 451,
        Code456 = 456,
        Code461 = 461,
        Code466 = 466,
        Code471 = 471,
        Code476 = 476,
        Code483 = 483,
        Code484 = 484,
        Code485 = 485,
        Code486 = 486,
        Code488 = 488,
        Code489 = 489,
        Code492 = 492,
        Code494 = 494,
        Code495 = 495,
        Code498 = 498,
        Code499 = 499,
        Code526 = 526,
        Code527 = 527,
        Code532 = 532,
        Code533 = 533,
        Code534 = 534,
        Code535 = 535,
        Code536 = 536,
        Code537 = 537,
        Code541 = 541,
        Code542 = 542,
        Code552 = 552,
        Code554 = 554,
        Code556 = 556,
        Code574 = 574,
        Code601 = 601,
        Code630 = 630,
        Code664 = 664,
        Code1030 = 1030,
        Code1032 = 1032,
        Code1084 = 1084,
        Code1086 = 1086,
        Code1090 = 1090,
        Code1092 = 1092,
        Code1116 = 1116,
        Code1117 = 1117,
        Code1118 = 1118,
        Code1119 = 1119,
        Code1120 = 1120,
        Code1121 = 1121,
        Code1123 = 1123,
        Code1124 = 1124,
        Code1139 = 1139,
        Code1145 = 1145,
        Code1174 = 1174,
        Code1179 = 1179,
        Code1180 = 1180,
        Code1181 = 1181,
        Code1182 = 1182,
        Code1183 = 1183,
        Code1184 = 1184,
        Code1185 = 1185,
        Code1186 = 1186,
        Code1187 = 1187,
        Code1194 = 1194,
        Code1195 = 1195,
        Code1200 = 1200,
        Code1201 = 1201,
        Code1202 = 1202,
        Code1203 = 1203,
        Code1204 = 1204,
        Code1206 = 1206,
        Code1208 = 1208,
        Code1209 = 1209,
        Code1234 = 1234,
        Code1237 = 1237,
        Code1238 = 1238,
        Code1239 = 1239,
        Code1240 = 1240,
        Code1241 = 1241,
        Code1242 = 1242,
        Code1243 = 1243,
        Code1244 = 1244,
        Code1266 = 1266,
        Code1267 = 1267,
        Code1268 = 1268,
        Code1271 = 1271,
        Code1272 = 1272,
        Code1273 = 1273,
        Code1274 = 1274,
        Code1275 = 1275,
        Code1282 = 1282,
        Code1286 = 1286,
        Code1287 = 1287,
        Code1288 = 1288,
        Code1289 = 1289,
        Code1290 = 1290,
        Code1291 = 1291,
        Code1292 = 1292,
        Code1293 = 1293,
        Code1294 = 1294,
        Code1295 = 1295,
        Code1300 = 1300,
        Code1331 = 1331,
        Code1332 = 1332,
        Code1333 = 1333,
        Code1337 = 1337,
        Code1338 = 1338,
        Code1343 = 1343,
        Code1344 = 1344,
        Code1349 = 1349,
        Code1350 = 1350,
        Code1352 = 1352,
        Code1355 = 1355,
        Code1357 = 1357,
        Code1358 = 1358,
        Code1359 = 1359,
        Code1370 = 1370,
        Code1373 = 1373,
        Code1393 = 1393,
        Code1398 = 1398,
        Code1399 = 1399,
        Code1484 = 1484,
        Code1498 = 1498,
        Code1500 = 1500,
        /// <summary>
        /// Code1483 follows Code1500 here, and Code1539 later follows Code1543. Each still keeps
        /// its explicit value, so a lookup by number is unaffected.
        /// </summary>
        Code1483 = 1483,
        Code1485 = 1485,
        Code1486 = 1486,
        Code1487 = 1487,
        Code1488 = 1488,
        Code1489 = 1489,
        Code1490 = 1490,
        Code1491 = 1491,
        Code1492 = 1492,
        Code1493 = 1493,
        Code1502 = 1502,
        Code1503 = 1503,
        Code1518 = 1518,
        Code1540 = 1540,
        Code1541 = 1541,
        Code1542 = 1542,
        Code1543 = 1543,
        Code1539 = 1539,
        Code1544 = 1544,
        Code1545 = 1545,
        Code1546 = 1546,
        Code1507 = 1507,
        Code1509 = 1509,
        Code1510 = 1510,
        Code1512 = 1512,
        Code1513 = 1513,
        Code1514 = 1514,
        Code1515 = 1515,
        Code1516 = 1516,
        Code1519 = 1519,
        Code1520 = 1520,
        Code1522 = 1522,
        Code1523 = 1523,
        Code1525 = 1525,
        Code1526 = 1526,
        Code1528 = 1528,
        Code1551 = 1551,
        Code1553 = 1553,
        Code1554 = 1554,
        Code1555 = 1555,
        Code1556 = 1556,
        Code1557 = 1557,
        Code1558 = 1558,
        Code1585 = 1585,
        Code1586 = 1586,
        Code1599 = 1599,
        Code1651 = 1651,
        Code1652 = 1652,
        Code1666 = 1666,
        Code1670 = 1670,
        Code1674 = 1674,
        Code1680 = 1680,
        Code1682 = 1682,
        Code1683 = 1683,
        Code1684 = 1684,
        Code1686 = 1686,
        Code1799 = 1799,
        Code1850 = 1850,
        Code1851 = 1851,
        Code1852 = 1852,
        Code1854 = 1854,
        Code1867 = 1867,
        Code1900 = 1900,
        Code1901 = 1901,
        Code1902 = 1902,
        Code1903 = 1903,
        Code1905 = 1905,
        Code1906 = 1906,
        Code1907 = 1907,
        Code1908 = 1908,
        Code1909 = 1909,
        Code1910 = 1910,
        Code1911 = 1911,
        Code1912 = 1912,
        Code1913 = 1913,
        Code1914 = 1914,
        Code1915 = 1915,
        Code1916 = 1916,
        Code1917 = 1917,
        Code1918 = 1918,
        Code1919 = 1919,
        Code1920 = 1920,
        Code1921 = 1921,
        Code1922 = 1922,
        Code1923 = 1923,
        Code1924 = 1924,
        Code1925 = 1925,
        Code1926 = 1926,
        Code1927 = 1927,
        Code1928 = 1928,
        Code1929 = 1929,
        Code1931 = 1931,
        Code1932 = 1932,
        Code1939 = 1939,
        Code1940 = 1940,
        Code1958 = 1958,
        Code1981 = 1981,
        Code1982 = 1982,
        Code1986 = 1986,
        Code2152 = 2152,
        Code2153 = 2153,
        Code2154 = 2154,
        Code2155 = 2155,
        Code2156 = 2156,
        Code2157 = 2157,
        Code2158 = 2158,
        Code2168 = 2168,
        Code2169 = 2169,
        Code2170 = 2170,
        Code2171 = 2171,
        Code2172 = 2172,
        Code2210 = 2210,
        Code2382 = 2382,
        Code2392 = 2392,
        Code2389 = 2389,
        Code2387 = 2387,
        Code2399 = 2399,
        Code2400 = 2400,
        Code2401 = 2401,
        Code2404 = 2404,
        Code2416 = 2416,
        Code2418 = 2418,
        Code2424 = 2424,
        Code2600 = 2600,
        Code2800 = 2800,
        Code2803 = 2803,
        Code2805 = 2805,
        Code2818 = 2818,
        Code2820 = 2820,
        Code2821 = 2821,
        Code2831 = 2831,
        Code2931 = 2931,
        Code2944 = 2944,
        Code3000 = 3000,
        Code3001 = 3001,
        Code3002 = 3002,
        Code3003 = 3003,
        Code3004 = 3004,
        Code3005 = 3005,
        Code3013 = 3013,
        Code3014 = 3014,
        Code3018 = 3018,
        Code3019 = 3019,
        Code3020 = 3020,
        Code3021 = 3021,
        Code3023 = 3023,
        Code3024 = 3024,
        Code3025 = 3025,
        Code3035 = 3035,
        Code3039 = 3039,
        Code3040 = 3040,
        Code3041 = 3041,
        Code3045 = 3045,
        Code3056 = 3056,
        Code3057 = 3057,
        Code3058 = 3058,
        Code3059 = 3059,
        Code3061 = 3061,
        Code3062 = 3062,
        Code3063 = 3063,
        Code3065 = 3065,
        Code3072 = 3072,
        Code3073 = 3073,
        Code3075 = 3075,
        Code3076 = 3076,
        Code3079 = 3079,
        Code3080 = 3080,
        Code3082 = 3082,
        Code3084 = 3084,
        Code3124 = 3124,
        Code3125 = 3125,
        Code3130 = 3130,
        Code3204 = 3204,
        Code3309 = 3309,
        Code4683 = 4683,
        Code4903 = 4903,
        Code4914 = 4914,
        Code4915 = 4915,
        Code4937 = 4937,
        Code4939 = 4939,
        Code5542 = 5542,
        Code5543 = 5543,
        Code5560 = 5560,
        Code5544 = 5544,
        Code5545 = 5545,
        Code5587 = 5587,
        Code5600 = 5600,
        Code5601 = 5601,
        Code5602 = 5602,
        Code5603 = 5603,
        Code5700 = 5700,
        Code5701 = 5701,
        Code6101 = 6101,
        Code6105 = 6105,
        Code6107 = 6107,
        Code6110 = 6110,
        Code6116 = 6116,
        Code6117 = 6117,
        Code6128 = 6128,
        Code6129 = 6129,
        Code6130 = 6130,
        Code6131 = 6131,
        Code6132 = 6132,
        Code6133 = 6133,
        Code6134 = 6134,
        Code6135 = 6135,
        Code6136 = 6136,
        Code6137 = 6137,
        Code6139 = 6139,
        Code6166 = 6166,
        Code6167 = 6167,
        Code6211 = 6211,
        Code6219 = 6219,
        Code6220 = 6220,
        Code6221 = 6221,
        Code6142 = 6142,
        Code6155 = 6155,
        Code6204 = 6204,
        Code7606 = 7606,
        Code7607 = 7607,
        Code7609 = 7609,
        Code7610 = 7610,
        Code7612 = 7612,
        Code7613 = 7613,
        Code7616 = 7616,
        Code7617 = 7617,
        Code7801 = 7801,
        Code9744 = 9744,
        Code9746 = 9746,
        Code9913 = 9913,
    }

    /// <summary>
    /// A struct used only to hold const strings. A const is copied into each use site at compile
    /// time, so code built against an older value keeps that value until it is recompiled.
    /// </summary>
    internal struct RequestPatterns
    {
        /// <summary>
        /// All seven patterns are nine characters of Y and N, so they can be compared position by
        /// position. For example, Pattern6 differs from Pattern3 only in its last character and
        /// from Pattern4 only in its fourth.
        /// </summary>
        public const string Pattern1 = "YNYNNNNNN";

        public const string Pattern2 = "NNNNNNNYN";

        public const string Pattern3 = "NNYNNNNNY";

        public const string Pattern4 = "NNYYNNNNN";

        public const string Pattern5 = "NNNNNNYNN";

        public const string Pattern6 = "NNYNNNNNN";

        /// <summary>
        /// Pattern7 has Y at positions 1, 2, 3 and 9. Its four Y flags are the most of any pattern
        /// here, since Pattern1, Pattern3 and Pattern4 have two and the rest have one.
        /// </summary>
        public const string Pattern7 = "YYYNNNNNY";
    }

    /// <summary>
    /// Holds one value. Default is the text "3", the same string as LevelValues.Third, so the two
    /// compare equal under string equality even though they sit in separate groups.
    /// </summary>
    internal struct SelectorValues
    {
        public const string Default = "3";
    }

    /// <summary>
    /// The levels are strings, not numbers. Ordinal string comparison happens to order "1" before
    /// "2" before "3", but that ordering would no longer match numeric order for a value such as
    /// "10".
    /// </summary>
    internal struct LevelValues
    {
        /// <summary>
        /// Parsing these gives 1 to 3, the same numbers as the int values of TimingMode.First to
        /// Third, but nothing here ties the two types together.
        /// </summary>
        public const string First = "1";
        public const string Second = "2";
        public const string Third = "3";
    }

    /// <summary>
    /// Numbering starts at 1, so default(TimingMode) and an unset field of this type hold 0, which
    /// matches no member. A check for First will therefore not catch an unset value.
    /// </summary>
    internal enum TimingMode
    {
        /// <summary>
        /// The explicit values follow the member order, so converting a member to int gives its
        /// position counted from one; for example, Second becomes 2.
        /// </summary>
        First = 1,

        Second = 2,

        Third = 3,
    }

    /// <summary>
    /// Also starts at 1, so 0 is the unset default. Value 6 is skipped, so casting 6 gives an
    /// unnamed value that Enum.IsDefined rejects.
    /// </summary>
    internal enum ScanStatus
    {
        Status1 = 1,
        Status2 = 2,
        Status3 = 3,
        Status4 = 4,
        Status5 = 5,
        Status7 = 7,
        Status8 = 8,
        Status9 = 9,
        Status10 = 10,
        Status11 = 11,
    }

    /// <summary>
    /// Three-digit text codes with leading zeros, which must be compared as strings, because
    /// parsing "007" to an int gives 7 and drops the padding. Code4, Code5, Code6 and Code7 all
    /// hold "020", so matching a received value against them cannot tell the four apart. For the
    /// same reason, a switch that uses more than one of them as case labels will not compile.
    /// </summary>
    internal struct ProcessCodes
    {
        public const string Code1 = "070";
        public const string Code2 = "007";
        public const string Code3 = "004";
        public const string Code4 = "020";
        public const string Code5 = "020";
        public const string Code6 = "020";
        public const string Code7 = "020";
        public const string Code8 = "023";
        public const string Code9 = "025";
        public const string Code10 = "060";
        public const string Code11 = "037";
    }

    /// <summary>
    /// Describes sending one request as text to a given IP endpoint and getting the reply back as
    /// text. The interface fixes no transport, timeout or error behavior, so each implementation
    /// decides those.
    /// </summary>
    internal interface IFsmsChannel
    {
        /// <summary>
        /// Takes and returns plain strings, the same type that ITransaction.BuildRequest produces
        /// and ITransaction.ParseResponse accepts.
        /// </summary>
        string Send(System.Net.IPEndPoint endPoint, string fsmsRequest);
    }

    /// <summary>
    /// Pairs request building with reply parsing. BuildRequest turns the transaction into a string,
    /// and ParseResponse turns a string into a cQW.
    /// </summary>
    internal interface ITransaction
    {
        /// <summary>
        /// Every class already satisfies this member through its inherited object.ToString, so
        /// declaring it here forces no override. An implementation that wants its own text form
        /// must override ToString itself.
        /// </summary>
        string ToString();
        /// <summary>
        /// Produces a cQW from the given string. Behavior on null or malformed text is left to each
        /// implementation.
        /// </summary>
        cQW ParseResponse(string transaction);
        string BuildRequest();
    }
} //WeltaZo.Scanning
