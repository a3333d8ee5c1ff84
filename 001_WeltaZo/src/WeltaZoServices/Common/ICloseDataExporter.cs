namespace WeltaZoServices.Common
{
    using System.IO;
    using WeltaZo.Integration.DataObjects.Management;

    /// <summary>
    /// Writes the data of one close of an account to a file in the given folder.
    /// </summary>
    internal interface ICloseDataExporter
    {
        FileInfo Export(Account account, string closeNumber, string path);
    }
}
