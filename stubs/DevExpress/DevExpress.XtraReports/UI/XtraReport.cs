// Stand-in for DevExpress.XtraReports.UI.XtraReport (DevExpress, not served): keeps bands, properties and bound data; CreateDocument/ExportToPdf write a plain PDF of the bands' texts.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Native;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport : Band, ISupportInitialize
    {
        private IList printRows;
        private int printRowIndex = -1;
        private PrintedDocument document;

        public XtraReport()
        {
            Bands = new BandCollection(this);
        }

        public BandCollection Bands { get; }
        public XRComponentCollection ComponentStorage { get; } = new XRComponentCollection();
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        public int PageHeight { get; set; } = 1100;
        public int PageWidth { get; set; } = 850;
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public bool Landscape { get; set; }
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>The data row being printed (null outside printing or without data).</summary>
        public object GetCurrentRow()
        {
            return printRows != null && printRowIndex >= 0 && printRowIndex < printRows.Count ? printRows[printRowIndex] : null;
        }

        /// <summary>The data row printed after the current one (null at the last row).</summary>
        public object GetNextRow()
        {
            return printRows != null && printRowIndex + 1 >= 0 && printRowIndex + 1 < printRows.Count ? printRows[printRowIndex + 1] : null;
        }

        internal void SetPrintRows(IList rows, int index)
        {
            printRows = rows;
            printRowIndex = index;
        }

        public void CreateDocument()
        {
            document = new ReportPrinter().Print(this);
        }

        /// <summary>
        /// Runs CreateDocument synchronously and checks the token only once, before it starts,
        /// whereas DevExpress builds the document asynchronously and can observe cancellation while
        /// it works.
        /// </summary>
        public Task CreateDocumentAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            CreateDocument();
            return Task.FromResult(0);
        }

        public void ExportToPdf(Stream stream)
        {
            ExportToPdf(stream, null);
        }

        /// <summary>
        /// The options argument is ignored here, while the DevExpress PDF export applies the
        /// settings it carries.
        /// </summary>
        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
            if (document == null)
            {
                CreateDocument();
            }
            PdfDocumentWriter.Write(this, document, stream);
        }

        public void ExportToPdf(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                ExportToPdf(stream, null);
            }
        }

        public Task ExportToPdfAsync(Stream stream, PdfExportOptions options = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ExportToPdf(stream, options);
            return Task.FromResult(0);
        }
    }
}
