/*
 * Picks a three-character result string from a two-letter type code, an array of integer codes and
 * a boolean flag. It walks one long, fixed sequence of rules and returns the result of the first
 * rule whose conditions all hold. Each rule names one exact, case-sensitive type code, in "FC"
 * rules sometimes a required flag value, and one to four integers that must each appear somewhere
 * in the array; integers a rule does not name are ignored. Rules demanding four integers come
 * first, then three, then two, then one, so a tighter rule is tried before a looser one the same
 * array would also satisfy. If every rule fails the result is null, and no state is kept between
 * calls.
 */
using System.Linq;

namespace ServiceCodes
{
    internal sealed partial class ServiceCodeMapper
    {
        /// <summary>
        /// Returns the result of the first matching rule, or null. serviceTypeCode is compared with
        /// ==, which is ordinal and case-sensitive, so "fc" never matches "FC" and a null type code
        /// matches nothing and yields null. codes is only read through Enumerable.Any, so its order
        /// and any duplicates make no difference, and an empty array yields null. A null array
        /// throws ArgumentNullException as soon as a rule with the same type code tests it, while a
        /// type code that no rule names returns null without reading the array. isLessThanOnePound
        /// is read only by "FC" rules.
        /// </summary>
        static string GetServiceCode(string serviceTypeCode, int[] codes, bool isLessThanOnePound)
        {
            // This is the only rule for "EX" that demands four integers, and it comes before every
            // other "EX" rule. Its set {415, 925, 986, 455} would also satisfy looser rules, such
            // as 925 with 986 ("712") or 986 alone ("701"), so it must be tested first to ever be
            // reached. Worked case: {415, 925, 986, 455} returns "797". Remove 455 and {415, 925,
            // 986} fails every three-integer "EX" rule, because each also wants a value the array
            // lacks, such as 955, 857, 922 or 923. It then lands on the "712" rule.
            if (serviceTypeCode == "EX")
            {
                // Each nested test is one Enumerable.Any scan from the start of the array until
                // the value is found or the array ends. Nesting works as a logical AND with
                // short-circuiting: a missing value stops the remaining scans of this rule and
                // control drops to the next rule. So the order of the nested tests changes only
                // how much scanning happens, never which result comes back. For a type code with
                // many rules, a late match can cost dozens of scans of the same array.
                if (codes.Any((int x) => x == 415))
                {
                    if (codes.Any((int x) => x == 925))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            if (codes.Any((int x) => x == 455))
                            {
                                // A return ends the whole walk, so no later rule is looked at,
                                // even one these inputs would also satisfy. The answer therefore
                                // depends on where a rule sits in the sequence, not only on what
                                // it requires.
                                return "797";
                            }
                        }
                    }
                }
            }
            // This four-integer "FC" rule has no flag test, so it applies for both flag values.
            // Example: {940, 915, 955, 957} returns "182". Without 957, the array fails this rule,
            // fails the "926" rule (which wants 941), and fails the earlier three-integer "FC"
            // rules built on 910, 911, 915 or 917. It stops at the 940/915/955 rule, which returns
            // "181".
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            if (codes.Any((int x) => x == 957))
                            {
                                return "182";
                            }
                        }
                    }
                }
            }
            // The second four-integer "FC" rule is also independent of the flag. {941, 915, 921,
            // 955} returns "926". With 955 missing, {941, 915, 921} passes through the
            // three-integer "FC" rules until the 941/915/921 rule returns "925".
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            if (codes.Any((int x) => x == 955))
                            {
                                return "926";
                            }
                        }
                    }
                }
            }
            // The three-integer rules start here. "BB" has only two of them, both needing 955 and
            // 957 plus one of 915 or 917. When 957 is absent, as in {915, 955}, neither fires, and
            // the array reaches the two-integer "BB" rules, where 915 with 955 returns "424".
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "446";
                        }
                    }
                }
            }
            // This has the same shape as the rule above, with 917 in place of 915. An array
            // holding 915 and 917 together with 955 and 957 returns "446" from the 915 rule,
            // because that one is tested first. This rule therefore answers only when 915 is
            // missing.
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "448";
                        }
                    }
                }
            }
            // "BL" repeats the "BB" pattern with its own results: 915, 955 and 957 give "572", and
            // 917, 955 and 957 give "574". The 915 variant is checked first, so an array carrying
            // both 915 and 917 plus 955 and 957 returns "572".
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "572";
                        }
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "574";
                        }
                    }
                }
            }
            // The three-integer "BP" rules keep the same 915-before-917 order as "BB" and "BL".
            // {915, 917, 955, 957} yields "371", and {917, 955, 957} yields "374".
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "371";
                        }
                    }
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "374";
                        }
                    }
                }
            }
            // "BP" with 924, 930 and 955 returns "969". No two-integer or one-integer "BP" rule
            // uses 924, or 930 without 921 or 960. So {924, 930} without 955 falls through every
            // "BP" rule, and the method returns null even though the type code is known.
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "969";
                        }
                    }
                }
            }
            // The three-integer "BS" rules mirror "BB": 915/955/957 gives "511" and 917/955/957
            // gives "513". {917, 957} without 955 skips both and later meets the two-integer
            // 917/957 rule, which returns "963".
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "511";
                        }
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "513";
                        }
                    }
                }
            }
            // These four "EX" rules each need 955, plus one of 922 or 923, plus one of 986 or 985:
            // 922/986 gives "655", 923/986 "656", 922/985 "657" and 923/985 "658". Trace {923,
            // 955, 985}: the first rule lacks 922, the second lacks 986, the third lacks 922, and
            // the fourth returns "658". An array holding both 986 and 985 gets a 986 result,
            // because those rules come first.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "655";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "656";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "657";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "658";
                        }
                    }
                }
            }
            // This "EX" block pairs 955 with 925 or 915 and with 986 or 985: 925/986 gives "713",
            // 915/986 "715", 925/985 "719" and 915/985 "721". An array that also holds 922 or 923
            // together with 955 and 986 or 985 is answered by the block above before reaching
            // here. For example, {922, 925, 955, 986} returns "655".
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 925))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "713";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "715";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 925))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "719";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "721";
                        }
                    }
                }
            }
            // The rules pairing 922 or 923 with 925 and with 986 or 985 ("726", "727", "731",
            // "732") have no 955 condition. If 955 were also present, one of the 922/923 rules
            // with 955 above would already have returned. So these answer only for arrays without
            // 955, such as {922, 925, 986}, which gives "726".
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 925))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "726";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 925))
                    {
                        if (codes.Any((int x) => x == 986))
                        {
                            return "727";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 925))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "731";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 925))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "732";
                        }
                    }
                }
            }
            // These "EX" rules need 857 together with 986 and either 981 ("761") or 925 ("762").
            // Trace {925, 955, 986, 857}: the 925/955/986 rule further up matches first and
            // returns "713". So "762" comes back only when 955 is absent, as in {925, 986, 857}.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 981))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "761";
                        }
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 925))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "762";
                        }
                    }
                }
            }
            // This is the only three-integer "EX" rule built on 917: 917, 955 and 985 return
            // "918". With 985 gone, {917, 955} reaches the two-integer 917/955 rule, which returns
            // "917". With only 917 left, the one-integer rule returns "919".
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "918";
                        }
                    }
                }
            }
            // These are the flag-free three-integer "FC" rules built on 910 or 911 with 955 and
            // 957 ("155", "156"). Without 957, {910, 955} drops to the two-integer "147" rule.
            // {910} alone ends at the one-integer "071" rule, for either flag value.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "155";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "156";
                        }
                    }
                }
            }
            // "FC" with 915/955/957 returns "170", and with 917/955/957 returns "171", regardless
            // of the flag. The two-integer rules for 915 with 955 behave differently: they split
            // on the flag into "157" (true) and "353" (false).
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "170";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "171";
                        }
                    }
                }
            }
            // Each of these two rules takes three of the four values of the "182" rule:
            // 940/915/955 gives "181" and 940/915/957 gives "183". They come after "182", so an
            // array holding all four values returns "182". These two answer only when 957, or
            // respectively 955, is missing.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "181";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "183";
                        }
                    }
                }
            }
            // This is the first rule gated by the flag, written as a nested test that runs only
            // when the flag is true. Example: "FC", true, {920, 857, 930} returns "185". With the
            // flag false, every flag-true rule is skipped. No other three- or two-integer "FC"
            // rule then matches until the flag-false 920/857 rule, which returns "362".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            if (codes.Any((int x) => x == 930))
                            {
                                return "185";
                            }
                        }
                    }
                }
            }
            // These flag-true rules use 452 and 857 with 930 ("190") or 931 ("191"). Their
            // flag-false twins further down return "388" and "399" for the same sets. So for these
            // arrays the flag alone decides the result.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 452))
                        {
                            if (codes.Any((int x) => x == 857))
                            {
                                return "190";
                            }
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 452))
                        {
                            if (codes.Any((int x) => x == 857))
                            {
                                return "191";
                            }
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "202";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "203";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "207";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "208";
                        }
                    }
                }
            }
            // The flag-true rule for 930/921/985 returns "214". The flag-false rule for the same
            // three values is written in the order 921/930/985 and returns "861". The order of the
            // tests inside a rule has no effect; only the set and the flag matter.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            if (codes.Any((int x) => x == 985))
                            {
                                return "214";
                            }
                        }
                    }
                }
            }
            // 452, 826 and 857 give "217" when the flag is true. When it is false, the next rule
            // gives "218". Together the two rules cover both flag values for this set.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 452))
                    {
                        if (codes.Any((int x) => x == 826))
                        {
                            if (codes.Any((int x) => x == 857))
                            {
                                return "217";
                            }
                        }
                    }
                }
            }
            // Flag-false rules put the flag test in the outer condition as && !isLessThanOnePound
            // instead of nesting a separate if. Both forms skip the whole rule without scanning
            // the array when the flag has the wrong value, so mixing the two styles does not
            // change any result.
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 452))
                {
                    if (codes.Any((int x) => x == 826))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "218";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 452))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "388";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 452))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "399";
                        }
                    }
                }
            }
            // 931, 920 and 980 return "670" only when the flag is false; no flag-true
            // three-integer rule uses this set. With the flag true, the same array passes every
            // three- and two-integer "FC" rule. It stops at the one-integer flag-true rule for
            // 920, which returns "001".
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        if (codes.Any((int x) => x == 980))
                        {
                            return "670";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "738";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "861";
                        }
                    }
                }
            }
            // These flag-free "FC" rules are built around 941 and 915: 941/915/955 gives "924",
            // 941/915/921 gives "925" and 941/915/957 gives "984". An array holding 941, 915, 921
            // and 955 never reaches them, because the four-integer "926" rule at the top returns
            // first.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "924";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "925";
                        }
                    }
                }
            }
            // 924, 930 and 955 return "938" for either flag value. The two-integer rules for 924
            // with 930 split on the flag into "936" (true) and "968" (false). Adding 955 to such
            // an array therefore removes the flag's effect on the result.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "938";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "984";
                        }
                    }
                }
            }
            // "LW" has two three-integer rules: 922 or 923 with 931 and 955 ("953", "954").
            // Without 955, {922, 931} reaches the two-integer 922/931 rule and returns "948".
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "953";
                        }
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "954";
                        }
                    }
                }
            }
            // These are the three-integer "PM" rules, tried strictly in this order, and several of
            // their sets overlap. Take {940, 915, 955, 957}: the 915/955/957 rule ("047") is met
            // before the 940/955/957 rule ("103") and the 940/915/957 rule ("987"). So that array
            // returns "047".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "029";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "030";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "047";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "048";
                        }
                    }
                }
            }
            // For "PM", 930, 921 and 985 give "079". Drop 985, and {930, 921} reaches the
            // two-integer rule that returns "078".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "079";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "103";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "104";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "661";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "662";
                        }
                    }
                }
            }
            // 940, 915 and 921 give "680". The 915/955/957 rule sits earlier, so adding 955 and
            // 957 to this array would change the result to "047".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "680";
                        }
                    }
                }
            }
            // These four rules need 985 plus one of 922 or 923 and one of 930 or 931 ("774" to
            // "777"). They answer only if the "661" and "662" rules above have not, which means
            // only when 955 is missing. {922, 930, 985} returns "774", while {922, 930, 955, 985}
            // returns "661".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "774";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "775";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "776";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "777";
                        }
                    }
                }
            }
            // "PM" with 931, 921 and 455 returns "826". Without 921, {931, 455} falls to the
            // two-integer 455/931 rule, which returns "599".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 455))
                        {
                            return "826";
                        }
                    }
                }
            }
            // "PM" with 924, 930 and 955 returns "914". Without 955, the two-integer 924/930 rule
            // gives "896". Without 930, the 924/955 rule gives "915".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "914";
                        }
                    }
                }
            }
            // These rules are built on 915 with 941 or 940: 941/915/921 gives "985", 941/915/957
            // gives "986" and 940/915/957 gives "987". Trace {941, 915, 957}: every earlier "PM"
            // rule that uses 941 or 915 also needs 955 or 921, so the 941/915/957 rule returns
            // "986".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "985";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "986";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "987";
                        }
                    }
                }
            }
            // The three-integer "PS" rules begin with 930/921/985, which returns "393" for {930,
            // 921, 985}. {930, 921} lacks the third value, so it reaches the two-integer rule that
            // returns "076".
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "393";
                        }
                    }
                }
            }
            // 930, 857 and 920 give "483". Without 930, the array {920, 857} meets the two-integer
            // "395" rule.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        if (codes.Any((int x) => x == 920))
                        {
                            return "483";
                        }
                    }
                }
            }
            // "PS" follows the "BB" pattern: 915 or 917 with 955 and 957 give "633" or "635", with
            // the 915 rule tested first.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "633";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "635";
                        }
                    }
                }
            }
            // These rules combine 922 or 923 with 930 or 931, each together with 985, giving "780"
            // to "783". Without 985, {923, 931} drops to the two-integer rule that returns "699".
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "780";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "781";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "782";
                        }
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "783";
                        }
                    }
                }
            }
            // Both "RP" rules here need 920 and 420, plus 930 ("671") or 931 ("672"). The only
            // other "RP" rule needs 420 alone. So {930, 920} without 420 returns null, {420}
            // returns "023", and with both 930 and 931 present the 930 rule wins.
            if (serviceTypeCode == "RP")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        if (codes.Any((int x) => x == 420))
                        {
                            return "671";
                        }
                    }
                }
            }
            if (serviceTypeCode == "RP")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        if (codes.Any((int x) => x == 420))
                        {
                            return "672";
                        }
                    }
                }
            }
            // The two-integer rules start here and run up to the one-integer tier. For "BB", {931,
            // 955, 985} returns "139" from this rule, even though the later 931/955 rule ("454")
            // also fits, because "BB" lists its 985 pairs first.
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "139";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "140";
                    }
                }
            }
            // These three "BB" rules share 915 and differ in the second value: 955 gives "424",
            // 957 gives "425" and 921 gives "427". {915, 957, 921} returns "425", because the 957
            // rule is listed before the 921 rule.
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "424";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "425";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "427";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "447";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "452";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "454";
                    }
                }
            }
            // "BB" with 930 and 921 gives "457". With 985 as well, {930, 921, 985} returns "140"
            // from the earlier 930/985 rule.
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "457";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "957";
                    }
                }
            }
            // For "BB", 924 with 930 gives "958". 924 alone drops to the one-integer rule, which
            // returns "978".
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "958";
                    }
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "959";
                    }
                }
            }
            // The two-integer "BL" rules reuse the "BB" pairs with different results, starting
            // with 915/955 "556", 915/957 "557" and 915/921 "559". {915, 917, 955} returns "556",
            // because the 915 pairs are listed before the 917 pairs.
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "556";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "557";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "559";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "573";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "575";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "577";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "581";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "960";
                    }
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "961";
                    }
                }
            }
            // "BL" with 924 and 930 gives "962". No three-integer "BL" rule uses 924, so adding
            // 955 to this array leaves the result unchanged.
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "962";
                    }
                }
            }
            // The two-integer "BP" rules are 930/960 "397", 930/921 "825", 931/921 "828" and
            // 917/921 "966". {930, 960, 921} returns "397" because the 960 pair is checked first.
            // {917, 921, 955, 957} never gets here, because the three-integer "374" rule returns
            // before any of these.
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "397";
                    }
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "825";
                    }
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "828";
                    }
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "966";
                    }
                }
            }
            // The two-integer "BS" rules follow the "BL" order, plus an extra 930/960 rule: first
            // the 915 pairs ("495", "496", "498"), then 917/955 "512", 931/955 "514", 934/955
            // "516" and 930/921 "520".
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "495";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "496";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "498";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "512";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "514";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "516";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "520";
                    }
                }
            }
            // "BS" with 930 and 960 gives "529". 960 alone falls to the one-integer rule, which
            // returns "530".
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "529";
                    }
                }
            }
            // 917 with 957 or 921 gives "963" or "964", and 924 with 930 gives "965". {917, 957}
            // reaches "963" because the three-integer "513" rule also needs 955.
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "963";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "964";
                    }
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "965";
                    }
                }
            }
            // "CM" has no three-integer rules, so its first test is in this tier. 921/930 gives
            // "764", followed by 922 or 923 paired with 930 or 931. {922, 930, 931} returns "767",
            // because the 922/930 rule comes before the 922/931 rule.
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "764";
                    }
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "767";
                    }
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "768";
                    }
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "770";
                    }
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "771";
                    }
                }
            }
            // "CM" with 930 and 981 gives "830". 981 alone reaches the one-integer "818" rule.
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 981))
                    {
                        return "830";
                    }
                }
            }
            // These are the two-integer "EX" rules. 955 with 986 ("711") comes before 986 with 981
            // ("817"), so {955, 986, 981} returns "711". The three-integer rule that uses 981 and
            // 986 also wants 857, so it does not match that array.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 955))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        return "711";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 925))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        return "712";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        return "714";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 955))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "717";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 925))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "718";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "720";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        return "724";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 986))
                    {
                        return "725";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "729";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "730";
                    }
                }
            }
            // 986 with 452 gives "798", and 986 with 981 gives "817". A bare 986 falls through to
            // "701" in the one-integer tier.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 986))
                {
                    if (codes.Any((int x) => x == 452))
                    {
                        return "798";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 986))
                {
                    if (codes.Any((int x) => x == 981))
                    {
                        return "817";
                    }
                }
            }
            // 917 with 955 gives "917", 917 with 985 gives "920", and 934 with 955 gives "922".
            // {934} alone returns "921" from the one-integer tier.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "917";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "920";
                    }
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "922";
                    }
                }
            }
            // This is the first two-integer "FC" rule, and it applies only when the flag is false.
            // With the flag false, {921, 985} returns "109". With the flag true this rule is
            // skipped, and the flag-true 921/985 rule further down returns "213".
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "109";
                    }
                }
            }
            // Rules built on 910 or 911 have no flag test in any tier. So {910, 955} returns "147"
            // and {911, 955} returns "154" for both flag values.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "147";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "148";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "154";
                    }
                }
            }
            // The flag-true 915 rules are: 915 with 955 "157", with 957 "158", with 921 "160".
            // With the flag false, the same pairs are picked up by flag-false rules instead; {915,
            // 955} then gives "353".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "157";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "158";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "160";
                        }
                    }
                }
            }
            // The flag-true 921/857 rule gives "166", and its flag-false twin returns "383". 921
            // alone splits the same way in the one-integer tier: "021" when true, "349" when
            // false.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "166";
                        }
                    }
                }
            }
            // The flag-true 917 pairs are 917/955 "168" and 917/957 "169". With the flag false,
            // {917, 955} returns "373" and {917, 957} returns "372".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 917))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "168";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 917))
                    {
                        if (codes.Any((int x) => x == 957))
                        {
                            return "169";
                        }
                    }
                }
            }
            // The flag-true 931/955 rule gives "172"; with the flag false, the same pair gives
            // "375".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "172";
                        }
                    }
                }
            }
            // These flag-false rules pair 923 with 930 ("175") or with 955 ("176"). The flag-true
            // versions come later and return "931" and "933".
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "175";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "176";
                    }
                }
            }
            // The flag-true 930/921 rule gives "177". With the flag false, the pair reaches "394".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 921))
                        {
                            return "177";
                        }
                    }
                }
            }
            // 940 with 915 gives "180" for either flag value. If 921 is also present, the
            // three-integer "202" rule returns first; if 955 is also present, the "181" rule does.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "180";
                    }
                }
            }
            // The flag-true 857 and 955 pairs are 920/857 "184", 931/857 "186", 452/857 "187" and
            // 934/955 "189". Their flag-false twins return "362", "365", "385" and "387".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "184";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "186";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 452))
                    {
                        if (codes.Any((int x) => x == 857))
                        {
                            return "187";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 934))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "189";
                        }
                    }
                }
            }
            // These 940 and 941 pairs have no flag test: 940/955 "192", 940/957 "193", 940/921
            // "195", 941/955 "206". {940, 955, 957} does not reach them, because the three-integer
            // 940/955/957 rule returns "207" first.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "192";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "193";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "195";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "206";
                    }
                }
            }
            // The flag-true 985 pairs are 930/985 "211", 931/985 "212" and 921/985 "213". With the
            // flag false, the same pairs give "368", "370" and "109".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "211";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "212";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        if (codes.Any((int x) => x == 985))
                        {
                            return "213";
                        }
                    }
                }
            }
            // The flag-false rules here are 922/930 "215", 922/931 "344" and 923/931 "345". The
            // flag-true rules for these pairs return "928", "929" and "932".
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "215";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "344";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "345";
                    }
                }
            }
            // The flag-false 915 pairs are 915 with 985 "348", with 955 "353", with 957 "354" and
            // with 921 "356".
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "348";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "353";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "354";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "356";
                    }
                }
            }
            // 911 with 957 returns "360" for both flag values. When 955 is also present, the
            // flag-free 911/955/957 rule ("156") returns first.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "360";
                    }
                }
            }
            // These flag-false rules pair 920, 930 or 931 with 857 ("362", "363", "365") and with
            // 985 ("367", "368", "370"). Trace with the flag false: {930, 857, 985} returns "363",
            // because the 857 pairs come first.
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "362";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "363";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "365";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "367";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "368";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "370";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "372";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "373";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "375";
                    }
                }
            }
            // The flag-false rules 921/857 "383", 452/857 "385", 934/955 "387" and 930/921 "394"
            // match the flag-true rules "166", "187", "189" and "177" for the same pairs.
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "383";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 452))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "385";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "387";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "394";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "463";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "467";
                    }
                }
            }
            // 930 with 960 returns "468". There is no flag test, so this holds for either flag
            // value.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "468";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "473";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "589";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "590";
                    }
                }
            }
            // This 915/985 rule has no flag test. With the flag false, {915, 985} is answered
            // earlier by the "348" rule. With the flag true, this rule returns "592".
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "592";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "595";
                    }
                }
            }
            // The 455 pairs split on the flag: 455/930 gives "597" when true and "598" when false,
            // and 455/931 gives "600" or "601". A lone 455 has only a flag-true one-integer rule
            // ("020"). So "FC" with the flag false and {455} returns null.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 455))
                    {
                        if (codes.Any((int x) => x == 930))
                        {
                            return "597";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 455))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "598";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 455))
                    {
                        if (codes.Any((int x) => x == 931))
                        {
                            return "600";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 455))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "601";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        if (codes.Any((int x) => x == 915))
                        {
                            return "603";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "621";
                    }
                }
            }
            // 917 with 985 gives "629" for both flag values.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "629";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "737";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "824";
                    }
                }
            }
            // 931 with 921 gives "827" for both flag values.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "827";
                    }
                }
            }
            // 941 with 915 gives "923". {941, 915} reaches this rule because every earlier rule
            // pairing 941 with 915 also needs a third value, such as 921, 955 or 957.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "923";
                    }
                }
            }
            // 912 or 913 with 955 gives "927" or "934" for both flag values. Without 955, the
            // one-integer rules give "981" for 912 and "982" for 913.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 912))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "927";
                    }
                }
            }
            // These flag-true rules pair 922 or 923 with 930, 931 or 955, giving "928" to "933".
            // With the flag false, {923, 955} returns "176" from an earlier rule. {922, 955} has
            // no flag-false pair and ends at the one-integer "358" rule.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 922))
                    {
                        if (codes.Any((int x) => x == 930))
                        {
                            return "928";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 922))
                    {
                        if (codes.Any((int x) => x == 931))
                        {
                            return "929";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 922))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "930";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 923))
                    {
                        if (codes.Any((int x) => x == 930))
                        {
                            return "931";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 923))
                    {
                        if (codes.Any((int x) => x == 931))
                        {
                            return "932";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 923))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "933";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 913))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "934";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "935";
                    }
                }
            }
            // The flag-true rules pair 924 with 930 ("936") or with 955 ("939"). The flag-false
            // versions below give "968" and "970".
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 924))
                    {
                        if (codes.Any((int x) => x == 930))
                        {
                            return "936";
                        }
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 924))
                    {
                        if (codes.Any((int x) => x == 955))
                        {
                            return "939";
                        }
                    }
                }
            }
            // 941 with 921 gives "940", and 941 with 957 gives "983", for either flag value.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "940";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "968";
                    }
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "970";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "983";
                    }
                }
            }
            // The two-integer "LW" rules start with the 985 pairs, "137" and "138". Trace {931,
            // 955}: the 931/985 and 930/985 rules fail, and the 931/955 rule returns "709".
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "137";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "138";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "709";
                    }
                }
            }
            // The "LW" 857 pairs are 921/857 "749" and 920/857 "785". With 857 absent, 921 alone
            // returns "835" and 920 alone returns "748".
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "749";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "784";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "785";
                    }
                }
            }
            // The "LW" grids for 922 and 923 are: with 930 "947" and "951", with 931 "948" and
            // "952", with 955 "949" and "956". {922, 931, 955} never reaches them, because the
            // three-integer "953" rule answers first.
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "947";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "948";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "949";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "951";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "952";
                    }
                }
            }
            // 921 with 930 gives "955". {921, 930, 857} returns "749" instead, because the 921/857
            // rule is listed earlier.
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "955";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "956";
                    }
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "980";
                    }
                }
            }
            // These are the two-integer "PM" rules, tested only after every three-integer "PM"
            // rule has failed. {910, 955} returns "027" and {910, 957} returns "028". {910, 955,
            // 957} never reaches them, because the three-integer "029" rule returns first.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "027";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 910))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "028";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "031";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "035";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "039";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "046";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "049";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "053";
                    }
                }
            }
            // 921 with 857 gives "063", and 922 with 857 gives "075". A "PM" array holding 930,
            // 921 and 857 returns "063", because that rule is listed before the 930/921 rule.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "063";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "065";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "070";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "075";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "078";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 911))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "081";
                    }
                }
            }
            // The 940 and 941 pairs are 940/915 "089", 940/955 "100", 940/957 "101", 941/957
            // "102", 941/955 "105" and 940/921 "107". {940, 957, 921} returns "101", because the
            // 957 pair is listed before the 921 pair.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "089";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "100";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "101";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "102";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "105";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "107";
                    }
                }
            }
            // These rules pair 920, 930 or 921 with 985 ("112", "113", "115"), then cover 920/857
            // "116", 930/960 "118" and 930/857 "120". {930, 985, 857} returns "113" before the
            // 930/857 rule is tried.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "112";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "113";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "115";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "116";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "118";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "120";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "323";
                    }
                }
            }
            // 455 with 930 or 931 gives "596" or "599". 455 alone reaches "019" in the one-integer
            // tier.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 455))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "596";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 455))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "599";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "602";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "659";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "660";
                    }
                }
            }
            // This grid pairs 922 or 923 with 930 or 931, giving "687" to "690". When 985 is also
            // present, the three-integer "774" to "777" rules return first.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "687";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "688";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "689";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "690";
                    }
                }
            }
            // 922 or 923 with 985 gives "772" or "773". With 955 as well, the three-integer "661"
            // or "662" rule answers instead.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "772";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "773";
                    }
                }
            }
            // 415 with 930 or 931 gives "791" or "792". 415 alone gives "790".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 415))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "791";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 415))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "792";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "823";
                    }
                }
            }
            // 924 with 930 gives "896". 924 alone gives "893".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "896";
                    }
                }
            }
            // This is the last group of two-integer "PM" rules: 941/921 "910", 913/955 "911",
            // 917/921 "912", 941/915 "913", 924/955 "915" and 912/955 "916". {941, 915} reaches
            // "913" only because no earlier "PM" pair contains both values.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "910";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 913))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "911";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "912";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "913";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "915";
                    }
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 912))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "916";
                    }
                }
            }
            // The two-integer "PS" rules open with 930/921 ("076"), 930/985 ("390") and 921/985
            // ("392"). An array holding all three of 930, 921 and 985 is answered earlier by the
            // three-integer "393" rule.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "076";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "390";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "392";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 920))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "395";
                    }
                }
            }
            // 985 with 915 gives "604". Then 915 with 955, 957 or 921 gives "617", "618" or "620".
            // {915, 985, 955} returns "604", because the 985 pair is tested first.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 985))
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "604";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "617";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "618";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "620";
                    }
                }
            }
            // The "PS" pairs here are 917/955 "634", 934/955 "637", 931/955 "639", 921/857 "646"
            // and 930/960 "650".
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "634";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "637";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "639";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 921))
                {
                    if (codes.Any((int x) => x == 857))
                    {
                        return "646";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "650";
                    }
                }
            }
            // These rules pair 922 or 923 with 930 or 931 ("696" to "699") and with 985 ("778",
            // "779"). When 985 is present along with 930 or 931, the three-integer "780" to "783"
            // rules answer first.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "696";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "697";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "698";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "699";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "778";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "779";
                    }
                }
            }
            // 415 with 930 or 931 gives "794" or "795". 415 alone gives "793".
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 415))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "794";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 415))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "795";
                    }
                }
            }
            // 923/955 gives "941", 922/955 "942", 917/957 "943", 917/921 "944" and 924/930 "945".
            // {917, 955, 957} returns "635" from the three-integer tier before "943" is tried.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "941";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "942";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 957))
                    {
                        return "943";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "944";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 924))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "945";
                    }
                }
            }
            // 980 with 930 or 931 gives "972" or "973". 980 alone gives "971".
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 980))
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "972";
                    }
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 980))
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "973";
                    }
                }
            }
            // "SA" has no three-integer rules. Its two-integer rules are 931/955 "255", 934/955
            // "286" and 930/960 "306".
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 931))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "255";
                    }
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 934))
                {
                    if (codes.Any((int x) => x == 955))
                    {
                        return "286";
                    }
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 930))
                {
                    if (codes.Any((int x) => x == 960))
                    {
                        return "306";
                    }
                }
            }
            // One-integer rules start here. Each needs only the type code and one value, so they
            // catch arrays that no tighter rule matched. For "BB", {985, 920} returns "141",
            // because 985 is tested before 920. {955} returns null, since no "BB" rule accepts 955
            // on its own.
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 985))
                {
                    return "141";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "419";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "420";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "422";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "423";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "426";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "431";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "455";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "469";
                }
            }
            if (serviceTypeCode == "BB")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "978";
                }
            }
            // The one-integer "BL" rules are 920 "551", 915 "552", 921 "554", 931 "555", 917
            // "558", 930 "563", 934 "579", 960 "591" and 924 "976". When an array holds several of
            // these values, the first in this order decides: {930, 920} returns "551".
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "551";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "552";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "554";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "555";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "558";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "563";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "579";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "591";
                }
            }
            if (serviceTypeCode == "BL")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "976";
                }
            }
            // "BP" accepts only 455, 960 and 921 on their own. {921, 455} returns "022": no "BP"
            // pair uses 455, and the 455 rule is first here.
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 455))
                {
                    return "022";
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "398";
                }
            }
            if (serviceTypeCode == "BP")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "822";
                }
            }
            // The one-integer "BS" rules test values in the same order as "BL", from 920 ("490")
            // to 924 ("977").
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "490";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "491";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "493";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "494";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "497";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "502";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "518";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "530";
                }
            }
            if (serviceTypeCode == "BS")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "977";
                }
            }
            // The one-integer "CM" rules are 920 "760", 921 "763", 922 "766", 923 "769", 455 "816"
            // and 981 "818". None of them takes 930 or 931, and no "CM" pair uses both of those.
            // So {930, 931} yields null for "CM".
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "760";
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "763";
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    return "766";
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    return "769";
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 455))
                {
                    return "816";
                }
            }
            if (serviceTypeCode == "CM")
            {
                if (codes.Any((int x) => x == 981))
                {
                    return "818";
                }
            }
            // "DM" rules exist only in this tier: 930 gives "135" and 931 gives "136". So {930,
            // 931} returns "135", and any array with neither value returns null.
            if (serviceTypeCode == "DM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "135";
                }
            }
            if (serviceTypeCode == "DM")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "136";
                }
            }
            // The one-integer "EX" rules test 986 first, so {986, 985} returns "701". 430 ("723")
            // appears in no other "EX" rule, so it decides the result only when no "EX" pair or
            // triple matched.
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 986))
                {
                    return "701";
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 985))
                {
                    return "716";
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 430))
                {
                    return "723";
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 415))
                {
                    return "796";
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "919";
                }
            }
            if (serviceTypeCode == "EX")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "921";
                }
            }
            // The one-integer "FC" tier starts here. With the flag true, 920 returns "001". The
            // result is text, so leading zeros like these survive where an integer would lose
            // them. With the flag false, 920 reaches "346" instead.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 920))
                    {
                        return "001";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 455))
                    {
                        return "020";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 921))
                    {
                        return "021";
                    }
                }
            }
            // 910 alone gives "071", and 911 alone gives "149", for both flag values.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 910))
                {
                    return "071";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 931))
                    {
                        return "073";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 911))
                {
                    return "149";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 915))
                    {
                        return "152";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 917))
                    {
                        return "159";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 930))
                    {
                        return "164";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 934))
                    {
                        return "174";
                    }
                }
            }
            // 940 alone gives "179", 941 alone gives "194", and 980 alone gives "216", with no
            // flag test.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 940))
                {
                    return "179";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 941))
                {
                    return "194";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 985))
                    {
                        return "209";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 980))
                {
                    return "216";
                }
            }
            // These flag-false one-integer rules cover 920, 915, 921, 931, 917, 922, 930 and 934,
            // returning "346" to "376". Each pairs with a flag-true rule earlier in this tier. For
            // example, 930 gives "164" when the flag is true and "361" when it is false.
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "346";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "347";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "349";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "352";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "355";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 922))
                {
                    return "358";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "361";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "376";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "453";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "462";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "464";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "587";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "594";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "821";
                }
            }
            // 924 alone returns "894" for either flag value.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "894";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "937";
                }
            }
            if (serviceTypeCode == "FC" && !isLessThanOnePound)
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "967";
                }
            }
            // With the flag true, 922 and 923 give "974" and "975". With the flag false, 922 has
            // the earlier "358" rule, but 923 has none, so "FC", false, {923} returns null.
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 922))
                    {
                        return "974";
                    }
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (isLessThanOnePound)
                {
                    if (codes.Any((int x) => x == 923))
                    {
                        return "975";
                    }
                }
            }
            // 912 alone gives "981", and 913 alone gives "982", for both flag values.
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 912))
                {
                    return "981";
                }
            }
            if (serviceTypeCode == "FC")
            {
                if (codes.Any((int x) => x == 913))
                {
                    return "982";
                }
            }
            // The one-integer "LW" rules test 985 first ("142"), then 931, 934, 930, 920, 921,
            // 922, 923 and 924. {931, 930} returns "707".
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 985))
                {
                    return "142";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "707";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "743";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "746";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "748";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "835";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 922))
                {
                    return "946";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 923))
                {
                    return "950";
                }
            }
            if (serviceTypeCode == "LW")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "979";
                }
            }
            // The one-integer "PM" rules test 455 first ("019"). An array holding several listed
            // values gets the result of whichever comes first here. For example, {930, 910} gives
            // "026", because 910 is tested before 930.
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 455))
                {
                    return "019";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 910))
                {
                    return "026";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 911))
                {
                    return "032";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "033";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "052";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "055";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "058";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "061";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "072";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 940))
                {
                    return "088";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 941))
                {
                    return "106";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "108";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 980))
                {
                    return "117";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "119";
                }
            }
            // For "PM" alone, 430 gives "123", 922 "681", 923 "682", 912 "683", 913 "684" and 415
            // "790".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 430))
                {
                    return "123";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 922))
                {
                    return "681";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 923))
                {
                    return "682";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 912))
                {
                    return "683";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 913))
                {
                    return "684";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 415))
                {
                    return "790";
                }
            }
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "820";
                }
            }
            // For "PM", 924 alone gives "893".
            if (serviceTypeCode == "PM")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "893";
                }
            }
            // The one-integer "PS" rules start with 985 ("389") and end with 980 ("971"). {930,
            // 920} returns "612", because 920 is tested before 930 and no "PS" pair or triple
            // covers those two values alone.
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 985))
                {
                    return "389";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "612";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 915))
                {
                    return "613";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 921))
                {
                    return "615";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "616";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 917))
                {
                    return "619";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "624";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "640";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "651";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 922))
                {
                    return "691";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 923))
                {
                    return "692";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 415))
                {
                    return "793";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 924))
                {
                    return "895";
                }
            }
            if (serviceTypeCode == "PS")
            {
                if (codes.Any((int x) => x == 980))
                {
                    return "971";
                }
            }
            // Every "RP" rule needs 420; 420 alone returns "023".
            if (serviceTypeCode == "RP")
            {
                if (codes.Any((int x) => x == 420))
                {
                    return "023";
                }
            }
            // This is the only "S2" rule: 920 returns "704", and any other "S2" array returns
            // null.
            if (serviceTypeCode == "S2")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "704";
                }
            }
            // The one-integer "SA" rules are 931 "248", 934 "256", 930 "265", 920 "269" and 960
            // "307". {931, 930} returns "248".
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 931))
                {
                    return "248";
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 934))
                {
                    return "256";
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 930))
                {
                    return "265";
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 920))
                {
                    return "269";
                }
            }
            if (serviceTypeCode == "SA")
            {
                if (codes.Any((int x) => x == 960))
                {
                    return "307";
                }
            }
            // This is reached when no rule matched. That happens for an unknown or differently
            // cased type code, a null type code, an empty array, or values that no rule for the
            // type accepts, such as "BP" with {924, 930}. Callers must handle a null result.
            return null;
        }
    }
}
