/*
 * Maps a base service type code plus a set of special-service names to one result code.
 * MapServiceCode first rejects a blank code, then compares the code against a fixed list of
 * literals to choose a block, and each block returns from inside itself. Within a block, rules are
 * tested top to bottom and the first rule whose names are all in the set wins, so rules that
 * combine services sit above rules for a single service. Names that no rule in the chosen block
 * tests have no effect on the result. The class holds no state, so the result depends only on the
 * two arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShippingServices
{
    /// <summary>
    /// Holds no fields and no instances are needed; the only member is static, so callers reach it
    /// through the class name and nothing persists between calls.
    /// </summary>
    internal class ServiceCodeMapper
    {
        /// <summary>
        /// Returns as soon as a rule matches, so every path yields exactly one string or throws.
        /// serviceTypeCode is compared with ==, an ordinal and case-sensitive match, so "1", " 01"
        /// or "01 " do not select the "01" block and end at the out-of-range throw. specialServices
        /// is tested only through Contains, which matches whole elements using the set's own
        /// comparer. A set holding "Delivery Confirmation Signature Required" therefore does not
        /// satisfy a test for "Delivery Confirmation". If specialServices is null, the first
        /// Contains call in a block throws NullReferenceException; "72" and "17" never touch the
        /// set.
        /// </summary>
        public static string MapServiceCode(string serviceTypeCode, HashSet<string> specialServices)
        {
            // Null, empty and whitespace-only codes all land here. They are rejected before any
            // block is chosen, so a null specialServices does not matter on this path.
            if (string.IsNullOrWhiteSpace(serviceTypeCode))
            {
                // The single string passed is the exception's parameter name, so callers catching
                // it see "Service Type Code" in ParamName. The same string is used for the
                // out-of-range exception at the end.
                throw new ArgumentNullException("Service Type Code");
            }

            // The block for "01" runs from three-service combinations, through two-service pairs,
            // to single services, and ends by returning "01" itself. Moving a rule upward changes
            // the result for every set that satisfies both it and a rule it passes over.
            if (serviceTypeCode == "01")
            {
                // Needs all three names. Because it runs first, {Shipper Release, Saturday
                // Delivery, Delivery Confirmation} gives "PN" even though the later pair rules for
                // "47", "P4" and "PG" would each also match that set.
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "PN";
                }

                // A set holding "DALSALOR Returns Exchange", "Saturday Delivery", "Delivery
                // Confirmation Adult Signature Required" and "Shipper Release" matches both this
                // rule and the next. This one is earlier, so the result is "7W" and Shipper
                // Release is dropped.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "7W";
                }

                // This rule is reached only when the "7W" rule failed. A set with DALSALOR Returns
                // Exchange, Saturday Delivery and Shipper Release but no Delivery Confirmation
                // Adult Signature Required gives "8A".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Shipper Release"))
                {
                    return "8A";
                }

                // A set holding Collect On Delivery together with DALSALOR Returns Exchange,
                // Saturday Delivery and the adult-signature name is caught by "7W" above first, so
                // "AD" needs DALSALOR Returns Exchange to be absent.
                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AD";
                }

                // The three return-label names each pair with Saturday Delivery to give the same
                // "Y0". Only one of them needs to be present, and holding several still gives
                // "Y0".
                if (specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y0";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y0";
                }

                if (specialServices.Contains("Returns Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y0";
                }

                // Returns Plus 3 Service is tested before Returns Plus 1 Service, so {Returns Plus
                // 3 Service, Returns Plus 1 Service, Saturday Delivery} gives "Y2", not "Y1".
                if (specialServices.Contains("Returns Plus 3 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y2";
                }

                if (specialServices.Contains("Returns Plus 1 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y1";
                }

                // Matching is by whole name. {Delivery Confirmation Signature Required, Saturday
                // Delivery} skips this rule and gives "58" below. {Delivery Confirmation, Delivery
                // Confirmation Adult Signature Required, Saturday Delivery} stops here with "47"
                // before the "A3" rule is reached.
                if (specialServices.Contains("Delivery Confirmation") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "47";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "58";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "A3";
                }

                // Shipper Release with Delivery Confirmation and Saturday Delivery never gets
                // here, because "PN" took it at the top. Only the two names without Saturday
                // Delivery give "P4".
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P4";
                }

                // {Shipper Release, Delivery Confirmation Adult Signature Required, Saturday
                // Delivery} does not reach this rule: the "A3" pair above matches first.
                if (specialServices.Contains("Shipper Release") && specialServices.Contains("Saturday Delivery"))
                {
                    return "PG";
                }

                // Proactive Response is only ever tested in pairs in this block, never alone.
                // Return labels with Saturday Delivery are caught earlier, so {Proactive Response,
                // Returns Print Return Label, Saturday Delivery} gives "Y0" here, while the "07"
                // block has a three-name rule that gives "Y9" for the same set.
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V3";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V3";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V3";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V3";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V3";
                }

                // These DALSALOR Returns Exchange pairs follow the three-name rules. Adult
                // signature is tested first, so {DALSALOR Returns Exchange, Delivery Confirmation
                // Adult Signature Required, Shipper Release} gives "7T", not "7Y".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "7T";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Shipper Release"))
                {
                    return "7Y";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "7P";
                }

                // Collect On Delivery with the adult-signature name gives "AC" only when Saturday
                // Delivery is absent; with it, "AD" matched earlier.
                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AC";
                }

                if (specialServices.Contains("Collect On Delivery") && specialServices.Contains("Saturday Delivery"))
                {
                    return "60";
                }

                // "DALSALOR Returns Exchange Print Return Label" is a separate label from "DALSALOR Returns
                // Exchange". A set holding only the former never satisfies the Returns Exchange
                // rules above.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y0";
                }

                // Any set that reaches this rule with this label and Saturday Delivery has already
                // returned "Y0", so "V3" here needs Saturday Delivery to be absent.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Proactive Response"))
                {
                    return "V3";
                }

                // From here on, each rule tests one name, and the first name present in this order
                // decides the result. {Returns Plus 1 Service, Delivery Confirmation} has no pair
                // rule, so it gives "09" because Returns Plus 1 Service is tested before Delivery
                // Confirmation.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "84";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "84";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "84";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "28";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "09";
                }

                // Delivery Confirmation is tested before the two signature variants, so a set
                // holding all three gives "25".
                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "25";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "24";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A2";
                }

                // Saturday Delivery alone gives "44". So does Saturday Delivery with Proactive
                // Response and no return service, since Proactive Response is never tested by
                // itself here.
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "44";
                }

                // No pair rule joins Shipper Release with Collect On Delivery, and Shipper Release
                // is tested first, so {Shipper Release, Collect On Delivery} gives "NT".
                if (specialServices.Contains("Shipper Release"))
                {
                    return "NT";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "7N";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "59";
                }

                // This label reaches a single-service result only after every other single name
                // has been ruled out, so any other recognised name in the set takes precedence.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "84";
                }

                // An empty set, or a set holding only names this block never tests, returns the
                // input code unchanged.
                return "01";
            }

            // The "02" block follows the same rule order as "01" with different results, but it
            // has no Proactive Response rules at all. {Proactive Response, Returns Print Return
            // Label} therefore gives "87" from the single-label rule.
            if (serviceTypeCode == "02")
            {
                // As in "01", the three-name rules come first, so a set matching one of them never
                // reaches the pairs below that use a subset of its names.
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "T7";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "9A";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Shipper Release"))
                {
                    return "9H";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "T6";
                }

                // Each of the three return labels paired with Saturday Delivery yields "Y3", and
                // the DALSALOR Returns Exchange Print Return Label pair further down also yields
                // "Y3".
                if (specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y3";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y3";
                }

                if (specialServices.Contains("Returns Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y3";
                }

                if (specialServices.Contains("Returns Plus 3 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y5";
                }

                if (specialServices.Contains("Returns Plus 1 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y4";
                }

                // Whole-name matching again applies: Delivery Confirmation Signature Required with
                // Saturday Delivery skips this rule and gives "T0".
                if (specialServices.Contains("Delivery Confirmation") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "PY";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "T0";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "T1";
                }

                // Without Saturday Delivery this pair gives "P6". With Saturday Delivery the "T7"
                // rule above has already returned.
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P6";
                }

                if (specialServices.Contains("Shipper Release") && specialServices.Contains("Saturday Delivery"))
                {
                    return "T3";
                }

                // Adult signature is checked before Shipper Release and Saturday Delivery for
                // DALSALOR Returns Exchange, so a set holding several of them resolves to "8Y"
                // first.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "8Y";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Shipper Release"))
                {
                    return "9G";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "8W";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AG";
                }

                if (specialServices.Contains("Collect On Delivery") && specialServices.Contains("Saturday Delivery"))
                {
                    return "T2";
                }

                // There is no Proactive Response pairing for this label in this block, unlike in
                // "01". Only Saturday Delivery changes its result from "87".
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y3";
                }

                // Single-service fallbacks use the same order as in "01". For example, {Returns
                // Plus 3 Service, Collect On Delivery} gives "52".
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "87";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "87";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "87";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "52";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "11";
                }

                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "36";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "35";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A6";
                }

                // Saturday Delivery alone gives "PW". A set holding Saturday Delivery and Shipper
                // Release would have been caught by "T3" above.
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "PW";
                }

                if (specialServices.Contains("Shipper Release"))
                {
                    return "NY";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "8T";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "70";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "87";
                }

                // Returns the input code when no rule matched, including for an empty set.
                return "02";
            }

            // The "03" block has no rule that names Saturday Delivery or Proactive Response.
            // {Saturday Delivery, Collect On Delivery} gives "72" and {Saturday Delivery} alone
            // gives "03".
            if (serviceTypeCode == "03")
            {
                // Only two-name rules are used in this block. Shipper Release with Delivery
                // Confirmation comes first, so a set holding those two plus Collect On Delivery
                // and adult signature gives "P9".
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P9";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "9W";
                }

                // Here DALSALOR Returns Exchange with Shipper Release has its own result. In the
                // "12" block the same pair falls through to the Shipper Release single and gives
                // "P1".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Shipper Release"))
                {
                    return "9Y";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AJ";
                }

                // All three return-label names give "90". The same string is also returned for
                // DALSALOR Returns Flexible Access and DALSALOR Returns Exchange Print Return
                // Label further down.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "90";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "90";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "90";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "26";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "78";
                }

                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "43";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "42";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A8";
                }

                // Shipper Release alone is tested after the delivery-confirmation singles, so
                // {Shipper Release, Delivery Confirmation Signature Required} gives "42".
                if (specialServices.Contains("Shipper Release"))
                {
                    return "P2";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "9T";
                }

                // "DALSALOR Returns Flexible Access" is tested only in this block and shares "90" with
                // the return labels. For every other base code it matches nothing.
                if (specialServices.Contains("DALSALOR Returns Flexible Access"))
                {
                    return "90";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "72";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "90";
                }

                // Returns the input code when nothing matched.
                return "03";
            }

            // The "07" block adds three-name Proactive Response rules, Pack and Collect names and
            // Import Control names. It never tests plain Delivery Confirmation, Shipper Release or
            // Collect On Delivery, so {Delivery Confirmation} gives "66". Its default is "66", not
            // the input code.
            if (serviceTypeCode == "07")
            {
                // Each return service listed with both Proactive Response and Saturday Delivery
                // gives "Y9". These five rules sit above the Saturday return-label pairs so that
                // they take precedence over "Y6", "Y7" and "Y8".
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y9";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y9";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y9";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y9";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y9";
                }

                // Needs all three names. Without Saturday Delivery the pair rule below gives "CQ",
                // and without adult signature the pair below gives "AZ".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "CS";
                }

                // Reached when Proactive Response is absent or no Y9 rule matched; the three
                // return labels share "Y6" with Saturday Delivery.
                if (specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Returns Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Returns Plus 3 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y8";
                }

                if (specialServices.Contains("Returns Plus 1 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y7";
                }

                // The order of the two names inside the && does not change the outcome. A set
                // holding Saturday Delivery and both signature variants gives "D6", because the
                // plain signature rule is tested first.
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "D6";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "D7";
                }

                // Proactive Response with a return service but without Saturday Delivery gives
                // "V4". Proactive Response alone is not tested.
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V4";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V4";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V4";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V4";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V4";
                }

                // {DALSALOR Returns Exchange, Delivery Confirmation Adult Signature Required}
                // gives "CQ". Adding Saturday Delivery turns it into "CS" above.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "CQ";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") && specialServices.Contains("Saturday Delivery"))
                {
                    return "AZ";
                }

                // Pack and Collect RS1 is tested before RS3, so a set with both and Saturday
                // Delivery gives "5Y".
                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "5Y";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "6A";
                }

                // With Saturday Delivery, the Import Control names reuse the return-label results:
                // the three label variants give "Y6", Three Attempts gives "Y8" and One Attempt
                // gives "Y7". A set holding both a return label and an Import Control name with
                // Saturday Delivery resolves through the return-label rule first.
                if (specialServices.Contains("Import Control Print Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Import Control Print and Mail Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Import Control Electronic Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y6";
                }

                if (specialServices.Contains("Import Control Three Attempts") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y8";
                }

                if (specialServices.Contains("Import Control One Attempt") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "Y7";
                }

                // Single return labels give "85", the same result as the single Import Control
                // label names and DALSALOR Returns Exchange Print Return Label below.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "92";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "96";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "D3";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "D4";
                }

                // Saturday Delivery alone gives "69", and it is tested before the remaining
                // singles. {Saturday Delivery, DALSALOR Returns Exchange Print Return Label}
                // therefore gives "69", because this block has no Saturday pair for that label.
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "69";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "AS";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1"))
                {
                    return "5T";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3"))
                {
                    return "5W";
                }

                // Import Control singles reach here only when no return-label or return-count name
                // is in the set, since those are tested earlier.
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "85";
                }

                if (specialServices.Contains("Import Control Three Attempts"))
                {
                    return "92";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "96";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "85";
                }

                // The fallback for "07" is "66", so callers cannot rely on getting the input code
                // back.
                return "66";
            }

            // The "08" block tests no Saturday Delivery, Proactive Response, plain Delivery
            // Confirmation, Shipper Release or Collect On Delivery. Its only combined rule is
            // DALSALOR Returns Exchange with adult signature, and every other rule tests one name.
            if (serviceTypeCode == "08")
            {
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DX";
                }

                // Return labels give "88", Returns Plus 3 Service "94" and Returns Plus 1 Service
                // "98". The Import Control names below return the same three strings.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "94";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "98";
                }

                // Delivery Confirmation Signature Required is checked before the adult variant, so
                // a set holding both gives "DG".
                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "DG";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DH";
                }

                // DALSALOR Returns Exchange alone gives "DW" only after all return and signature
                // names are absent. With adult signature it was caught by "DX" above.
                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "DW";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1"))
                {
                    return "6N";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3"))
                {
                    return "6P";
                }

                // Import Control names are tested after the Pack and Collect names, so {DALSALOR
                // Returns Pack and Collect RS1, Import Control Print Label} gives "6N".
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Three Attempts"))
                {
                    return "94";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "98";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "88";
                }

                // The default result is "67".
                return "67";
            }

            // The "11" block has the same rule order and the same untested names as "08", with its
            // own results and a default of "68".
            if (serviceTypeCode == "11")
            {
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DZ";
                }

                // Return labels give "91", Returns Plus 3 Service "95" and Returns Plus 1 Service
                // "99".
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "91";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "91";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "91";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "95";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "99";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "DK";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DL";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "DY";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1"))
                {
                    return "6T";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3"))
                {
                    return "6W";
                }

                // Here the Import Control names return "88", "94" and "98", the same strings the
                // "08" block returns for them, and not the "91", "95" and "99" this block gives
                // for return services.
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "88";
                }

                if (specialServices.Contains("Import Control Three Attempts"))
                {
                    return "94";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "98";
                }

                // DALSALOR Returns Exchange Print Return Label gives "91", matching this block's
                // return labels rather than its Import Control labels.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "91";
                }

                // The default result is "68".
                return "68";
            }

            // The "12" block has the same shape as "03", minus DALSALOR Returns Flexible Access
            // and the DALSALOR Returns Exchange with Shipper Release pair. It never tests Saturday
            // Delivery or Proactive Response.
            if (serviceTypeCode == "12")
            {
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P8";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "9P";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AH";
                }

                // All three return labels give "89", as does DALSALOR Returns Exchange Print
                // Return Label at the end of the block.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "89";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "89";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "89";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "50";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "16";
                }

                // Delivery Confirmation is tested before its signature variants. {Delivery
                // Confirmation, Delivery Confirmation Adult Signature Required} gives "40", not
                // "A7".
                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "40";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "39";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A7";
                }

                // Because no pair rule covers it, {DALSALOR Returns Exchange, Shipper Release}
                // gives "P1" here: the Shipper Release single is tested before the DALSALOR
                // Returns Exchange single.
                if (specialServices.Contains("Shipper Release"))
                {
                    return "P1";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "9N";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "71";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "89";
                }

                // Returns the input code when nothing matched.
                return "12";
            }

            // Only Delivery Confirmation variants, Shipper Release, DALSALOR Returns Exchange and
            // Collect On Delivery are recognised here. Return labels, Saturday Delivery and Import
            // Control extras all fall through to "13".
            if (serviceTypeCode == "13")
            {
                // Three pair rules come first, then the singles. {Shipper Release, Collect On
                // Delivery, Delivery Confirmation} gives "P5" because this rule is tested before
                // any Collect On Delivery rule.
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P5";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "8H";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AE";
                }

                // Delivery Confirmation precedes both signature variants, so a set holding all
                // three gives "30".
                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "30";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "29";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A4";
                }

                if (specialServices.Contains("Shipper Release"))
                {
                    return "NW";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "8G";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "62";
                }

                // Returns the input code, including for an empty set.
                return "13";
            }

            // The "14" block tests return services only together with Proactive Response, and
            // never tests plain Delivery Confirmation or the plain signature variant. {Returns
            // Print Return Label} and {Delivery Confirmation} both give "15". Its default is "15",
            // not the input code.
            if (serviceTypeCode == "14")
            {
                // The three-name rules for DALSALOR Returns Exchange and Collect On Delivery sit
                // above the plain Saturday with adult-signature pair. Otherwise "A1" would take
                // every set that also holds adult signature and Saturday Delivery.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "7H";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AA";
                }

                // {Saturday Delivery, Delivery Confirmation Adult Signature Required, Shipper
                // Release} gives "A1" because this pair is tested before the Shipper Release pair.
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A1";
                }

                // {Saturday Delivery, Delivery Confirmation Signature Required, Shipper Release}
                // reaches this rule and gives "PA", since the plain signature variant is not
                // tested anywhere in this block.
                if (specialServices.Contains("Shipper Release") && specialServices.Contains("Saturday Delivery"))
                {
                    return "PA";
                }

                // Each return service with Proactive Response gives "V2". These rules come before
                // the DALSALOR Returns Exchange and Collect On Delivery pairs, so {Proactive
                // Response, Returns Plus 1 Service, Collect On Delivery} gives "V2".
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V2";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V2";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V2";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V2";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V2";
                }

                // Without Saturday Delivery, DALSALOR Returns Exchange with adult signature gives
                // "7A". With Saturday Delivery, "7H" above had already returned.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "7A";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") && specialServices.Contains("Saturday Delivery"))
                {
                    return "7G";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A9";
                }

                if (specialServices.Contains("Collect On Delivery") && specialServices.Contains("Saturday Delivery"))
                {
                    return "33";
                }

                // With Saturday Delivery this label gives "WT" and with Proactive Response "V2".
                // With both names present, "WT" wins because it is tested first.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "WT";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Proactive Response"))
                {
                    return "V2";
                }

                // Adult signature alone gives "A0" and is tested before Saturday Delivery alone. A
                // set with both names never reaches here, because "A1" took it.
                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A0";
                }

                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "41";
                }

                if (specialServices.Contains("Shipper Release"))
                {
                    return "NP";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "6Y";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "32";
                }

                // The label alone gives "V1", the same leading letter as the Proactive Response
                // results but a separate string.
                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "V1";
                }

                // The fallback for "14" is "15", so an unmatched set does not echo the input code.
                return "15";
            }

            // The "54" block has no rule for Shipper Release, Collect On Delivery or plain
            // Delivery Confirmation. It places return-service singles before Saturday Delivery
            // alone, so {Saturday Delivery, Returns Print Return Label} gives "AK", not "34".
            if (serviceTypeCode == "54")
            {
                // Needs all three names. Dropping Saturday Delivery leaves the "N5" pair, and
                // dropping adult signature leaves "N4".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "P3";
                }

                // Saturday Delivery with the plain signature variant is tested before the adult
                // variant, so a set holding both variants and Saturday Delivery gives "G4".
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "G4";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "G8";
                }

                // Proactive Response with any return service gives "V5", and the same result comes
                // from DALSALOR Returns Exchange Print Return Label with Proactive Response
                // further down.
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V5";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V5";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V5";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V5";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V5";
                }

                // These pairs come after the Proactive Response rules, so {DALSALOR Returns
                // Exchange, Proactive Response, Returns Plus 3 Service} gives "V5".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "N5";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") && specialServices.Contains("Saturday Delivery"))
                {
                    return "N4";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Proactive Response"))
                {
                    return "V5";
                }

                // Singles follow the same result grouping as other blocks: return labels give
                // "AK", Returns Plus 3 Service "AL", Returns Plus 1 Service "AM". The Import
                // Control names below reuse these three strings.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "AL";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "AM";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "G1";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "G5";
                }

                // Saturday Delivery alone gives "34". It is tested before DALSALOR Returns
                // Exchange alone, but any set holding both names was already caught by "N4".
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "34";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "HP";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1"))
                {
                    return "5N";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3"))
                {
                    return "5P";
                }

                // Import Control names are tested after the Pack and Collect names, so a set
                // holding both kinds resolves to "5N" or "5P".
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "AK";
                }

                if (specialServices.Contains("Import Control Three Attempts"))
                {
                    return "AL";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "AM";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "AK";
                }

                // Returns the input code when nothing matched.
                return "54";
            }

            // The "59" block mirrors "13": delivery-confirmation variants, Shipper Release,
            // DALSALOR Returns Exchange and Collect On Delivery are the only names tested. Return
            // services and Saturday Delivery do not change the result.
            if (serviceTypeCode == "59")
            {
                // Shipper Release with Delivery Confirmation is tested before the adult-signature
                // pairs. A set holding Shipper Release, Delivery Confirmation, DALSALOR Returns
                // Exchange and adult signature gives "P7".
                if (specialServices.Contains("Shipper Release") &&
                    specialServices.Contains("Delivery Confirmation"))
                {
                    return "P7";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "8P";
                }

                if (specialServices.Contains("Collect On Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "AF";
                }

                // Plain Delivery Confirmation is tested first of the three variants, so a set
                // holding all of them gives "18".
                if (specialServices.Contains("Delivery Confirmation"))
                {
                    return "18";
                }

                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "19";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "A5";
                }

                if (specialServices.Contains("Shipper Release"))
                {
                    return "P0";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "8N";
                }

                if (specialServices.Contains("Collect On Delivery"))
                {
                    return "65";
                }

                // The fallback here is "07", a string that is also an accepted input code for a
                // different block. The result is returned as is and is not mapped again.
                return "07";
            }

            // The "64" block has no single rule for Returns Plus 3 Service, Returns Plus 1
            // Service, Saturday Delivery or any delivery-confirmation name. Sets holding only
            // those names end at the empty-string default.
            if (serviceTypeCode == "64")
            {
                // Each return service with both Proactive Response and Saturday Delivery gives
                // "YG". These rules precede the Saturday label pairs and the plain Proactive
                // Response pairs.
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YG";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YG";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YG";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YG";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YG";
                }

                // Needs all three names. Without Saturday Delivery the pair below gives "T4", and
                // without adult signature it gives "T5".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "AQ";
                }

                // Only the electronic and print-and-mail labels are paired with Saturday Delivery
                // here. {Returns Print Return Label, Saturday Delivery} skips to the single-label
                // rule and gives "V7".
                if (specialServices.Contains("Returns Electronic Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YA";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YA";
                }

                // Proactive Response with any return service, without Saturday Delivery, gives
                // "V8". Returns Plus 3 Service and Returns Plus 1 Service give a non-empty result
                // only through these Proactive Response rules.
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V8";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V8";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V8";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V8";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V8";
                }

                // These DALSALOR Returns Exchange pairs come after the Proactive Response rules,
                // so a set holding Proactive Response and a return label as well gives "V8".
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "T4";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange") && specialServices.Contains("Saturday Delivery"))
                {
                    return "T5";
                }

                // Import Control labels paired with Saturday Delivery give "YA", the same result
                // as the electronic and print-and-mail return labels with Saturday Delivery.
                if (specialServices.Contains("Import Control Print Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YA";
                }

                if (specialServices.Contains("Import Control Print and Mail Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YA";
                }

                if (specialServices.Contains("Import Control Electronic Label") &&
                    specialServices.Contains("Saturday Delivery"))
                {
                    return "YA";
                }

                // Each return label alone gives "V7", and so does each Import Control label alone.
                // Import Control Three Attempts and Import Control One Attempt are not tested
                // anywhere in this block.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V7";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V7";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "V7";
                }

                // DALSALOR Returns Exchange alone gives "PH". It is tested before the Import
                // Control singles, so a set with both gives "PH".
                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "PH";
                }

                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "V7";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "V7";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "V7";
                }

                // Unlike the other blocks, "64" returns an empty string rather than a code when no
                // rule matched, so callers see "" for an empty set.
                return "";
            }

            // The "65" block never tests Saturday Delivery, Shipper Release, Collect On Delivery
            // or plain Delivery Confirmation. Its default is "04".
            if (serviceTypeCode == "65")
            {
                // Proactive Response with any return service gives "V6", and these rules come
                // before DALSALOR Returns Exchange with adult signature. {Proactive Response,
                // Returns Plus 1 Service, DALSALOR Returns Exchange, Delivery Confirmation Adult
                // Signature Required} therefore gives "V6".
                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "V6";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "V6";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Print Return Label"))
                {
                    return "V6";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "V6";
                }

                if (specialServices.Contains("Proactive Response") &&
                    specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "V6";
                }

                // DALSALOR Returns Exchange with adult signature gives "DV". Alone it falls to
                // "DS" below, after return services and signatures have been ruled out.
                if (specialServices.Contains("DALSALOR Returns Exchange") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DV";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label") &&
                    specialServices.Contains("Proactive Response"))
                {
                    return "V6";
                }

                // Return labels give "86", Returns Plus 3 Service "93" and Returns Plus 1 Service
                // "97". The Import Control names below reuse the same three strings.
                if (specialServices.Contains("Returns Electronic Return Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Returns Print and Mail Return Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Returns Print Return Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Returns Plus 3 Service"))
                {
                    return "93";
                }

                if (specialServices.Contains("Returns Plus 1 Service"))
                {
                    return "97";
                }

                // The plain signature variant is tested before the adult one, so a set holding
                // both gives "D9".
                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "D9";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "DA";
                }

                // Tested after the return services and signatures, so {DALSALOR Returns Exchange,
                // Returns Print Return Label} gives "86".
                if (specialServices.Contains("DALSALOR Returns Exchange"))
                {
                    return "DS";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS1"))
                {
                    return "6G";
                }

                if (specialServices.Contains("DALSALOR Returns Pack and Collect RS3"))
                {
                    return "6H";
                }

                // Import Control names come after Pack and Collect, so {DALSALOR Returns Pack and
                // Collect RS3, Import Control One Attempt} gives "6H".
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "86";
                }

                if (specialServices.Contains("Import Control Three Attempts"))
                {
                    return "93";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "97";
                }

                if (specialServices.Contains("DALSALOR Returns Exchange Print Return Label"))
                {
                    return "86";
                }

                // The fallback for "65" is "04", not the input code.
                return "04";
            }

            // The "71" block tests only Saturday Delivery, the two signature variants and Import
            // Control names. Import Control Three Attempts is never tested here, and the default
            // is "EQ".
            if (serviceTypeCode == "71")
            {
                // Saturday Delivery with a signature variant is checked before Saturday Delivery
                // with an Import Control name. {Saturday Delivery, Delivery Confirmation Signature
                // Required, Import Control One Attempt} gives "EW".
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "EW";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "EX";
                }

                // Only One Attempt and the print label are paired with Saturday Delivery.
                // {Saturday Delivery, Import Control Electronic Label} misses both pairs and gives
                // "ER".
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Import Control One Attempt"))
                {
                    return "F0";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Import Control Print Label"))
                {
                    return "EY";
                }

                // Saturday Delivery alone is tested before every other single name. Any set
                // holding Saturday Delivery that reaches this rule gives "ER", whatever Import
                // Control label it also holds.
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "ER";
                }

                // Reached only without Saturday Delivery. The plain signature variant is tested
                // first, so a set with both variants gives "ES".
                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "ES";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "ET";
                }

                // All three Import Control label names give "EV". They are tested before One
                // Attempt, so {Import Control Print Label, Import Control One Attempt} gives "EV".
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "EV";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "EV";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "EV";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "EZ";
                }

                // Returned for an empty set or for names this block never tests, such as Returns
                // Print Return Label.
                return "EQ";
            }

            // The "96" block tests the same names as "71" with its own results and a default of
            // "E1". Import Control Three Attempts is not tested here either.
            if (serviceTypeCode == "96")
            {
                // These four Saturday pairs are tested in the same order as in "71". A set holding
                // Saturday Delivery and both signature variants gives "E6".
                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "E6";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "E7";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Import Control One Attempt"))
                {
                    return "EA";
                }

                if (specialServices.Contains("Saturday Delivery") &&
                    specialServices.Contains("Import Control Print Label"))
                {
                    return "E8";
                }

                // The singles are ordered differently from "71", with the signature variants
                // before Saturday Delivery. Every set holding Saturday Delivery and a signature
                // variant was already caught by the pair rules, so this order gives the same
                // results as the "71" order would.
                if (specialServices.Contains("Delivery Confirmation Signature Required"))
                {
                    return "E3";
                }

                if (specialServices.Contains("Delivery Confirmation Adult Signature Required"))
                {
                    return "E4";
                }

                // Saturday Delivery alone gives "E2". So does Saturday Delivery with Import
                // Control Electronic Label or Print and Mail Label, since only the print label and
                // One Attempt have Saturday pairs.
                if (specialServices.Contains("Saturday Delivery"))
                {
                    return "E2";
                }

                // All three Import Control label names give "E5". They are tested before One
                // Attempt, so a set holding a label and One Attempt without Saturday Delivery
                // gives "E5".
                if (specialServices.Contains("Import Control Print Label"))
                {
                    return "E5";
                }

                if (specialServices.Contains("Import Control Print and Mail Label"))
                {
                    return "E5";
                }

                if (specialServices.Contains("Import Control Electronic Label"))
                {
                    return "E5";
                }

                if (specialServices.Contains("Import Control One Attempt"))
                {
                    return "E9";
                }

                // Returned for an empty set or when only untested names are present.
                return "E1";
            }

            // "72" and "17" return fixed results without reading specialServices. On these codes a
            // null set does not throw.
            if (serviceTypeCode == "72")
            {
                return "FC";
            }

            if (serviceTypeCode == "17")
            {
                return "FD";
            }

            // Any non-blank code that matched none of the literals above ends here, for example
            // "1", "05" or a code with surrounding spaces. The exception's parameter name is
            // "Service Type Code".
            throw new ArgumentOutOfRangeException("Service Type Code");
        }
    }
}
