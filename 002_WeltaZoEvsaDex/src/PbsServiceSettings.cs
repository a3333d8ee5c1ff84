/*
 * Supplies the service endpoint URL and the transaction certificate bytes. Each property fetches
 * the EvsaDex settings again on every access, and the certificate getter rereads its file from
 * disk each time.
 */
using WeltaZo.Plugins.Extensions;
using System.IO;

namespace WeltaZo.EvsaDex
{
    internal sealed class PbsServiceSettings
    {
        static PbsServiceSettings() { }
        private PbsServiceSettings() { }

        public static string EndPoint
        {
            get { return EvsaDexConfigurationsLoader.GetEvsaDexSettings().SoapURL; }
        }

        public static byte[] TransactionCertificate
        {
            get
            {
                return File.ReadAllBytes(EvsaDexConfigurationsLoader.GetEvsaDexSettings().TransactionCertificatePath);
            }
        }
    }
}
