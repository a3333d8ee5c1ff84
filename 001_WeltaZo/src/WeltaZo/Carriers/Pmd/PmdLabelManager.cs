/*
 * Turns a shipment and package into a ZPL label. RetrieveTestLabel asks PmdLabelTemplate for the
 * ZPL text, but only when the requested type is a test label, and Build wraps that text, or an
 * empty string, as bytes in a PackageLabel. The StringBuilder TrimEnd extension below is used by
 * the template's line wrapping.
 */
using WeltaZo.Carriers.Pmd;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using System;
using System.Linq;
using System.Text;

namespace WeltaZo.Carriers.Pmd
{
    internal class PmdLabelManager
    {
        public Shipment _shipment;
        public Package _package;
        public LabelType _labelType;

        public PmdLabelManager( Shipment shipment, Package package, LabelType labelType )
        {
            _shipment = shipment;
            _package = package;
            _labelType = labelType;
        }

        public PackageLabel RetrieveTestLabel()
        {
            if (_labelType == LabelType.TestLabel)
            {
                PmdLabelTemplate c = new PmdLabelTemplate(_shipment, _package);
                return Build(c.ReadLabelTemplate());
            }

            // Any other label type still returns a label, with zero label bytes, and Build marks
            // it as a test label either way.
            return Build(string.Empty);
        }

        private PackageLabel Build(string labelData)
        {
            // Encoding.ASCII turns each non-ASCII character, such as an accented letter in an
            // address, into a question mark in the label bytes.
            return new PackageLabel()
            {
                Encoding = LabelEncoding.ZPL,
                Label = Encoding.ASCII.GetBytes(labelData),
                LabelType = LabelType.TestLabel,
                Package = _package,
                PackageIdentifier = _package.PackageIdentifier
            };
        }
    }
}


namespace WeltaZo.Carriers.Pmd
{
    /// <summary>
    /// Provides extension methods for <see cref='StringBuilder'/> instances.
    /// </summary>
    public static class SBExtensions
    {
        #region Static Methods
        /// <summary>
        /// Trims trailing whitespace from the specified <paramref name='sb'/> <see cref='StringBuilder'/> instance.
        /// </summary>
        /// <param name='sb'>The <see cref="StringBuilder"/> from which characters will be trimmed.</param>
        /// <returns>A reference to this instance.</returns>
        public static StringBuilder TrimEnd(this StringBuilder sb)
        {
            if (sb is null || sb.Length is 0) return sb;
            int i = sb.Length - 1;

            // The loop stops at the last non-whitespace character. For "ab  " it stops at index 1
            // and the length is cut to 2. If every character is whitespace it ends at -1 and the
            // length becomes 0.
            for (; i >= 0; i--)
            {
                if (!char.IsWhiteSpace(sb[i])) break;
            }

            if (i < sb.Length - 1) sb.Length = i + 1;
            return sb;
        }
        #endregion Static Methods
    }
}
