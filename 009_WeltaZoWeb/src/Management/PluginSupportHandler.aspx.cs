/*
 * Serves plugin export downloads. A request with RequestType=Export and a File hash is matched
 * against the DLLs in the plugin paths, and a match is zipped and sent as an attachment. Any other
 * request, including a hash that matches nothing, gets the plain text Error.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.IO;
    using System.Web.Helpers;
    using System.Web.UI;
    using WeltaZo.Web.Components;
    using Support.FeatureDetail;

    public class PluginSupportHandler : Page
    {
        #region Methods: Protected
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "text";
            Response.AddHeader("Cache-Control", "no-cache");
            if ((Request["RequestType"] ?? string.Empty) == "Export")
            {
                string requestedFileName = Request["File"] ?? string.Empty;
                var file = this.GetFile(requestedFileName);
                if (file != null)
                {
                    var content = file.CompressAsZip();

                    Response.AddHeader("Connection", "close");
                    Response.AddHeader("content-disposition", $"attachment; filename={Util.FormParameter(Path.ChangeExtension(file.Name, "zip"))};");
                    Response.ContentType = "application/x-zip-compressed";
                    Response.BufferOutput = false;
                    Response.BinaryWrite(content);
                    Response.Flush();
                    // Response.End stops the request here, so the Error write below is reached
                    // only when no file was sent.
                    Response.End();
                    return;
                }
            }

            Response.Write("Error");
        }

        /// <summary>
        /// Searches the top level of every plugin path for the plugin file
        /// whose name matches the requested hash
        /// </summary>
        /// <param name="requestedHash">the hash of the requested plugin file name</param>
        /// <returns>the matching file, or null if none matches</returns>
        private FileInfo GetFile(string requestedHash)
        {
            var finder = new PluginFinder();
            // Only *.dll files directly inside each path are checked, and the first match, in the
            // order GetAllPaths returns paths, is used.
            foreach (var builtInPath in finder.GetAllPaths())
            {
                DirectoryInfo info = new DirectoryInfo(builtInPath);
                foreach (var file in info.GetFiles("*.dll", SearchOption.TopDirectoryOnly))
                {
                    // VerifyHashedPassword rehashes the file name with the salt stored in the
                    // requested hash. It compares the result, so the same name matches any hash
                    // made from it.
                    if (Crypto.VerifyHashedPassword(requestedHash, file.Name))
                    {
                        return file;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
