/*
 * Answers requests that cancel, preview or import a package rate sheet whose details are kept in
 * the session as a PackageRateTransaction. Page_Load resolves the uploaded file inside the
 * transaction directory through GetValidatedFilePath. For cancel it deletes the file and the
 * session entry. For preview it checks that the file is small printable ASCII, converts it from
 * carrier format where needed, and writes an HTML table of it. For import it loads corporate or
 * negotiated rates, logs the change and deletes the file. The table reads the carrier, service and
 * zone header rows in that order, the first fixing the column count the rest must match, then data
 * rows; format failures surface as PackageRateException subtypes that Page_Load turns into
 * messages.
 */
namespace WeltaZo.ManagementConsole.Views
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    using Components;

    /// <summary>
    /// Provides Preview for Package Rates
    /// </summary>
    public class PackageRatesPreview : BasePage
    {
        /// <summary>
        /// Csv line tokenizer
        /// </summary>
        private CsvLineTokenizer tokenizer = new CsvLineTokenizer();

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageRatesPreview" /> class.
        /// </summary>
        public PackageRatesPreview()
            : base(TabNames.Carriers)
        {
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The response is wiped here and ended at the bottom, so the body holds only what the
            // chosen action writes. A request with no action, or no transaction in the session,
            // returns an empty body.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.AddHeader(@"Content-Type", @"text/plain");
            Response.AddHeader(@"Cache-Control", @"no-cache");

            if (Request.QueryString.HasKeys() &&
                !string.IsNullOrWhiteSpace(Request.QueryString["action"]))
            {
                var action = Request.QueryString["action"];
                // Cancel, preview and import all act on the file recorded earlier in this session.
                // If the entry is missing or not a PackageRateTransaction, nothing is done.
                var transaction = Session[ImportDefs.PackageRateTransactionDef] as PackageRateTransaction;

                if (transaction != null)
                {
                    // Any exception in this cancel block, including a null RateFile or a rejected
                    // path, is caught with no output. Control then falls through to the next
                    // block, which resolves the path again.
                    try
                    {
                        // Only the name part of RateFile is used. It is re-rooted under the
                        // transaction directory and checked to lie inside it.
                        var filePath = this.GetValidatedFilePath(
                            ImportDefs.PackageRateTransactionDirectory,
                            transaction.RateFile.Name);

                        // Cancel removes both the file and the session entry, so a later preview
                        // or import in this session finds no transaction.
                        if (action == "cancel")
                        {
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }

                            Session.Remove(ImportDefs.PackageRateTransactionDef);
                            Response.Write(string.Empty);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Resolved again because the cancel block's variable is out of scope. A
                        // bad path now lands in the general catch below.
                        var filePath = this.GetValidatedFilePath(
                            ImportDefs.PackageRateTransactionDirectory,
                            transaction.RateFile.Name);

                        if (action == "preview")
                        {
                            // VALIDATE FILE
                            string message = string.Empty;
                            // Conversion and table building only happen once the file exists, is
                            // at most 1,000,000 bytes, and holds only printable ASCII, CR and LF.
                            if (IsAsciiTextFile(filePath, out message))
                            {
                                // convert from carrier format
                                ConvertFromCarrierFormat(transaction.CarrierAbbreviation, filePath);

                                // generate html table preview
                                var previewHtmlTable = GenerateStandardHTMLTable(transaction.CarrierAbbreviation, filePath);
                                // Header and data format errors raised while building the table
                                // are PackageRateException subtypes. They reach the
                                // friendly-message catch below instead of this write.
                                Response.Write(previewHtmlTable);
                            }
                            else if (!string.IsNullOrEmpty(message))
                            {
                                Response.Write(string.Format("<p class=\"error-message m-centered\">{0}</p>", message));
                            }
                            else
                            {
                                Response.Write(@"<p class=""error-message m-centered"">Rate Sheet not found or invalid.</p>");
                            }
                        }

                        // The COMPLETE entry is logged only after the loader returns. A loader
                        // exception therefore leaves no COMPLETE entry and skips the file delete
                        // below.
                        if (action == "import")
                        {
                            // Corporate imports pass the corporate usage to the loader, and
                            // Reference then logs that usage.
                            if (transaction.Mode == PackageRateTransactionMode.Corporate)
                            {
                                this.LoadCorporateRates(transaction);
                                Response.Write(@"<p class=""success-message m-centered"">Import Complete!</p>");
                                StandardFormatRateImporter.LogChange(
                                        transaction.Mode.ToString(),
                                        transaction.FileName,
                                        transaction.UserName,
                                        transaction.CarrierAbbreviation,
                                        transaction.RateType,
                                        transaction.EffectiveDate,
                                        transaction.Reference,
                                        @"IMPORT",
                                        @"COMPLETE",
                                        string.Empty);
                            }

                            // Negotiated imports are keyed by SiteAccountID. Reference logs
                            // AccountNumber when it is not blank, else the site account ID.
                            if (transaction.Mode == PackageRateTransactionMode.Negotiated)
                            {
                                this.LoadNegotiatedRates(transaction);
                                Response.Write(@"<p class=""success-message m-centered"">Import Complete!</p>");
                                StandardFormatRateImporter.LogChange(
                                        transaction.Mode.ToString(),
                                        transaction.FileName,
                                        transaction.UserName,
                                        transaction.CarrierAbbreviation,
                                        transaction.RateType,
                                        transaction.EffectiveDate,
                                        transaction.Reference,
                                        @"IMPORT",
                                        @"COMPLETE",
                                        string.Empty);
                            }

                            // The file is removed only when import gets this far without an
                            // exception; after a failure both the file and the session transaction
                            // remain.
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }
                        }
                    }
                    catch (PackageRateException ex)
                    {
                        // Covers the validation exceptions from the row builders and the
                        // empty-table check. The text from GetFriendlyMessage is written in an
                        // error paragraph, and no FAILED entry is logged for these.
                        Response.Write(string.Format(
                            "<p class=\"error-message m-centered\">{0}</p>",
                            PackageRateErrorMessages.GetFriendlyMessage(ex)));
                    }
                    catch (Exception ex)
                    {
                        // Any other exception gets a generic message and a FAILED log entry
                        // carrying the exception text. The entry is recorded with action IMPORT
                        // even when the request was a preview.
                        Response.Write(@"<p class=""error-message m-centered"">Import process failed. See logs for details.</p>");
                        StandardFormatRateImporter.LogChange(
                                transaction.Mode.ToString(),
                                transaction.FileName,
                                transaction.UserName,
                                transaction.CarrierAbbreviation,
                                transaction.RateType,
                                transaction.EffectiveDate,
                                transaction.Reference,
                                @"IMPORT",
                                @"FAILED",
                                ex.Message);
                    }
                }
            }

            // Response.End stops the rest of the page pipeline after flushing, so no page markup
            // follows the text written above.
            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// Returns true only for an existing file of at most 1,000,000 bytes whose decoded
        /// characters are all LF, CR or codes 32 to 126. Every false result sets a non-empty
        /// message.
        /// </summary>
        private bool IsAsciiTextFile(string path, out string message)
        {
            if (File.Exists(path))
            {
                // Only IOException becomes the load-failed message. Other exceptions from opening
                // or reading propagate to Page_Load's general catch.
                try
                {
                    var fileInfo = new FileInfo(path);
                    // Size is checked before reading, so a large upload is rejected without
                    // scanning it: 1,000,001 bytes fails, 1,000,000 passes.
                    if (fileInfo.Length > 1000000)
                    {
                        message = @"Rate sheet is too large.";
                        return false;
                    }

                    // The reader decodes bytes into characters with its default encoding, so the
                    // checks below see characters; any character above 126 fails.
                    using (var stream = new StreamReader(fileInfo.OpenRead()))
                    {
                        int currChar;
                        while ((currChar = stream.Read()) != -1)
                        {
                            switch (currChar)
                            {
                                // line feeds
                                case 10:
                                    break;
                                // carriage returns
                                case 13:
                                    break;
                                default:
                                    // Tab (9) and every other control code fail the file, as does
                                    // anything from 127 upward; only space through tilde pass.
                                    if (currChar > 31 && currChar < 127)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        message = @"Rate sheet is invalid.";
                                        return false;
                                    }
                            }
                        }
                    }

                    message = string.Empty;
                    return true;
                }
                catch (IOException)
                {
                    message = @"Rate sheet failed to load.";
                    return false;
                }
            }
            else
            {
                message = @"Rate sheet not found";
                return false;
            }
        }

        /// <summary>
        /// Only the abbreviation CAL, compared without regard to case, triggers a conversion, which
        /// is handed the file path. The preview table is then read from the same path.
        /// </summary>
        private void ConvertFromCarrierFormat(string carrierAbbreviation, string targetFile)
        {
            if (string.Compare(carrierAbbreviation, @"CAL", true) == 0)
            {
                OnTracFormatRateFormater.ConvertToStandardFormat(targetFile);
            }
        }

        /// <summary>
        /// Loads the corporate rates.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        private void LoadCorporateRates(PackageRateTransaction transaction)
        {
            // Passes the rate file, effective date, rate type and corporate usage; no account is
            // involved for this mode.
            StandardFormatRateImporter.LoadCorpRates(
                transaction.RateFile,
                transaction.EffectiveDate,
                transaction.RateType,
                transaction.CorpRateUsage);
        }

        /// <summary>
        /// Loads the negotiated rates.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        private void LoadNegotiatedRates(PackageRateTransaction transaction)
        {
            // Passes SiteAccountID, not AccountNumber, together with the file, date and rate type.
            StandardFormatRateImporter.LoadNegRates(
                transaction.RateFile,
                transaction.SiteAccountID,
                transaction.EffectiveDate,
                transaction.RateType);
        }

        /// <summary>
        /// Generates the standard html columnar table.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <param name="file">The file.</param>
        /// <returns>String</returns>
        private string GenerateStandardHTMLTable(string carrier, string file)
        {
            var table = new HtmlGenericControl("table");
            table.Attributes.Add("id", "ratePreview");

            using (var reader = new StreamReader(file))
            {
                // The three header rows must come first and in this order. MakeCarrierRow sets
                // size, and the service, zone and non-blank data rows must each have exactly that
                // many cells.
                int size;
                table.Controls.Add(this.MakeCarrierRow(reader, carrier, out size));
                table.Controls.Add(this.MakeServiceRow(reader, size));
                table.Controls.Add(this.MakeZoneRow(reader, size));

                // Blank lines give null and are skipped, so trailing empty lines never count as
                // data.
                while (!reader.EndOfStream)
                {
                    var row = this.MakeDataRow(reader, size);
                    if (row != null)
                    {
                        table.Controls.Add(row);
                    }
                }

                // Three controls means only the header rows were added, so a file with headers but
                // no data row is rejected.
                if (table.Controls.Count == 3)
                {
                    throw new PackageRateMissingDataException();
                }
            }

            using (var stringWriter = new StringWriter())
            {
                using (var htmlWriter = new HtmlTextWriter(stringWriter))
                {
                    // InnerText set on the cells is HTML-encoded when rendered, so text from the
                    // file appears as literal text in the returned markup.
                    table.RenderControl(htmlWriter);
                    return stringWriter.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Resolves fileName under directory path. It throws a plain Exception, handled by
        /// Page_Load's general catch, when either input is empty or fails a check.
        /// </summary>
        private string GetValidatedFilePath(string path, string fileName)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception(@"Invalid File Path");
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new Exception(@"Invalid File Path");
            }

            // Both inputs are URL-decoded before checking, so encoded characters are judged in
            // decoded form. The directory is made absolute so the prefix test below compares full
            // paths.
            var fullPath = Path.GetFullPath(HttpUtility.UrlDecode(path));
            if (fullPath.IndexOfAny(Path.GetInvalidPathChars()) > -1)
            {
                throw new Exception(@"Invalid File Path");
            }

            var unEscapedFileName = HttpUtility.UrlDecode(fileName);
            // Invalid file name characters include the directory separators, so a decoded name
            // such as ../x, sent as ..%2Fx, is rejected here.
            if (unEscapedFileName.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                throw new Exception(@"Invalid File Path");
            }

            var unEscapedFilePath = Path.Combine(fullPath, unEscapedFileName);
            // Last check: the combined path must begin with the resolved directory, compared
            // without regard to case.
            if (!unEscapedFilePath.StartsWith(fullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(@"Invalid File Path");
            }

            return unEscapedFilePath;
        }

        /// <summary>
        /// Makes the carrier row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="size">The size.</param>
        /// <returns>HtmlGenericControl</returns>
        /// <exception cref="PackageRateMissingCarrierRowException"></exception>
        /// <exception cref="PackageRateMissingCarrierAbbreviationException"></exception>
        /// <exception cref="PackageRateFileAndSelectedCarrierMismatchException"></exception>
        /// <exception cref="PackageRateInvalidCarrierAbbreviationException"></exception>
        private HtmlGenericControl MakeCarrierRow(StreamReader reader, string carrierAbbreviation, out int size)
        {
            // An empty file fails here before any row is built.
            if (reader.EndOfStream)
            {
                throw new PackageRateMissingCarrierRowException();
            }

            var row = new HtmlGenericControl(@"tr");
            // One tokenizer instance is shared by every row this page reads.
            var tokens = this.tokenizer.GetTokenArray(reader.ReadLine());
            // At least a label column and one carrier column are required. The token count then
            // fixes the width of every later row: Weight,CAL,CAL gives size 3.
            if (tokens.Length < 2)
            {
                throw new PackageRateMissingCarrierAbbreviationException();
            }

            size = tokens.Length;

            // ignore first col (Weight Label)
            row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = tokens[0].Trim() });

            for (int index = 1; index < tokens.Length; index++)
            {
                var token = tokens[index].Trim();
                if (string.IsNullOrWhiteSpace(token))
                {
                    throw new PackageRateMissingCarrierAbbreviationException();
                }

                // Every carrier column must equal the carrier chosen for the transaction, ignoring
                // case. A file for another carrier is therefore refused at its first row.
                if (string.Compare(token, carrierAbbreviation, true) != 0)
                {
                    throw new PackageRateFileAndSelectedCarrierMismatchException();
                }

                // Reached only for tokens equal to the selected abbreviation, so this rejects a
                // selected abbreviation holding anything but letters and digits.
                if (token.Any(y => !char.IsLetterOrDigit(y)))
                {
                    throw new PackageRateInvalidCarrierAbbreviationException();
                }

                row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = token });
            }

            return row;
        }

        /// <summary>
        /// Makes the service row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="size">The size.</param>
        /// <returns>HtmlGenericControl</returns>
        /// <exception cref="PackageRateMissingServiceRowException"></exception>
        /// <exception cref="PackageRateHeadersLengthMismatchException"></exception>
        /// <exception cref="PackageRateMissingServiceCodeException"></exception>
        /// <exception cref="PackageRateInvalidServiceCodeException"></exception>
        private HtmlGenericControl MakeServiceRow(StreamReader reader, int size)
        {
            if (reader.EndOfStream)
            {
                throw new PackageRateMissingServiceRowException();
            }

            var row = new HtmlGenericControl(@"tr");
            var tokens = this.tokenizer.GetTokenArray(reader.ReadLine());
            // Must have exactly as many columns as the carrier row; with size 3, a two-cell line
            // such as Service,GND throws.
            if (tokens.Length != size)
            {
                throw new PackageRateHeadersLengthMismatchException();
            }

            // ignore first col (Weight Label)
            row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = tokens[0].Trim() });

            for (int index = 1; index < tokens.Length; index++)
            {
                var token = tokens[index].Trim();
                if (string.IsNullOrWhiteSpace(token))
                {
                    throw new PackageRateMissingServiceCodeException();
                }

                // Service codes may hold letters and digits only; blank cells were already
                // rejected above.
                if (token.Any(y => !char.IsLetterOrDigit(y)))
                {
                    throw new PackageRateInvalidServiceCodeException();
                }

                row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = token });
            }

            return row;
        }

        /// <summary>
        /// Makes the zone row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="size">The size.</param>
        /// <returns>HtmlGenericControl</returns>
        /// <exception cref="PackageRateMissingZoneRowException"></exception>
        /// <exception cref="PackageRateHeadersLengthMismatchException"></exception>
        /// <exception cref="PackageRateMissingZoneException"></exception>
        /// <exception cref="PackageRateInvalidZoneException"></exception>
        private HtmlGenericControl MakeZoneRow(StreamReader reader, int size)
        {
            if (reader.EndOfStream)
            {
                throw new PackageRateMissingZoneRowException();
            }

            var row = new HtmlGenericControl(@"tr");
            var tokens = this.tokenizer.GetTokenArray(reader.ReadLine());
            if (tokens.Length != size)
            {
                throw new PackageRateHeadersLengthMismatchException();
            }

            // ignore first col (Weight Label)
            row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = tokens[0].Trim() });

            for (int index = 1; index < tokens.Length; index++)
            {
                var token = tokens[index].Trim();
                if (string.IsNullOrWhiteSpace(token))
                {
                    throw new PackageRateMissingZoneException();
                }

                // Zones must be digits only, so 2 and 10 pass while 2A or -2 fail.
                if (token.Any(y => !char.IsDigit(y)))
                {
                    throw new PackageRateInvalidZoneException();
                }

                row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = token });
            }

            return row;
        }

        /// <summary>
        /// Makes the data row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="size">The size.</param>
        /// <returns>HtmlGenericControl</returns>
        /// <exception cref="PackageRateDataLengthMismatchException"></exception>
        /// <exception cref="PackageRateInvalidWeightException"></exception>
        /// <exception cref="PackageRateInvalidRateException"></exception>
        private HtmlGenericControl MakeDataRow(StreamReader reader, int size)
        {
            var row = new HtmlGenericControl(@"tr");
            var lineData = reader.ReadLine();
            // A blank line, or one whose cells are all blank, gives null, which the caller skips
            // rather than treating as a short row.
            if (string.IsNullOrWhiteSpace(lineData))
            {
                return null;
            }

            var tokens = this.tokenizer.GetTokenArray(lineData);
            if (tokens.All(x => string.IsNullOrWhiteSpace(x.Trim())))
            {
                return null;
            }

            // Non-blank rows must match the header width exactly; a short or long row throws
            // rather than being padded or cut.
            if (tokens.Length != size)
            {
                throw new PackageRateDataLengthMismatchException();
            }

            // weight
            var token = tokens[0].Trim();
            // The first cell is the weight: it must parse as a number or be the word Multiplier in
            // any letter case, so 1.5 and MULTIPLIER pass while Max fails.
            if (!IsNumber(token) && string.Compare(token, @"Multiplier", true) != 0)
            {
                throw new PackageRateInvalidWeightException();
            }

            row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = token });

            for (int index = 1; index < tokens.Length; index++)
            {
                // rate
                token = tokens[index].Trim();
                // Rate cells may be left blank, so a row can leave some columns empty. Anything
                // present must parse as a number.
                if (!string.IsNullOrWhiteSpace(token) && !IsNumber(token))
                {
                    throw new PackageRateInvalidRateException();
                }

                row.Controls.Add(new HtmlGenericControl(@"td") { InnerText = token });
            }

            return row;
        }

        /// <summary>
        /// Determines whether the specified value is number.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// <c>true</c> if the specified value is number; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsNumber(string value)
        {
            decimal amount;
            // NumberStyles.Any with the current culture accepts signs, thousands separators,
            // currency symbols, parentheses and exponents; under a culture using $, a value like
            // $12.50 passes. Only parse success matters, and the parsed value is discarded.
            return decimal.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out amount);
        }
    }
}
