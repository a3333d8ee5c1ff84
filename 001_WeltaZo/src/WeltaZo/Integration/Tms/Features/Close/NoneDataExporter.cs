/*
 * Export for the None option writes nothing: it returns a FileInfo for NoneDataExporter.txt under
 * the given path, and constructing a FileInfo does not create that file.
 */
namespace WeltaZo.Integration.Tms.Features.Close
{
    using WeltaZoServices.Closing;
    using WeltaZoServices.Common;
    using System.IO;
	using WeltaZo.Integration.DataObjects.Management;
	using WeltaZo.Integration.Resources;

    [CloseDataOption(CloseDataOption.None)]
    class NoneDataExporter : ICloseDataExporter
	{
		public NoneDataExporter() : base() { }

        public FileInfo Export(Account account, string closeNumber, string path)
		{
            return new FileInfo(Path.Combine(path, "NoneDataExporter.txt"));
		}
	}
}
