namespace WeltaZo.Integration.Shipping.DE.Destinations.SimpleDispatch
{
    namespace StandardFormat
    {
        /// <summary>
        /// The tables of the close data set that StandardData fills: the packages first, then their
        /// special services.
        /// </summary>
        internal static class StandardType
        {
            public const int Shipments = 0;
            public const int SpecialServices = 1;
        }

        /// <summary>
        /// One package line of the close file: the fields StandardFormat.Build fills, in its order,
        /// over the numbered columns of the export record (the last column stays empty).
        /// </summary>
        internal class StandardRecord : aOv.ShipmentExportRecord
        {
            public string UserInd { get { return Column0; } set { Column0 = value; } }
            public string AccountNumber { get { return Column1; } set { Column1 = value; } }
            public string CompanyName { get { return Column2; } set { Column2 = value; } }
            public string Contact { get { return Column3; } set { Column3 = value; } }
            public string Address1 { get { return Column4; } set { Column4 = value; } }
            public string Address2 { get { return Column5; } set { Column5 = value; } }
            public string City { get { return Column6; } set { Column6 = value; } }
            public string State { get { return Column7; } set { Column7 = value; } }
            public string Zip { get { return Column8; } set { Column8 = value; } }
            public string CountryCode { get { return Column9; } set { Column9 = value; } }
            public string Server { get { return Column10; } set { Column10 = value; } }
            public string ClientID { get { return Column11; } set { Column11 = value; } }
            public string ShipToClientID { get { return Column12; } set { Column12 = value; } }
            public string ShipperAccountNumber { get { return Column13; } set { Column13 = value; } }
            public string ShipToCompanyName { get { return Column14; } set { Column14 = value; } }
            public string ShipToContactName { get { return Column15; } set { Column15 = value; } }
            public string ShipToAddress1 { get { return Column16; } set { Column16 = value; } }
            public string ShipToAddress2 { get { return Column17; } set { Column17 = value; } }
            public string ShipToCity { get { return Column18; } set { Column18 = value; } }
            public string ShipToState { get { return Column19; } set { Column19 = value; } }
            public string ShipToZip { get { return Column20; } set { Column20 = value; } }
            public string ShipToCountryCode { get { return Column21; } set { Column21 = value; } }
            public string ShipToEmail { get { return Column22; } set { Column22 = value; } }
            public string ShipToPhone { get { return Column23; } set { Column23 = value; } }
            public string ReferenceCode1 { get { return Column24; } set { Column24 = value; } }
            public string ReferenceCode2 { get { return Column25; } set { Column25 = value; } }
            public string ReferenceCode3 { get { return Column26; } set { Column26 = value; } }
            public string ReferenceCode4 { get { return Column27; } set { Column27 = value; } }
            public string Weight { get { return Column28; } set { Column28 = value; } }
            public string Length { get { return Column29; } set { Column29 = value; } }
            public string Width { get { return Column30; } set { Column30 = value; } }
            public string Height { get { return Column31; } set { Column31 = value; } }
            public string Tracking { get { return Column32; } set { Column32 = value; } }
            public string CallTag { get { return Column33; } set { Column33 = value; } }
            public string HazardousMaterials { get { return Column34; } set { Column34 = value; } }
            public string OversizedItem { get { return Column35; } set { Column35 = value; } }
            public string UnboxedItem { get { return Column36; } set { Column36 = value; } }
            public string COD { get { return Column37; } set { Column37 = value; } }
            public string CashiersCheckOnly { get { return Column38; } set { Column38 = value; } }
            public string CODAmount { get { return Column39; } set { Column39 = value; } }
            public string SignatureRequired { get { return Column40; } set { Column40 = value; } }
            public string SignatureType { get { return Column41; } set { Column41 = value; } }
            public string InsurancePerPackage { get { return Column42; } set { Column42 = value; } }
            public string DeclaredValue { get { return Column43; } set { Column43 = value; } }
            public string HasDeclaredValue { get { return Column44; } set { Column44 = value; } }
            public string DropDate { get { return Column45; } set { Column45 = value; } }
        }
    }
}
