/*
 * Serializable holder for one pending upload's choices and file names, kept in session between the
 * import page and the processor page.
 */
using System;
using System.Web;

namespace WeltaZo.Web.CustomerService {
    [Serializable]
    public class UserAddressBookImportTransaction {
        public String FileType { get; set; }
        public String FileFormat { get; set; }
        public String ImportAction { get; set; }
        public String DataFileName { get; set; }
        public String SourceFileName { get; set; }
        public String UserName { get; set; }
        public String Mode { get; set; }
    }
}
