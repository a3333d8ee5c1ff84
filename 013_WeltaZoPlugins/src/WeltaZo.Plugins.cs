/*
 * Declares the plugin contracts a host calls at each shipping stage, from lookup, rating and
 * shipping through labels, voids and history, plus login, reports, export documents and special
 * services, and the enums they share. Most hooks take the dsBaseClass data set; the hooks that
 * return one can hand back a changed set, while void hooks can only change the one passed in.
 * IPluginFinder hands out one plugin of each kind and a sequence of report plugins, and for
 * shipments it returns the IShipmentsPlugin2 form, which passes typed lookup input and package and
 * shipment output beside the data set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.ComponentModel;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;

namespace WeltaZo.Plugins {
    /// <summary>
    /// An export document is built in pieces: CreateDocHeader returns the id that CreateShipTo,
    /// CreateFrom and CreateSoldTo take as DocHeaderId, so the header is created before those
    /// three, while the other Create calls and both detail queries are keyed by DocNumber alone.
    /// </summary>
    public interface IIdocPlugin {

        int CreateDocHeader(string DocNumber);
        int CreateShipTo(int DocHeaderId, string DocNumber, string ShipToCust,
            string ShipToCompany, string ShipToContact, string ShipToAddr1, string ShipToAddr2, string ShipToAddr3,
            string ShipToCity, string ShipToState, string ShipToPostal, string ShipToCountry, string ShipToPhone,
            string ShipToFax, string ShipToEmail, string ShipToEin, string ShipToEinType, string ShipToRefDesc,
            string ShipToRefNo, string ShipToAcct);
        /// <summary>
        /// The general fields are split over CreateGeneral, CreateGeneral2 and CreateGeneral3:
        /// transport and package totals here, then terms and charges, then shipper contact, notes
        /// and statements.
        /// </summary>
        int CreateGeneral(string DocNumber, string ShipDate, string ExpireDate, bool PartyToTrans, int TotalPackages,
            decimal TotActualWeight, decimal TotShipWeight, decimal TotVolume, string Scac, string InlandCarrier, string InlandPro,
            string OriginPoint, string OriginCountry, string TranShipCtry, string TransMode, string LoadingPier, string ExportPort,
            string UnloadPort, string GblNumber, bool Container, string ContainerNo, string ContainerType, string SealNo,
            string Marks, string EntryNo, string InbondCode, bool Hazmat, bool RoutedTrans);
        int CreateGeneral2(string DocNumber, string SaleTerms, string TradeTerms, string CreditTerms, string PayTerms,
            string FundsType, decimal HandlingFee, decimal OceanAirCost, decimal DecValue, decimal InlandFgt, bool InsFlag,
            decimal InsAmt, decimal InsCost, string OtherDesc1, decimal OtherChg1, string OtherDesc2, decimal OtherChg2,
            string OtherDesc3, decimal OtherChg3);
        int CreateGeneral3(string DocNumber, string Shipper, string ShipperTitle, string ShipperPhone, string ShipperFax,
            string ShipperEmail, string DelNotes, string DocEnclosed, string SpclNotes, string Comments, string DescGoods,
            string DutyDesc, string ReasonForExport, string DestControlStatement, string DeclarationStatement);

        int CreateFrom(int DocHeaderId, string DocNumber, string FromCust,
            string FromCompany, string FromContact, string FromAddr1, string FromAddr2, string FromAddr3,
            string FromCity, string FromState, string FromPostal, string FromCountry, string FromPhone,
            string FromFax, string FromEmail, string FromEin, string FromEinType, string FromRefDesc,
            string FromRefNo, string FromAcct);

        int CreateSoldTo(int DocHeaderId, string DocNumber, string SoldToCust,
            string SoldToCompany, string SoldToContact, string SoldToAddr1, string SoldToAddr2, string SoldToAddr3,
            string SoldToCity, string SoldToState, string SoldToPostal, string SoldToCountry, string SoldToPhone,
            string SoldToFax, string SoldToEmail, string SoldToEin, string SoldToEinType, string SoldToRefDesc,
            string SoldToRefNo, string SoldToAcct);

        int CreateShipping(string DocNumber, string OrderNumber,
                    string ShipmentNumber, string Carrier, string CarrierService,
                    string AccountNumber, string AccountName,
                    string TrackNo);

        /// <summary>
        /// Returns the line items of one order and shipment as a DataSet; PartDetail narrows the
        /// same keys to one MasterItemPartNo.
        /// </summary>
        DataSet LineItemDetail(string DocNumber, string OrderNumber, string ShipmentNumber);

        DataSet PartDetail(string DocNumber, string OrderNumber, string ShipmentNumber, string MasterItemPartNo);
        string IdocPluginName();
    }

    /// <summary>
    /// A report input: Key names it, Label captions it, Value carries its setting, and SetValueType
    /// decides whether it is set automatically, prompted for or optional.
    /// </summary>
    public interface IInputParameter {

        string Key { get; set; }

        string Value { get; set; }

        string Label { get; set; }

        SetValueType SetValueType { get; set; }
    }

    /// <summary>
    /// Label hooks come in two overload sets: the dsBaseClass ones return a data set, the
    /// StringDictionary ones a Boolean. Only the StringDictionary Before_ and After_ overloads are
    /// obsolete, with false so callers get a warning, not an error; OnPrintLabel(StringDictionary)
    /// has no such mark.
    /// </summary>
    public interface ILabelPlugin {
        dsBaseClass.dsBaseClass Before_PrintLabel(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass OnPrintLabel(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_PrintLabel(dsBaseClass.dsBaseClass dsBase);

        [Obsolete("Use Before_PrintLabel(dsBaseClass.dsBaseClass dsBase)", false)]
        Boolean Before_PrintLabel(StringDictionary sd);
        Boolean OnPrintLabel(StringDictionary sd);
        [Obsolete("Use After_PrintLabel(dsBaseClass.dsBaseClass dsBase)", false)]
        Boolean After_PrintLabel(StringDictionary sd);
    }

    /// <summary>
    /// Login yields the authId that GetUserSites, Logout and ChangePassword take, so it is called
    /// first; its appUser and role outputs also feed GetUserSites, which returns the user's sites
    /// through an out array, given activeSites.
    /// </summary>
    public interface ILoginPlugin {
        /// <summary>
        /// Every result is an out parameter, so an implementation must assign all six before
        /// returning normally.
        /// </summary>
        void Login(string username, string password, out string authId, out bool mustChangePassword, out string appUser, out LoginRole role,
            out string defaultSite, out string defaultWorkstation);
        void GetUserSites(string authId, string appUser, LoginRole role, string[] activeSites, out string[] sites);
        void Logout(string authId);
        void ChangePassword(string authId, string username, string oldPassword, string newPassword);
    }

    /// <summary>
    /// All three stages return nothing, so a plugin works on the dsBase it is given rather than
    /// returning a new one.
    /// </summary>
    public interface IPackageContentsPlugin {
        void Before_PackageContents(dsBaseClass.dsBaseClass dsBase);
        void On_PackageContents(dsBaseClass.dsBaseClass dsBase);
        void After_PackageContents(dsBaseClass.dsBaseClass dsBase);
    }

    public interface IPluginFinder {
        IAddressValidationPlugin GetAddressValidationPlugin();
        IClosePlugin GetClosePlugin();
        ICloseEmailPlugin GetCloseEmailPlugin();
        IIdocPlugin GetIdocPlugin();
        ILoginPlugin GetLoginPlugin();
        ILabelPlugin GetLabelPlugin();
        IPackageContentsPlugin GetPackageContentsPlugin();
        /// <summary>
        /// The only getter that returns several plugins; every other getter returns one.
        /// </summary>
        IEnumerable<IReportPlugin> GetReportPlugins();
        IShipmentsPlugin2 GetShipmentsPlugin();
        IShipmentHistoryPlugin GetShipmentHistoryPlugin();
        IShipmentRecorderPlugin GetShipmentRecorderPlugin();
        ISpecialServicePlugin GetSpecialServicePlugin();
        IDailyPickupPlugin GetDailyPickupPlugin();
        IExternalRatePlugin GetExternalRatePlugin();
    }

    /// <summary>
    /// GetParameters lists the inputs a report takes in a HashSet, so an entry equal to one already
    /// held is not added twice; GetValidator supplies the checks and GetReport builds ReportData
    /// from the supplied parameters. NoDataReturned takes no arguments, so a handler learns only
    /// that the event was raised.
    /// </summary>
    public interface IReportPlugin {
        ReportIdentifier GetIdentifier();
        HashSet<InputParameter> GetParameters();
        Validator<InputParameter> GetValidator();
        ReportData GetReport(IEnumerable<InputParameter> parameters);
        event NoDataReturnedDelegate NoDataReturned;
    }

    public interface IRuleEntity {
        IEnumerable<RuleViolation> GetRuleViolations();
        void Validate();
    }

    /// <summary>
    /// Void methods only: a history plugin is told of hold, label print, release and voids, and can
    /// change the data set passed in but cannot return another.
    /// </summary>
    public interface IShipmentHistoryPlugin {
        void On_HoldShipment(dsBaseClass.dsBaseClass dsBase);
        void On_LabelPrint(dsBaseClass.dsBaseClass dsBase);
        void On_ReleaseShipment(dsBaseClass.dsBaseClass dsBase);
        void On_VoidShipment(dsBaseClass.dsBaseClass dsBase);
        void On_VoidPackage(dsBaseClass.dsBaseClass dsBase);
    }

    /// <summary>
    /// Recorder hooks return nothing; voiding has a shipment form and a package form, as in the
    /// history plugin.
    /// </summary>
    public interface IShipmentRecorderPlugin {
        void PreShip(dsBaseClass.dsBaseClass dsBase);
        void ShipPackage(dsBaseClass.dsBaseClass dsBase);
        void ShipShipment(dsBaseClass.dsBaseClass dsBase);
        void HoldShipment(dsBaseClass.dsBaseClass dsBase);
        void ReleaseShipment(dsBaseClass.dsBaseClass dsBase);
        void VoidShipment(dsBaseClass.dsBaseClass dsBase);
        void VoidPackage(dsBaseClass.dsBaseClass dsBase);
    }

    /// <summary>
    /// Each Before_/After_ pair surrounds one stage, lookup, ship, SWOG add, international or rate
    /// shop, and returns a data set; ResetPage and both void hooks return nothing.
    /// </summary>
    public interface IShipmentsPlugin {
        void ResetPage();
        /// <summary>
        /// Here On_Lookup returns the data set; in IShipmentsPlugin2 it returns void and also takes
        /// a LookupDataIn.
        /// </summary>
        dsBaseClass.dsBaseClass On_Lookup(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass Before_Lookup(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Lookup(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass Before_Ship(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Ship(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass On_Shipment_Totals(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Last_Package(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Peripherals(dsBaseClass.dsBaseClass dsBase);
        void On_VoidShipment(dsBaseClass.dsBaseClass dsBase);
        void On_VoidPackage(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass GetShippingNotes(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass GetDropDownListValues(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass SetDropDownListValues(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_SWOG_Add(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_SWOG_Add(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_International(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_International(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_RateShop(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_RateShop(dsBaseClass.dsBaseClass dsBase);
    }

    /// <summary>
    /// The same stages as IShipmentsPlugin with typed arguments added: after-ship, totals,
    /// last-package and the void hooks also get a PackageDataOut or a ShipmentDataOut, or both.
    /// </summary>
    public interface IShipmentsPlugin2 {
        void ResetPage();
        /// <summary>
        /// With no return value, a lookup result can only be left in dsBase or dataIn.
        /// </summary>
        void On_Lookup(dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn);
        dsBaseClass.dsBaseClass Before_Lookup(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Lookup(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass Before_Ship(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_Ship(dsBaseClass.dsBaseClass dsBase, PackageDataOut package);
        dsBaseClass.dsBaseClass On_Shipment_Totals(dsBaseClass.dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment);
        dsBaseClass.dsBaseClass After_Last_Package(dsBaseClass.dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment);
        dsBaseClass.dsBaseClass After_Peripherals(dsBaseClass.dsBaseClass dsBase);
        void On_VoidShipment(dsBaseClass.dsBaseClass dsBase, ShipmentDataOut shipment);
        void On_VoidPackage(dsBaseClass.dsBaseClass dsBase, PackageDataOut package);
        dsBaseClass.dsBaseClass GetShippingNotes(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass GetDropDownListValues(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass SetDropDownListValues(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_SWOG_Add(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_SWOG_Add(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_International(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_International(dsBaseClass.dsBaseClass dsBase);

        dsBaseClass.dsBaseClass Before_RateShop(dsBaseClass.dsBaseClass dsBase);
        dsBaseClass.dsBaseClass After_RateShop(dsBaseClass.dsBaseClass dsBase);
    }

    public interface ISpecialServicePlugin {
        void SetSpecialServices(dsBaseClass.dsBaseClass dsBase);
    }

    /// <summary>
    /// Labels come from LoginRoleAttribute; the main roles are numbered NotProvided 0, StandardUser
    /// 1, PowerUser 2, CSR 3 and Administrator 4.
    /// </summary>
    public enum LoginRole {

        [LoginRoleAttribute("")]
        NotProvided,

        [LoginRoleAttribute("Standard User")]
        StandardUser,

        [LoginRoleAttribute("Power User")]
        PowerUser,

        [LoginRoleAttribute("CSR")]
        CSR,

        [LoginRoleAttribute("Administrator")]
        Administrator,

        // Other names for the roles above; each carries its role's label, so a role read back by
        // name finds the same label whichever name it has.
        [LoginRoleAttribute("")]
        None = NotProvided,

        /// <summary>
        /// Manager equals PowerUser, value 2.
        /// </summary>
        [LoginRoleAttribute("Power User")]
        Manager = PowerUser,

        [LoginRoleAttribute("Administrator")]
        Admin = Administrator,

        /// <summary>
        /// Admin, MasterAdmin and Administrator all equal 4, so a stored 4 does not say which name
        /// was used, and turning the value back into a name gives only one of the three.
        /// </summary>
        [LoginRoleAttribute("Administrator")]
        MasterAdmin = Administrator
    }

    public delegate void NoDataReturnedDelegate();

    public enum ReportAccessLocation {
        ShipmentHistory,
        Reports,
        Both,
        Other
    }

    public enum ReportFormat {
        PDF,
        Label,
        CSV,
        TEXT,
        XLS,
        XLSX
    }

    public enum ReportGroup {
        Domestic,
        International,
        Freight,
        Package,
        Hazmat,
        Label
    }

    public enum ReportType {
        Manifest,
        Document,
        Custom,
        Chart
    }

    /// <summary>
    /// Auto is 0, so an unset SetValueType field reads as Auto.
    /// </summary>
    public enum SetValueType {
        Auto,
        Prompt,
        Optional
    }

    [Serializable]
    public enum ShippingNoteType {
        Information,
        Warning,
        General,
        Transit,
        Weather,
        Temperature,
        Address,
        WarnHigh,
        AddressWarning,
        /// <summary>
        /// Info is value 10, a member separate from Information (0), not an alias; Error is 9 and
        /// MissingSpecialServiceValues 19, so a new member put before the end renumbers those after
        /// it.
        /// </summary>
        Error, Info, Caution, Normal, Diagnostic, ShippingInstruction, ShippingNote,
        ToAddressError, ToAddressInformation, AddSpecialService, MissingSpecialServiceValues
    }
}
