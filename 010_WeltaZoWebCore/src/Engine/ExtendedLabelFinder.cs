/*
 * Reads extended label definitions for a site from the rstExtendedLabels table, picks one by name
 * or by matching a shipment's sending company, and renders the chosen one as a ZPL fragment. Each
 * finder method opens its own OLE DB connection and maps rows into ExtendedLabelInfo objects.
 * GetLabelMatch chooses from such a list. GetLayout turns the stored image into a 1-bit bitmap and
 * fills one of four ZPL templates with it and with the banner and QR text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Integration.Database;
using System.Data.OleDb;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Core.Engine
{
    public static class ExtendedLabelFinder
    {
        /// <summary>
        /// Returns every row for the site, enabled or not, in reader order, and an unknown site
        /// gives an empty list. The casts for LabelImage and Layout throw if a row holds NULL or
        /// another type there. Text columns become an empty string on NULL.
        /// </summary>
        public static List<ExtendedLabelInfo> GetExtendedLabel(string siteName)
        {
            var rtn = new List<ExtendedLabelInfo>();
            string command = "Select * from rstExtendedLabels where SiteName = ?";
            using (OleDbConnection connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand cmd = new OleDbCommand(command, connection))
                {
                    // OLE DB binds ? markers by position, so the parameter name is only a label
                    // and the order of adding is what counts.
                    cmd.Parameters.AddWithValue("@SiteName", siteName);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ExtendedLabelInfo info = new ExtendedLabelInfo();

                            info.BannerText = reader["LabelText"].ToString();
                            info.ConditionValue = reader["ConditionValue"].ToString();
                            info.ConditionWhen = reader["ConditionWhen"].ToString();
                            info.ImageContent = (byte[])reader["LabelImage"];
                            info.layout = (int)reader["Layout"];
                            info.QRContent = reader["LabelQR"].ToString();

                            rtn.Add(info);
                        }
                        reader.Close();
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Unlike GetExtendedLabel, this also filters on LabelName and Enabled = 1 and maps only
        /// the first returned row. Null means the site has no enabled label of that name.
        /// </summary>
        public static ExtendedLabelInfo GetLabelByName(string siteName, string labelName)
        {
            ExtendedLabelInfo rtn = null;
            string command = "Select * from rstExtendedLabels where SiteName = ? and LabelName = ? and Enabled = 1";
            using (OleDbConnection connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand cmd = new OleDbCommand(command, connection))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.Parameters.AddWithValue("@LabelName", labelName);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            rtn = new ExtendedLabelInfo();

                            rtn.BannerText = reader["LabelText"].ToString();
                            rtn.ConditionValue = reader["ConditionValue"].ToString();
                            rtn.ConditionWhen = reader["ConditionWhen"].ToString();
                            rtn.ImageContent = (byte[])reader["LabelImage"];
                            rtn.layout = (int)reader["Layout"];
                            rtn.QRContent = reader["LabelQR"].ToString();
                        }
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Returns the first label in list order whose ConditionWhen is exactly "FromCompany"
        /// (case-sensitive) and whose ConditionValue equals dsBase.FromCompany ignoring case;
        /// otherwise returns null. Example: the values "North" and "north" match, but a
        /// ConditionWhen of "fromcompany" is skipped.
        /// </summary>
        public static ExtendedLabelInfo GetLabelMatch(dsBaseClass dsBase, List<ExtendedLabelInfo> labels)
        {
            foreach (var label in labels)
            {
                if (label.ConditionWhen == "FromCompany" && dsBase.FromCompany.Equals(label.ConditionValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    return label;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Holds one label row; layout selects the template used in GetLayout.
    /// </summary>
    public class ExtendedLabelInfo
    {
        public string QRContent;
        public string BannerText;
        public int layout; //1 – Image Only; 2 – Image + Banner; 3 – Image + QR; 4 – All
        public byte[] ImageContent;
        public string ConditionWhen;
        public string ConditionValue;
    }

    public static class ExtendedLabelLayouts
    {
        /// <summary>
        /// These are ZPL templates, and GetLayout replaces {IMAGE}, {BANNERTEXT} and {QRCODE} in
        /// them. ^FO sets a field origin, ^GB draws a line and ^BQ draws a QR code. Layouts 2 and 4
        /// add the banner and its rule line; layouts 3 and 4 add the QR code.
        /// </summary>
        private static readonly string layout1 = @"^FO0,0{IMAGE}^FS^FO0,406^GB812,0,2^FS";

        private static readonly string layout2 = @"^FO0,0{IMAGE}^FS^FO0,375^A0N,33,33^FB800,1,0,C,0^FD{BANNERTEXT}^FS^FO0,406^GB812,0,2^FS^FO0,360^GB812,0,2^FS";

        private static readonly string layout3 = @"^FO0,0{IMAGE}^FS^FO605,60^BQ,2,6^FDQM,A{QRCODE}^FS^FO0,406^GB812,0,2^FS";

        private static readonly string layout4 = @"^FO0,0{IMAGE}^FS^FO0,375^A0N,33,33^FB800,1,0,C,0^FD{BANNERTEXT}^FS^FO605,60^BQ,2,6^FDQM,A{QRCODE}^FS^FO0,406^GB812,0,2^FS^FO0,360^GB812,0,2^FS";

        /// <summary>
        /// ImageContent must hold bytes that System.Drawing can decode, or FromStream throws. A
        /// layout outside 1 to 4 yields an empty string rather than an error. Banner and QR text
        /// are inserted exactly as given.
        /// </summary>
        public static string GetLayout(ExtendedLabelInfo info)
        {
            //get zpl for image and put into zpl string for inclusion in final output.
            string zplImg;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(info.ImageContent))
            {
                System.Drawing.Image img = System.Drawing.Bitmap.FromStream(ms);
                System.Drawing.Bitmap myBitmap = new System.Drawing.Bitmap(img);

                // Cloning to Format1bppIndexed reduces the image to one bit per pixel, and the
                // resolution is set to 203 dpi before ZPLConverter receives it.
                System.Drawing.Bitmap result = myBitmap.Clone(new System.Drawing.Rectangle(0, 0, myBitmap.Width, myBitmap.Height), System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
                result.SetResolution(203.0f, 203.0f);

                zplImg = ZPLConverter.BitmapToZPL(result);
            }

            System.Text.StringBuilder strbld = null;
            switch (info.layout)
            {
                case 1: //1 – Image Only;
                    strbld = new StringBuilder(layout1);
                    strbld.Replace("{IMAGE}", zplImg);
                    break;
                case 2: //2 – Image + Banner; 
                    strbld = new StringBuilder(layout2);
                    strbld.Replace("{IMAGE}", zplImg);
                    strbld.Replace("{BANNERTEXT}", info.BannerText);
                    break;
                case 3: //3 – Image + QR;
                    strbld = new StringBuilder(layout3);
                    strbld.Replace("{IMAGE}", zplImg);
                    strbld.Replace("{QRCODE}", info.QRContent);
                    break;
                case 4: //4 – All
                    strbld = new StringBuilder(layout4);
                    strbld.Replace("{IMAGE}", zplImg);
                    strbld.Replace("{BANNERTEXT}", info.BannerText);
                    strbld.Replace("{QRCODE}", info.QRContent);
                    break;
                default:
                    strbld = new StringBuilder();
                    break;
            }
            return strbld.ToString();
        }
    }
}
