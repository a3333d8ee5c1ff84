/*
 * Exposes one record's values as typed properties. Most members read a single field through
 * cRd.cUo, keyed by a cAk member, and return it as a string, as a decimal via czy.czE, or parsed
 * to an int or DateTime. Charge properties return a cOL cost/payment pair and carry a cOR label.
 * Each pair comes from a coded entry found with cRd.cUq and read with cRd.cUr when one exists, and
 * from fixed cAk fields otherwise. Nothing is cached: every access re-reads through cRd and, for
 * charges, builds a new cOL.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cyZ
{
    /// <summary>
    /// Every getter below reads through cRd on each access, so a caller that reads a property twice
    /// gets two independent lookups and two separate cOL instances.
    /// </summary>
    internal class cMt : cQW
    {
        public override void cAb(string transaction) => base.cAb(transaction);
        /// <summary>
        /// Joins cMx and cMD with string concatenation; in C# a null operand acts as empty here, so
        /// a missing half yields just the other half, and both missing yields an empty string
        /// rather than null.
        /// </summary>
        public string cMv => cMx + cMD;
        public string cMx => cRd.cUo(cAk.cCc);
        public string cMz => cRd.cUo(cAk.cCb);
        /// <summary>
        /// True only when the cEe field is exactly "92" under ordinal string equality; null, empty,
        /// padded or any other value gives false.
        /// </summary>
        public bool cMB => cRd.cUo(cAk.cEe) == "92";
        public string cMD => cRd.cUo(cAk.cCj);
        /// <summary>
        /// Falls back in a fixed order: the cAJ field when it is non-empty, then a slice of the cCT
        /// field, then null.
        /// </summary>
        public string cMF
        {
            get
            {
                string tracking = cRd.cUo(cAk.cAJ);
                if (!string.IsNullOrEmpty(tracking))
                    return tracking;

                // The slice is taken only when cCT is exactly 32 characters long; it is the 12
                // characters at indexes 16 through 27, so indexes 0–15 and 28–31 are dropped. A
                // 31- or 33-character value skips this step and the getter returns null.
                var licensePlateNumber = cRd.cUo(cAk.cCT);
                if (!string.IsNullOrEmpty(licensePlateNumber) && licensePlateNumber.Length == 32)
                    return licensePlateNumber.Substring(16, 12);

                return null;
            }
        }
        public string cMH => cRd.cUo(cAk.cCP);
        public string buY => cRd.cUo(cAk.cHf);
        public string cMJ => cRd.cUo(cAk.cDe);
        public string VZ => cRd.cUo(cAk.cAK);
        /// <summary>
        /// Keeps only items whose cKp is non-null and at least 1, then projects each to its zM
        /// value. The ?. means a null result from cRd.cUp makes this property null rather than an
        /// empty sequence. Where and Select are deferred, so each enumeration runs the filter again
        /// over whatever cUp returned for that access.
        /// </summary>
        public IEnumerable<string> cML => cRd.cUp(cAk.cAK)?.Where(x => x.cKp != null && x.cKp >= 1).Select(x => x.zM);
        public string cMN => cRd.cUo(cAk.cAL);
        public string cMP => cRd.cUo(cAk.cCO);
        public string cMR => cRd.cUo(cAk.cBl);
        /// <summary>
        /// Builds a 17-character value from the sequence-specific cBl field: its first 16
        /// characters followed by the single character at index 31.
        /// </summary>
        public string cOK(int? sequence)
        {
            string licensePlateNumber = cRd.cUo(cAk.cBl, sequence);
            // Values shorter than 32 characters, including null and empty, give string.Empty
            // rather than null. Longer values are accepted, and index 31 is then the 32nd
            // character, not the last one.
            if (string.IsNullOrEmpty(licensePlateNumber) || licensePlateNumber.Length < 32)
                return string.Empty;
            // Example: for a 40-character value, the result is characters 0–15 plus character 31;
            // characters 16–30 and 32–39 are discarded.
            return licensePlateNumber.Substring(0, 16) + licensePlateNumber.Substring(31, 1);
        }
        public string cMT => cRd.cUo(cAk.cBG);
        public string ij => cRd.cUo(cAk.cDr);
        public string cMV => cRd.cUo(cAk.cDs);
        public string cMX => cRd.cUo(cAk.cAN);
        /// <summary>
        /// cMZ and cNb read the same cFj and cAP fields that cOH later pairs as cost and payment.
        /// </summary>
        public decimal cMZ => czy.czE(cRd.cUo(cAk.cFj));
        public decimal cNb => czy.czE(cRd.cUo(cAk.cAP));
        public decimal cNd => czy.czE(cRd.cUo(cAk.cAR));
        public string cNf => cRd.cUo(cAk.cCf);
        public string cNh => cRd.cUo(cAk.cCg);
        /// <summary>
        /// Prefers a date parsed from the cCi field. DateTime.TryParse uses the current culture, so
        /// the same text can parse differently on machines with different regional settings.
        /// </summary>
        public DateTime? cNj
        {
            get
            {
                DateTime sda;
                // When parsing fails, the date is today at local midnight plus cNl days. Example:
                // an unparsable cCi and a cHN of "3" give three days after today; a cHN of "-1"
                // gives yesterday. With no usable cNl the result is null.
                if (!DateTime.TryParse(cRd.cUo(cAk.cCi), out sda))
                {
                    // provide legacy support for use of the number of calendar days from today
                    if (cNl != null)
                        return DateTime.Today.AddDays(Convert.ToDouble(cNl.Value));
                    else
                        return null;
                }
                return sda;
            }
        }

        /// <summary>
        /// Parses the cHN field as an int. Empty, non-numeric or out-of-range text (beyond Int32
        /// limits) makes TryParse fail, which returns null rather than throwing.
        /// </summary>
        public int? cNl
        {
            get
            {
                int attr;
                if (!Int32.TryParse(cRd.cUo(cAk.cHN), out attr))
                    return null;
                return attr;
            }
        }
        /// <summary>
        /// Applies the same 16-plus-index-31 rule as cOK, but to the unsequenced cCT field read
        /// through cNp. cNp is evaluated up to three times in this one expression, each time
        /// through a fresh cRd lookup.
        /// </summary>
        public string cNn => !string.IsNullOrEmpty(cNp) && cNp.Length >= 32 ? cNp.Substring(0, 16) + cNp.Substring(31, 1) : string.Empty;
        public string cNp => cRd.cUo(cAk.cCT);
        public string cNr => cRd.cUo(cAk.cCU);
        public string cNt => cRd.cUo(cAk.cCY);
        public string cNv => cRd.cUo(cAk.cDh);
        public string cNx => cRd.cUo(cAk.cEF);
        public string cNz => cRd.cUo(cAk.cHR);
        public string cNB => cRd.cUo(cAk.cHS);
        public string cND => cRd.cUo(cAk.cHU);

        // Service Charges information
        [cOR("Fuel Surcharge")]
        public cOL cNF => cRd.cUq(1947, 490)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 490)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 490)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFs)),
                    aC = czy.czE(cRd.cUo(cAk.cEI)),
                };
        /// <summary>
        /// Follows the same shape as the fuel surcharge above and most charges after it. When
        /// cRd.cUq(1947, code) is true, cost comes from cRd.cUr(1945, 1946, code) and payment from
        /// cRd.cUr(1947, 1948, code). Otherwise both come from two fixed cAk fields. Only the code
        /// and the fallback fields differ between these properties.
        /// </summary>
        [cOR("Insurance")]
        public cOL cNH => cRd.cUq(1947, 100)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 100)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 100)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFu)),
                    aC = czy.czE(cRd.cUo(cAk.cCm)),
                };
        [cOR("Saturday Pickup")]
        public cOL cNJ => cRd.cUq(1947, 410)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 410)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 410)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFn)),
                    aC = czy.czE(cRd.cUo(cAk.cCo)),
                };
        [cOR("Saturday Delivery")]
        public cOL cNL => cRd.cUq(1947, 400)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 400)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 400)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFk)),
                    aC = czy.czE(cRd.cUo(cAk.cCp)),
                };
        [cOR("Collect On Delivery")]
        public cOL cNN => cRd.cUq(1947, 160)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 160)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 160)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFq)),
                    aC = czy.czE(cRd.cUo(cAk.cCs)),
                };
        /// <summary>
        /// Tries several codes in a fixed priority order and returns the first that cRd.cUq reports
        /// present. The order is not numeric, so if both 503 and 501 are present, 503 wins because
        /// it is checked earlier.
        /// </summary>
        [cOR("Delivery Area Surcharge")]
        public cOL cNP
        {
            get
            {
                // Each check is a separate cRd.cUq call, so a record matching none of the codes
                // costs fifteen lookups before reaching the fixed-field fallback.
                if (cRd.cUq(1947, 500))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 500)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 500)),
                    };
                if (cRd.cUq(1947, 512))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 512)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 512)),
                    };
                if (cRd.cUq(1947, 503))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 503)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 503)),
                    };
                if (cRd.cUq(1947, 508))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 508)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 508)),
                    };
                if (cRd.cUq(1947, 501))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 501)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 501)),
                    };
                if (cRd.cUq(1947, 511))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 511)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 511)),
                    };
                if (cRd.cUq(1947, 502))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 502)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 502)),
                    };
                if (cRd.cUq(1947, 507))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 507)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 507)),
                    };
                if (cRd.cUq(1947, 513))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 513)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 513)),
                    };
                if (cRd.cUq(1947, 504))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 504)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 504)),
                    };
                if (cRd.cUq(1947, 509))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 509)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 509)),
                    };
                if (cRd.cUq(1947, 514))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 514)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 514)),
                    };
                if (cRd.cUq(1947, 505))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 505)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 505)),
                    };
                if (cRd.cUq(1947, 510))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 510)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 510)),
                    };
                if (cRd.cUq(1947, 506))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 506)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 506)),
                    };

                // Reached only when none of the listed codes matched; cost then comes from cFt and
                // payment from cCZ.
                return new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFt)),
                    aC = czy.czE(cRd.cUo(cAk.cCZ)),
                };
            }
        }
        [cOR("Delivery Area Surcharge - ODA")]
        public cOL cNR => cRd.cUq(1947, 450)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 450)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 450)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFa)),
                    aC = czy.czE(cRd.cUo(cAk.cCn)),
                };
        [cOR("Inside Pickup")]
        public cOL cNT => cRd.cUq(1947, 460)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 460)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 460)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFo)),
                    aC = czy.czE(cRd.cUo(cAk.cCK)),
                };
        [cOR("Inside Delivery")]
        public cOL cNV => cRd.cUq(1947, 470)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 470)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 470)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFp)),
                    aC = czy.czE(cRd.cUo(cAk.cCL)),
                };
        [cOR("Priority Alert")]
        public cOL cNX => cRd.cUq(1947, 420)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 420)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 420)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFm)),
                    aC = czy.czE(cRd.cUo(cAk.cEw)),
                };
        /// <summary>
        /// Uses the coded entry for 140 when present. Otherwise cost is the combination of the cIa
        /// and cFl amounts through czy.czT, while payment comes from cCr alone.
        /// </summary>
        [cOR("Residential Delivery")]
        public cOL cNZ
        {
            get
            {
                if (cRd.cUq(1947, 140))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 140)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 140)),
                    };
                else
                    return new cOL
                    {
                        cOP = czy.czT(czy.czE(cRd.cUo(cAk.cIa)), czy.czE(cRd.cUo(cAk.cFl))),
                        aC = czy.czE(cRd.cUo(cAk.cCr)),
                    };
            }
        }
        [cOR("Signature Required")]
        public cOL cOb => cRd.cUq(1947, 350)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 350)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 350)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHc)),
                    aC = czy.czE(cRd.cUo(cAk.cHb)),
                };
        /// <summary>
        /// In the fallback branch, cost and payment are read from the same cHv field, so the
        /// returned pair always has equal cOP and aC there. The next property does the same with
        /// cHw.
        /// </summary>
        [cOR("Auto Proof of Delivery")]
        public cOL cOd => cRd.cUq(1947, 320)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 320)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 320)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHv)),
                    aC = czy.czE(cRd.cUo(cAk.cHv)),
                };
        [cOR("Acknowledgment of Delivery")]
        public cOL cOf => cRd.cUq(1947, 300)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 300)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 300)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHw)),
                    aC = czy.czE(cRd.cUo(cAk.cHw)),
                };
        [cOR("Date Certain Home Delivery")]
        public cOL cOh => cRd.cUq(1947, 330)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 330)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 330)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHY)),
                    aC = czy.czE(cRd.cUo(cAk.cHH)),
                };
        [cOR("Evening Home Delivery")]
        public cOL cOj => cRd.cUq(1947, 340)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 340)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 340)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHX)),
                    aC = czy.czE(cRd.cUo(cAk.cHJ)),
                };
        [cOR("Appointment Home Delivery")]
        public cOL cOl => cRd.cUq(1947, 310)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 310)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 310)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHZ)),
                    aC = czy.czE(cRd.cUo(cAk.cHI)),
                };
        [cOR("Non-Machinable Charge")]
        public cOL cOn => cRd.cUq(1947, 720)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 720)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 720)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHi)),
                    aC = czy.czE(cRd.cUo(cAk.cHj)),
                };
        /// <summary>
        /// Checks codes 221, 222 and 223 in that order and takes the first present. There are no
        /// fixed cAk fields to fall back on, so when none is present the pair is zero and zero, and
        /// cOP then reports 0.
        /// </summary>
        [cOR("Additional Handling")]
        public cOL cOp
        {
            get
            {
                // If more than one of these codes is present, only the earliest in the order is
                // reported; the others are ignored.
                if (cRd.cUq(1947, 221))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 221)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 221)),
                    };
                else if (cRd.cUq(1947, 222))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 222)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 222)),
                    };
                else if (cRd.cUq(1947, 223))
                    return new cOL
                    {
                        cOP = czy.czE(cRd.cUr(1945, 1946, 223)),
                        aC = czy.czE(cRd.cUr(1947, 1948, 223)),
                    };
                else
                    return new cOL
                    {
                        cOP = 0,
                        aC = 0,
                    };
            }
        }
        [cOR("Nonstandard Container")]
        public cOL cOr => cRd.cUq(1947, 220)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 220)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 220)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cHW)),
                    aC = czy.czE(cRd.cUo(cAk.cHx)),
                };
        [cOR("Oversize Charge")]
        public cOL cOt => cRd.cUq(1947, 260)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 260)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 260)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFP)),
                    aC = czy.czE(cRd.cUo(cAk.cFO)),
                };
        [cOR("Hazardous Materials")]
        public cOL cOv => cRd.cUq(1947, 120)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 120)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 120)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cFw)),
                    aC = czy.czE(cRd.cUo(cAk.cCq)),
                };
        [cOR("Dry Ice")]
        public cOL cOx => cRd.cUq(1947, 680)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 680)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 680)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cIj)),
                    aC = czy.czE(cRd.cUo(cAk.cIi)),
                };
        [cOR("Peak Additional Handling Surcharge")]
        public cOL cOz => cRd.cUq(1947, 865)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 865)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 865)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cJd)),
                    aC = czy.czE(cRd.cUo(cAk.cJc)),
                };
        [cOR("Peak Oversize Charge")]
        public cOL cOB => cRd.cUq(1947, 870)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 870)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 870)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cJf)),
                    aC = czy.czE(cRd.cUo(cAk.cJe)),
                };
        [cOR("Peak Residential Surcharge")]
        public cOL cOD => cRd.cUq(1947, 875)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 875)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 875)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cJb)),
                    aC = czy.czE(cRd.cUo(cAk.cJa)),
                };
        [cOR("Peak Surcharge")]
        public cOL cOF => cRd.cUq(1947, 860)
            ? new cOL
                {
                    cOP = czy.czE(cRd.cUr(1945, 1946, 860)),
                    aC = czy.czE(cRd.cUr(1947, 1948, 860)),
                }
            : new cOL
                {
                    cOP = czy.czE(cRd.cUo(cAk.cIZ)),
                    aC = czy.czE(cRd.cUo(cAk.cIY)),
                };

        /// <summary>
        /// Pairs cFj as cost with cAP as payment. Like cOJ, it has no cOR label, so it is left out
        /// of anything that collects the labelled charge properties.
        /// </summary>
        public cOL cOH => new cOL
        {
            cOP = czy.czE(cRd.cUo(cAk.cFj)),
            aC = czy.czE(cRd.cUo(cAk.cAP)),
        };
        /// <summary>
        /// Pairs cFH as cost with cFx as payment, always from fixed fields with no coded lookup.
        /// </summary>
        public cOL cOJ => new cOL
        {
            cOP = czy.czE(cRd.cUo(cAk.cFH)),
            aC = czy.czE(cRd.cUo(cAk.cFx)),
        };
    }

    /// <summary>
    /// Holds one charge as a cost and a payment. A cost of zero is treated as missing, so cOP
    /// reports aC instead.
    /// </summary>
    internal class cOL
    {
        private Decimal _payment; // amount that we use if calculated cost not available
        private decimal _cost;
        /// <summary>
        /// Example: with cost set to 0 and aC set to 12.50, cOP returns 12.50; with cost 9.00, it
        /// returns 9.00 regardless of aC. Because the zero test is on the stored value, explicitly
        /// setting cOP to 0 still makes it read as aC.
        /// </summary>
        public decimal cOP
        {
            get => _cost == 0 ? aC : _cost;
            set => _cost = value;
        }
        /// <summary>
        /// Plain accessor over _payment with no fallback; it stays 0 until it is set.
        /// </summary>
        public decimal aC
        {
            get => _payment;
            set => _payment = value;
        }
    }

    /// <summary>
    /// Attaches a name string to a property. AllowMultiple permits several labels on one property,
    /// and the usage is limited to properties, so it cannot be placed on a class or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    internal class cOR : Attribute
    {
        private readonly string _name;
        public cOR(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Returns the name passed to the constructor; it is fixed once the attribute is built.
        /// </summary>
        public string arM => _name;
    }
}
