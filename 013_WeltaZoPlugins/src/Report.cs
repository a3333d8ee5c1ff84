/*
 * Holds report data. ReportData carries a named byte payload and its format. ReportIdentifier
 * describes a report by name, type, group, carrier and access location.
 */
namespace WeltaZo.Plugins {
    public class ReportData {
        private ReportFormat formatField;
        
        public string Name {
            get;
            set;
        }
        
        public byte[] Data {
            get;
            set;
        }

        public ReportFormat Format {
            get { return formatField; }
            set { formatField = value; }
        }
    }

    public class ReportIdentifier {
        private string carrierAbbreviation;
        
        public string Name {
            get;
            set;
        }
        
        public ReportType ReportType {
            get;
            set;
        }
        
        public ReportGroup ReportGroup {
            get;
            set;
        }
        
        public string CarrierAbbreviation {
            get {
                // A null or empty carrier reads back as "*", so setting "" and then reading the
                // property gives "*".
                if(!string.IsNullOrEmpty(carrierAbbreviation)) {
                    return carrierAbbreviation;
                }
                else {
                    return "*";
                }
            }
            set {
                carrierAbbreviation = value;
            }
        }
        
        public ReportAccessLocation ReportAccessLocation {
            get;
            set; 
        }

        public ReportIdentifier() {
            // Access location defaults to Reports, and every other property keeps its type
            // default.
            ReportAccessLocation = ReportAccessLocation.Reports;
        }
    }
}
