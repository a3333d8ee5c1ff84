/*
 * Declares integer FedEx field codes as public constants whose names repeat their values. Callers
 * pick a code by name, so the order of declarations has no effect. Because they are const, the
 * literal values are compiled into any calling assembly, which must be rebuilt if a value changes.
 */
#region Using Statements
using cHcL;
using cMn;
using c222;
using cHcH;
using cHcI = cHcJ.cHfG;
using cNcQ = cNcy.cOSN;
using cNcU = cNcT.cOQD;
using cHcJ;
#endregion

namespace cyZ {
    /// <summary>
    /// FedEx field codes.
    /// </summary>
    internal sealed class FedExFieldCodes {
        #region Constants
        /// <summary>
        /// Most codes in this first run are multiples of twenty, with 221 to 223 and 226 as the
        /// exceptions.
        /// </summary>
        public const int Field100 = 100;
        public const int Field120 = 120;
        public const int Field140 = 140;
        public const int Field160 = 160;
        public const int Field180 = 180;
        public const int Field200 = 200;
        public const int Field220 = 220;
        public const int Field221 = 221;
        public const int Field222 = 222;
        public const int Field223 = 223;
        public const int Field226 = 226;
        public const int Field240 = 240;
        public const int Field260 = 260;
        public const int Field300 = 300;
        public const int Field310 = 310;
        public const int Field320 = 320;
        public const int Field330 = 330;
        public const int Field340 = 340;
        public const int Field350 = 350;
        /// <summary>
        /// Declared after Field350 although its value is smaller; this changes nothing, since each
        /// constant is reached by name.
        /// </summary>
        public const int Field337 = 337;
        public const int Field400 = 400;
        public const int Field407 = 407;
        public const int Field409 = 409;
        public const int Field410 = 410;
        public const int Field420 = 420;
        public const int Field422 = 422;
        public const int Field430 = 430;
        public const int Field434 = 434;
        public const int Field436 = 436;
        public const int Field437 = 437;
        public const int Field438 = 438;
        public const int Field439 = 439;
        public const int Field440 = 440;
        public const int Field450 = 450;
        public const int Field460 = 460;
        public const int Field470 = 470;
        public const int Field480 = 480;
        public const int Field490 = 490;
        public const int Field500 = 500;
        /// <summary>
        /// Field500 through Field514 form an unbroken run of fifteen consecutive codes.
        /// </summary>
        public const int Field501 = 501;
        public const int Field502 = 502;
        public const int Field503 = 503;
        public const int Field504 = 504;
        public const int Field505 = 505;
        public const int Field506 = 506;
        public const int Field507 = 507;
        public const int Field508 = 508;
        public const int Field509 = 509;
        public const int Field510 = 510;
        public const int Field511 = 511;
        public const int Field512 = 512;
        public const int Field513 = 513;
        public const int Field514 = 514;
        public const int Field560 = 560;
        public const int Field570 = 570;
        public const int Field571 = 571;
        public const int Field575 = 575;
        public const int Field600 = 600;
        public const int Field610 = 610;
        public const int Field620 = 620;
        public const int Field630 = 630;
        public const int Field632 = 632;
        public const int Field633 = 633;
        public const int Field634 = 634;
        public const int Field635 = 635;
        public const int Field640 = 640;
        public const int Field650 = 650;
        public const int Field660 = 660;
        public const int Field680 = 680;
        public const int Field700 = 700;
        public const int Field720 = 720;
        public const int Field740 = 740;
        /// <summary>
        /// From 800 to 875 the codes step by five, with no 810.
        /// </summary>
        public const int Field800 = 800;
        public const int Field805 = 805;
        public const int Field815 = 815;
        public const int Field820 = 820;
        public const int Field825 = 825;
        public const int Field830 = 830;
        public const int Field835 = 835;
        public const int Field840 = 840;
        public const int Field845 = 845;
        public const int Field850 = 850;
        public const int Field855 = 855;
        public const int Field860 = 860;
        public const int Field865 = 865;
        public const int Field870 = 870;
        public const int Field875 = 875;
        #endregion

        /// <summary>
        /// Public, so the type can be instantiated, but an instance carries no state because every
        /// member is a const read through the type name.
        /// </summary>
        public FedExFieldCodes() {
        }
    }
}
