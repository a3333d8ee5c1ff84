/*
 * Holds the fields printed on an LSO package label: service, destination and origin address,
 * weights, package counts, references and special-service flags. The address and package string
 * setters store null as empty. Their getters return the value upper-cased, and the postal-code
 * getters also remove hyphens and spaces. The description and serviceType properties come from
 * ShipServiceDetail unless Saturday service is set. Protected helpers let subclasses fill fixed
 * label slots. getListIndex reads by index without going out of range, while ArrangeRightToLeft
 * and PopulateListWithEmpties move blank entries to the front or the back. The virtual label
 * methods return empty text until a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Lso
{
    internal abstract class DropOffPointBase
    {
        /// <summary>
        /// Must be assigned before description or serviceType is read on a non-Saturday shipment,
        /// because both dereference it.
        /// </summary>
        private SiteService _shipServiceDetail;
        private string reference1;
        private string reference2;
        private string reference3; 
        private string costCenter;
        /// <summary>
        /// The three signature-related flags are checked in a fixed order by specialServices, so
        /// the order of the checks there decides which label text wins.
        /// </summary>
        private bool _isSaturdayService = false;
        private bool isSignatureRequired = false;
        private bool adultSignatureRequired = false;
        private bool isVerbalConfirmationRequired = false;
        /// <summary>
        /// Left unset, this stays DateTime.MinValue and applicationDateFormatted prints the year
        /// 0001.
        /// </summary>
        private DateTime _applicationDate;
        /// <summary>
        /// The backing fields from here down hold values exactly as assigned, apart from null being
        /// replaced by empty for the address and package fields. Case and postal-code cleanup are
        /// applied only when a value is read.
        /// </summary>
        private string SiteServiceCode;
        private string SiteServiceDescription;
        private string ToName;
        private string ToContactPhone;
        private string ToCompany;
        private string ToStreet1;
        private string ToStreet2;
        private string ToStreet3;
        private string ToCity;
        private string ToStateProvinceCode;
        private string ToCountryCode;
        private string ToPostalCode;
        private string FromCompany;
        private string FromStreet1;
        private string FromCity;
        private string FromStateProvinceCode;
        private string FromPostalCode;
        private string RequestedPackageWeight;
        private string DeliveryCommitDate;
        private string PackageNumber;
        private string PackageNumOfTotal;
        private string TrackingNumber;
        private string TotalWeight;
        private string OrderNumber;
        /// <summary>
        /// Unlike the other text fields, the reference-name fields keep null, because null is what
        /// makes their getters fall back to the default REF captions.
        /// </summary>
        private string ReferenceName1;
        private string ReferenceName2;
        private string ReferenceName3;


        public DropOffPointBase()
        { 

        }


        public SiteService ShipServiceDetail
        {
            get { return _shipServiceDetail; }
            set { _shipServiceDetail = value; }
        }
        public string shipServiceCode
        {
            get
            {
                // ToUpper uses the current culture, so case mapping of non-ASCII letters can
                // depend on the machine's culture.
                return (SiteServiceCode ?? string.Empty).ToUpper();
            }
            set
            {
                SiteServiceCode = value ?? string.Empty;
            }
        }
        public string shipSerivceDescription
        {
            get
            {
                return (SiteServiceDescription ?? string.Empty).ToUpper();
            }
            set
            {
                SiteServiceDescription = value ?? string.Empty;
            }
        }
        public string  destName
        {
            get
            {
                return (ToName ?? string.Empty).ToUpper();
            }
            set
            {
                ToName = value ?? string.Empty;
            }
        }
        public string  destContactPhone
        {
            get
            {
                return (ToContactPhone ?? string.Empty).ToUpper();
            }
            set
            {
                ToContactPhone = value ?? string.Empty;
            }
        }
        public string  destComany
        {
            get
            {
                return (ToCompany ?? string.Empty).ToUpper();
            }
            set
            {
                ToCompany = value ?? string.Empty;
            }
        }
        public string  destaddress1
        {
            get
            {
                return (ToStreet1 ?? string.Empty).ToUpper();
            }
            set
            {
                ToStreet1 = value ?? string.Empty;
            }
        }
        public string  destaddress2
        {
            get
            {
                return (ToStreet2 ?? string.Empty).ToUpper();
            }
            set
            {
                ToStreet2 = value ?? string.Empty;
            }
        }
        public string  destaddress3
        {
            get
            {
                return (ToStreet3 ?? string.Empty).ToUpper();
            }
            set
            {
                ToStreet3 = value ?? string.Empty;
            }
        }
        public string  destCity
        {
            get
            {
                return (ToCity ?? string.Empty).ToUpper();
            }
            set
            {
                ToCity = value ?? string.Empty;
            }
        }
        public string  destState
        {
            get
            {
                return (ToStateProvinceCode ?? string.Empty).ToUpper();
            }
            set
            {
                ToStateProvinceCode = value ?? string.Empty;
            }
        }
        public string  destCountry
        {
            get
            {
                return (ToCountryCode ?? string.Empty).ToUpper();
            }
            set
            {
                ToCountryCode = value ?? string.Empty;
            }
        }
        public string  destZipCode
        {
            get
            {
                // Postal codes are normalised on every read. For example, 12345-6789 becomes
                // 123456789, and k1a 0b1 becomes K1A0B1.
                return (ToPostalCode ?? string.Empty).ToUpper().Replace("-", string.Empty).Replace(" ", String.Empty);
            }
            set
            {
                ToPostalCode = value ?? string.Empty;
            }
        }
        public string  origComapny
        {
            get
            {
                return (FromCompany ?? string.Empty).ToUpper();
            }
            set
            {
                FromCompany = value ?? string.Empty;
            }
        }
        public string  origaddress1
        {
            get
            {
                return (FromStreet1 ?? string.Empty).ToUpper();
            }
            set
            {
                FromStreet1 = value ?? string.Empty;
            }
        }
        public string  origcity
        {
            get
            {
                return (FromCity ?? string.Empty).ToUpper();
            }
            set
            {
                FromCity = value ?? string.Empty;
            }
        }
        public string  origState
        {
            get
            {
                return (FromStateProvinceCode ?? string.Empty).ToUpper();
            }
            set
            {
                FromStateProvinceCode = value ?? string.Empty;
            }
        }
        public string  origZipcode
        {
            get
            {
                // Same normalisation as destZipCode, so the two postal codes are always compared
                // and printed in the same form.
                return (FromPostalCode ?? string.Empty).ToUpper().Replace("-", string.Empty).Replace(" ", String.Empty);
            }
            set
            {
                FromPostalCode = value ?? string.Empty;
            }
        }
        public string  requestedPackageWeight
        {
            get
            {
                return (RequestedPackageWeight ?? string.Empty).ToUpper();
            }
            set
            {
                RequestedPackageWeight = value ?? string.Empty;
            }
        }
        public string deliveryCommitDate
        {
            get
            {
                return (DeliveryCommitDate ?? string.Empty).ToUpper();
            }
            set
            {
                DeliveryCommitDate = value ?? string.Empty;
            }
        }
        public string  packageNumber
        {
            get
            {
                return (PackageNumber ?? string.Empty).ToUpper();
            }
            set
            {
                PackageNumber = value ?? string.Empty;
            }
        }
        public string  packageNumOfTotal
        {
            get
            {
                return (PackageNumOfTotal ?? string.Empty).ToUpper();
            }
            set
            {
                PackageNumOfTotal = value ?? string.Empty;
            }
        }
        public string  trackingNumber
        {
            get
            {
                return (TrackingNumber ?? string.Empty).ToUpper();
            }
            set
            {
                TrackingNumber = value ?? string.Empty;
            }
        }
        public string  totalWeight
        {
            get
            {
                return (TotalWeight ?? string.Empty).ToUpper();
            }
            set
            {
                TotalWeight = value ?? string.Empty;
            }
        }
        public string  orderNumber
        {
            get
            {
                return (OrderNumber ?? string.Empty).ToUpper();
            }
            set
            {
                OrderNumber = value ?? string.Empty;
            }
        }
        public string Reference1Name
        {
            get
            {
                // Only null gives the default caption. An assigned empty string is returned as is,
                // which leaves the caption blank.
                return ReferenceName1 ?? "REF 1:";
            }
            set
            {
                ReferenceName1 = value;
            }
        }
        public string Reference2Name
        {
            get
            {
                return ReferenceName2 ?? "REF 2:";
            }
            set
            {
                ReferenceName2 = value;
            }
        }
        public string Reference3Name
        {
            get
            {
                return ReferenceName3 ?? "REF 3:";
            }
            set
            { 
                ReferenceName3 = value;
            }
        }
        public string Reference1
        {
            get
            {
                // Reference values are returned without upper-casing, unlike the address fields.
                // Null reads back as empty.
                return reference1 ?? string.Empty;
            }
            set
            {
                reference1 = value;
            }
        }
        public string Reference2
        {
            get
            {
                return reference2 ?? string.Empty;
            }
            set
            {
                reference2 = value;
            }
        }
        public string Reference3
        {
            get
            {
                return reference3 ?? string.Empty;
            }
            set
            {
                reference3 = value;
            }
        }
        public bool isSaturdayService
        {
            get { return _isSaturdayService; }
            set { _isSaturdayService = value;  }
        }

        public bool signatureRequired
        {
            get { return isSignatureRequired; }
            set { isSignatureRequired = value; }
        }


        public bool adultSigRequired
        {
            get { return adultSignatureRequired; }
            set { adultSignatureRequired = value; }
        }


        public bool VerbalConfirmationRequired
        {
            get { return isVerbalConfirmationRequired; }
            set { isVerbalConfirmationRequired = value; }
        }

        public string CostCenter
        {
            // Returned as stored and can be null. getSpecialServicesBarcode skips it when it is
            // null or empty.
            get { return costCenter; }
            set { costCenter = value; }
        }

        public string description
        {
            get
            {
                // Saturday service overrides the carrier service description completely.
                if (_isSaturdayService)
                    return "LSO Saturday";
                return ShipServiceDetail.CarrierServiceDescription ?? string.Empty;
            }
        }

        public string serviceType
        {
            get
            {
                // Saturday service forces service type S regardless of the selected service.
                if (_isSaturdayService)
                    return "S";
                return ShipServiceDetail.ServiceTypeCode ?? string.Empty;
            }
        }

        public DateTime applicationDate
        {
            get { return _applicationDate; }
            set { _applicationDate = value; }
        }

        public string applicationDateFormatted
        {
            // Month and day are always two digits and the year four. The slash in a custom format
            // is the culture's date separator, so it can differ on other cultures.
            get { return applicationDate.ToString("MM/dd/yyyy"); }
        }

        #region Misc Methods

        /// <summary>
        /// Label-specific content hooks: subclasses return their own text, and the base returns
        /// empty so callers need no null checks.
        /// </summary>
        public virtual string getShipNotes()
        {
            return string.Empty;
        }

        public virtual string dimensionalWeight()
        {
            return string.Empty;
        }

        public virtual string getReferenceNumbers()
        {
            return string.Empty;
        }

        /// <summary>
        /// An index past the end, or a null or empty list, gives empty text instead of an
        /// exception. For example, with two items, index 2 returns empty. Callers are expected to
        /// pass a non-negative index.
        /// </summary>
        protected string getListIndex(List<string> items, int index)
        {
            if (items == null || items.Count == 0)
            {
                return string.Empty;
            }

            if (index > items.Count - 1)
            {
                return string.Empty;
            }

            return items[index];
        }

        /// <summary>
        /// Lists every active special service rather than only the first, in this order: cost
        /// center, signature, adult signature, direct signature. The weight and package line is
        /// always added last, so the list is never empty. For example, weight 5, package 1 and
        /// total 2 give LBS: 5    1 of 2.
        /// </summary>
        protected List<string> getSpecialServicesBarcode()
        {
            var items = new List<string>();

            if (!string.IsNullOrEmpty(costCenter))
                items.Add(costCenter);
            if (isSignatureRequired)
                items.Add("SIGNATURE REQUIRED");
            if (adultSignatureRequired)
                items.Add("ADULT SIGNATURE REQUIRED");
            if (isVerbalConfirmationRequired)
                items.Add("DIRECT SIGNATURE REQUIRED");
            items.Add(string.Format("LBS: {0}    {1} of {2}", requestedPackageWeight, packageNumber, packageNumOfTotal));

            return items;
        }

        /// <summary>
        /// Returns only the first flag set, in this order: signature, adult signature, direct
        /// signature. Verbal confirmation is printed as DIRECT SIGNATURE REQUIRED.
        /// </summary>
        protected string specialServices
        {
            get
            {
                if (isSignatureRequired)
                    return ("Signature Required").ToUpper();
                if (adultSignatureRequired)
                    return ("Adult Signature Required").ToUpper();
                if (isVerbalConfirmationRequired)
                    return ("Direct Signature Required").ToUpper();
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps the array length and non-empty order but pushes every null or empty entry to the
        /// front. For example, ("A", "", "B") becomes ("", "A", "B"), so the content fills the
        /// rightmost or bottom slots.
        /// </summary>
        protected string[] ArrangeRightToLeft(params string[] input)
        {
            var strings = input.Where(x => !string.IsNullOrEmpty(x)).ToList();
            int totalShifts = input.Length - strings.Count;
            if (totalShifts > 0)
            {
                for (int x = 0; x < totalShifts; x++)
                {
                    strings.Insert(0, string.Empty);
                }
            }
            return strings.ToArray();
        }

        /// <summary>
        /// The mirror of ArrangeRightToLeft: blanks move to the end while the content keeps its
        /// order. For example, ("A", "", "B") becomes ("A", "B", ""). A null array gives an empty
        /// array.
        /// </summary>
        protected string[] PopulateListWithEmpties(params string[] values)
        {
            var lst = new List<string>();
            if (values != null)
                lst = values.ToList();

            var contentExists= lst.Where(x => !string.IsNullOrEmpty(x)).ToList();
            var totalEmptiesToAdd = lst.Count -contentExists.Count;
            if (totalEmptiesToAdd > 0)
            {
                for (int x = 0; x < totalEmptiesToAdd; x++)
                {
                    contentExists.Add(string.Empty);
                }
            }
            return contentExists.ToArray();
        }

        #endregion
    }
}
