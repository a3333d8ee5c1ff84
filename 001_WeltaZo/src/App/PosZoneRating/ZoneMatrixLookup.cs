using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CarrierIntegration = WeltaZo.Integration;

namespace App.PosZoneRating
{
    /// <summary>
    /// Helper class to calculate zone between origin and destination zip code.
    /// </summary>
    [SuppressMessage("Microsoft.MSInternal", "CA904:DeclareTypesInAcceptedNamespaces", Justification = "General Shipper class")]
    internal class ZoneMatrixLookup
    {
        /// <summary>
        /// A row starts with the origin prefix as three ASCII digits. The zone for destination
        /// prefix p is the hex character at index 2p+1.
        /// </summary>
        private static readonly int MatrixRowLength = 2003;

        public static int GetMatrixZone(string originZip, string destinationZip)
        {
            return GetZoneFromRow(LoadOriginRow(originZip), destinationZip);
        }

        private static byte[] LoadOriginRow(string originZip)
        {
            var zip = ParseZipPrefix(originZip);            
            // Prefixes below 5 are rejected.
            if (zip < 5)
            {
                throw new Exception(string.Format("{0} is not a valid origin zip code", originZip));
            }

            var matrix = new byte[MatrixRowLength];
            var resource = GetMatrixResourceName();

            using (var stream = typeof(ZoneMatrixLookup).Assembly.GetManifestResourceStream(resource))
            {
                // Sets the initial position at the right start of the zip code 
                // row based on the file size.
                var offset = (zip - 3) * MatrixRowLength;
                // Prefix p is first looked for at row p-3, so 902 is looked for at row 899. A
                // guess past the end falls back to the last row.
                if (offset >= stream.Length)
                {
                    offset = (int)stream.Length - MatrixRowLength;
                }

                // Sets the stream position
                stream.Seek(offset, SeekOrigin.Begin);

                // Copys the bytes
                stream.Read(matrix, 0, matrix.Length);

                var current = int.Parse(Encoding.ASCII.GetString(matrix, 0, 3));

                // Iterates through the file until the filter zip equals the origin zip code

                // Some zip codes are not at their computed position in the matrix file, so
                // the process iterates backwards one row at a time until it finds the row
                // of the zip code or reaches the start of the file
                while (current > zip && offset > 0)
                {
                    offset -= MatrixRowLength;
                    // Read advanced one row, so seeking back two lands on the previous row's
                    // start.
                    stream.Seek(MatrixRowLength * -2, SeekOrigin.Current);
                    stream.Read(matrix, 0, matrix.Length);
                    current = int.Parse(Encoding.ASCII.GetString(matrix, 0, 3));                                                          
                }
               
                // Only the guessed row and earlier rows are searched.
                if (current != zip || offset < 0)
                {
                    throw new Exception(string.Format("{0} is not a valid origin zip code", originZip));
                }
            }

            return matrix;
        }

        private static int GetZoneFromRow(byte[] matrix, string destinationZip)
        {
            if (matrix == null || matrix.Length != MatrixRowLength)
            {
                throw new InvalidDataException("Matrix is not valid");
            }

            var zip = ParseZipPrefix(destinationZip);
            if (zip < 1)
            {
                throw new Exception(string.Format("{0} is not a valid destination zip code", destinationZip));
            }

            // Destination "10001" has prefix 100, so the zone is read at index 201.
            var offset = (zip * 2) + 2;
            // A to F read as 10 to 15; other non-digits throw FormatException.
            return int.Parse(Encoding.ASCII.GetString(matrix, offset - 1, 1), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// "90210" gives 902. Null, empty or under-three-character input throws ArgumentException.
        /// </summary>
        private static int ParseZipPrefix(string zip)
        {
            if (string.IsNullOrEmpty(zip))
            {
                throw new ArgumentException("zip");
            }

            if (zip.Length < 3)
            {
                throw new ArgumentException("zip");
            }

            int code;
            if (!int.TryParse(zip.Substring(0, 3), out code))
            {
                throw new Exception(string.Format("{0} is not a valid zip code", zip));
            }

            return code;
        }

        private static string GetMatrixResourceName()
        {
            // The switch uses the local date. If no resource matches, a null name reaches
            // GetManifestResourceStream, which throws.
            if (DateTime.Today < GetEffectiveDate())
            {
                return Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(x => x.EndsWith(".Format2.old.txt"));
            }
            else
            {
                return Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(x => x.EndsWith(".Format2.txt"));
            }
        }

        private static DateTime GetEffectiveDate()
        {
            DateTime effectiveDate;
            // A missing or unparsable PosZoneEffectiveDate falls back to the built-in date.
            if (DateTime.TryParse(ConfigurationManager.AppSettings["PosZoneEffectiveDate"], out effectiveDate))
            {
                return effectiveDate;
            }

            return DateTime.Parse("2022-07-10").Date;
        }
    }
}
