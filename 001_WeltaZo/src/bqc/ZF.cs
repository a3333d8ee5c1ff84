/*
 * Holds the fields PldReader fills: a base with the source file name, and a pickup type whose two
 * string properties map to adjacent fixed positions in the file.
 */
namespace bqc
{
    internal abstract class PldInfo
    {
        string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        protected PldInfo() { }
    }
    internal class PldPickupInfo : PldInfo
    {
        string pickupDate;
        string pickupReference;

        [PldField(40, 8)]//40-48
        public string PickupDate
        {
            get { return pickupDate; }
            set { pickupDate = value; }
        }

        /// <summary>
        /// Starts where the date's eight bytes end, at 40 + 8 = 48.
        /// </summary>
        [PldField(48, 15)]//48-63
        public string PickupReference
        {
            get { return pickupReference; }
            set { pickupReference = value; }
        }

        public PldPickupInfo() { }
    }
}
