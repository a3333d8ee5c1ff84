/*
 * Merges a sequence of PDF byte arrays into one PDF held in memory. Combine opens an iText
 * document over a memory stream and copies each page of every non-empty source as an imported
 * template sized to its source page. It then sets an open action and closes the document to
 * produce the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace WeltaZo.Web.Core.Engine.PeripheralObjects
{
    internal class PdfCombiner : IDisposable
    {
        private bool disposed;
        public PdfCombiner()
        {

        }

        /// <summary>
        /// combines multiple pdfs in to a single pdf while maintaining
        /// text searchability
        /// </summary>
        /// <param name="documents">list of source pdfs as a byte array</param>
        /// <returns>pdf file as a byte array</returns>
        public byte[] Combine(IEnumerable<byte[]> documents)
        {
            // Null or empty input yields null rather than an empty PDF.
            if (documents == null || documents.Count() == 0)
            {
                return null;
            }

            using (var mainStream = new MemoryStream())
            {
                var document = new Document();
                var mainCopy = PdfWriter.GetInstance(document, mainStream);
                document.Open();
                PdfContentByte cb = mainCopy.DirectContent;

                foreach (var documentBytes in documents)
                {
                    // Zero-length entries are skipped without error.
                    if (documentBytes.Length == 0)
                    {                        
                        continue;
                    }
                    var source = new PdfReader(documentBytes);
                    
                    for (var pageNumber = 1; pageNumber <= source.NumberOfPages; pageNumber++)
                    {
                        var tempPage = source.GetPageSize(pageNumber);
                        // The size must be set before NewPage, because it applies to the page that
                        // NewPage starts.
                        document.SetPageSize(tempPage);
                        document.NewPage();

                        var page = mainCopy.GetImportedPage(source, pageNumber);
                        int rotation = source.GetPageRotation(pageNumber);
                        // Quarter-turned pages are drawn with a matrix that rotates the template
                        // 90 degrees and shifts it up by the rotated page height so it lands
                        // inside the page; other pages are placed unchanged at the origin.
                        if (rotation == 90 || rotation == 270)
                        {
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, source.GetPageSizeWithRotation(pageNumber).Height);
                        }
                        else
                        {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                }

                float size = 85;
                // The document opens at page 1 at 85% zoom, and negative left and top leave the
                // view position unchanged.
                var destination = new PdfDestination(PdfDestination.XYZ, -1, -1, size / 100);
                var action = PdfAction.GotoLocalPage(1, destination, mainCopy);
                mainCopy.SetOpenAction(action);
                // Closing flushes the writer, so it must precede ToArray or the bytes would be
                // incomplete.
                document.Close();
                return mainStream.ToArray();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
               
            }
            disposed = true;
        }
        ~PdfCombiner()
        {
            Dispose(false);
        }
    }
}
