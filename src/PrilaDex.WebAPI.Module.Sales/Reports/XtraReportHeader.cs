/*
 * Builds the printed header block of a sales document on an A4 page. The left box holds a logo or
 * a company-stamp caption. The middle column holds the document type name, with the issue date and
 * city beneath it. The right column holds the number, the status label and the sale date or
 * period. A caller creates the report and calls one of the FillData overloads, which copy fields
 * into labels and store the logo path. At render time, the two BeforePrint handlers read that path
 * and cancel one of the logo picture and the stamp caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Services;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{

  public class XtraReportHeader : XtraReport
  {

    public XtraReportHeader()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Must run before printing, because the logo handlers read the stored path. A missing issue
    /// date still leaves the comma, so a city of Warszawa alone prints ", Warszawa".
    /// </summary>
    public void FillData(Document document, string logoPath, enumPrintParameterOperationDateFormat format, enumPrintParameterDocumentStatus documentStatus, string documentStatusText)
    {
      this.logoPath = logoPath;
      this.xrLabelDocumentTypeName.Text = document.DocumentTypeName;
      this.xrLabelDocumentNumber.Text = document.DocumentNumber;
      this.xrLabelSaleDateText.Text = this.GetDateText(document.Type, format);
      this.xrLabelSaleDate.Text = this.GetDate(document.SaleDate, format);
      this.xrLabelIssueDate.Text = string.Format("{0}, {1}", (!document.IssueDate.HasValue) ? "" : document.IssueDate.Value.ToString("yyyy-MM-dd"), document.IssueCity);
      this.xrLabelDocumentState.Text = this.GetDocumentStatusText(document.Buffer, documentStatus, documentStatusText);
    }

    /// <summary>
    /// Mirrors the Document overload line for line for a Correction, so a change to one overload
    /// usually belongs in both.
    /// </summary>
    public void FillData(Correction document, string logoPath, enumPrintParameterOperationDateFormat format, enumPrintParameterDocumentStatus documentStatus, string documentStatusText)
    {
      this.logoPath = logoPath;
      this.xrLabelDocumentTypeName.Text = document.DocumentTypeName;
      this.xrLabelDocumentNumber.Text = document.DocumentNumber;
      this.xrLabelSaleDateText.Text = this.GetDateText(document.Type, format);
      this.xrLabelSaleDate.Text = this.GetDate(document.SaleDate, format);
      this.xrLabelIssueDate.Text = string.Format("{0}, {1}", (!document.IssueDate.HasValue) ? "" : document.IssueDate.Value.ToString("yyyy-MM-dd"), document.IssueCity);
      this.xrLabelDocumentState.Text = this.GetDocumentStatusText(document.Buffer, documentStatus, documentStatusText);
    }

    /// <summary>
    /// A null date gives an empty label. Day format gives an ISO date such as 2018-03-15. Any other
    /// format value gives a Polish month name and the year, with no day.
    /// </summary>
    private string GetDate(DateTime? date, enumPrintParameterOperationDateFormat format)
    {
      if (!date.HasValue)
      {
        return "";
      }
      if (format == enumPrintParameterOperationDateFormat.Day)
      {
        return date.Value.ToString("yyyy-MM-dd");
      }
      return date.Value.ToString("MMMM yyyy", new CultureInfo("pl-PL"));
    }

    /// <summary>
    /// The two branches differ: with Day, types 134, 135, 150 and 151 all get the realization
    /// wording. In period mode, only 135 and 151 do, so 134 drops to the advance-payment check and
    /// otherwise reads "okres sprzedaży". Enum.IsDefined receives an int, so it matches only values
    /// defined in enumAdvancePaymentCorrectionCharacters.
    /// </summary>
    private string GetDateText(int type, enumPrintParameterOperationDateFormat format)
    {
      if (format == enumPrintParameterOperationDateFormat.Day)
      {
        switch (type)
        {
          case 134:
          case 135:
          case 150:
          case 151:
            return "data realizacji";
          default:
            {
              if (Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), type))
              {
                return "data otrzymania zaliczki";
              }
              return "data sprzedaży";
            }
        }
      }
      if (type == 135 || type == 151)
      {
        return "okres realizacji";
      }
      if (Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), type))
      {
        return "okres otrzymania zaliczki";
      }
      return "okres sprzedaży";
    }

    /// <summary>
    /// All and any unlisted value both fall back to the buffer flag: a buffered document prints
    /// "BUFOR", anything else "ORYGINAŁ/KOPIA". Own returns the caller's text as given.
    /// </summary>
    private string GetDocumentStatusText(bool isBuffer, enumPrintParameterDocumentStatus documentStatus, string documentStatusText)
    {
      switch (documentStatus)
      {
        case enumPrintParameterDocumentStatus.All:
          if (isBuffer)
          {
            return "BUFOR";
          }
          return "ORYGINAŁ/KOPIA";
        case enumPrintParameterDocumentStatus.Original:
          return "ORYGINAŁ";
        case enumPrintParameterDocumentStatus.Copy:
          return "KOPIA";
        case enumPrintParameterDocumentStatus.OriginalCopy:
          return "ORYGINAŁ/KOPIA";
        case enumPrintParameterDocumentStatus.Nothing:
          return string.Empty;
        case enumPrintParameterDocumentStatus.Own:
          return documentStatusText;
        default:
          if (isBuffer)
          {
            return "BUFOR";
          }
          return "ORYGINAŁ/KOPIA";
      }
    }

    /// <summary>
    /// Cancelling hides the picture when no path is set or the file is absent. Otherwise, ImageUrl
    /// is assigned only now, at render time, so the file is read when the report is printed.
    /// </summary>
    private void xrPictureBoxLogo_BeforePrint(object sender, CancelEventArgs e)
    {
      if (string.IsNullOrEmpty(this.logoPath) || !File.Exists(this.logoPath))
      {
        e.Cancel = true;
      }
      else
      {
        this.xrPictureBoxLogo.ImageUrl = this.logoPath;
      }
    }

    /// <summary>
    /// Uses the inverse of the logo condition, so the "pieczęć firmy" caption prints only when the
    /// logo is hidden.
    /// </summary>
    private void xrLabelStampText_BeforePrint(object sender, CancelEventArgs e)
    {
      if (!string.IsNullOrEmpty(this.logoPath) && File.Exists(this.logoPath))
      {
        e.Cancel = true;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out three 250-wide columns at x 0, 258.5 and 517 in a 105-high band. With 30-unit side
    /// margins on the 827-wide page, the printable width is 767, and the right column ends at 517 +
    /// 250 = 767. FillData overwrites the texts of the labels it fills; the "Nr" and caption labels
    /// keep the texts set here.
    /// </summary>
    private void InitializeComponent()
    {
      this.Detail = new DetailBand();
      this.xrPanelStamp = new XRPanel();
      this.xrPanelStampText = new XRPanel();
      this.xrLabelStampText = new XRLabel();
      this.xrPanel2 = new XRPanel();
      this.xrLabelSaleDate = new XRLabel();
      this.xrLabelSaleDateText = new XRLabel();
      this.xrPanelDocumentInfo = new XRPanel();
      this.xrPanelIssueInfo = new XRPanel();
      this.xrLabelIssueText = new XRLabel();
      this.xrLabelIssueDate = new XRLabel();
      this.xrPanelDocmentName = new XRPanel();
      this.xrLabelDocumentTypeName = new XRLabel();
      this.xrPanel1 = new XRPanel();
      this.xrLabelDocumentNumber = new XRLabel();
      this.xrLabel3 = new XRLabel();
      this.xrPanel3 = new XRPanel();
      this.xrLabelDocumentState = new XRLabel();
      this.TopMargin = new TopMarginBand();
      this.BottomMargin = new BottomMarginBand();
      this.xrPictureBoxLogo = new XRPictureBox();
      ((ISupportInitialize)this).BeginInit();
      Detail.Controls.AddRange(new XRControl[]
      {
        this.xrPanelStamp,
        this.xrPanel2,
        this.xrPanelDocumentInfo,
        this.xrPanel1,
        this.xrPanel3
      });
      Detail.HeightF = 105f;
      Detail.Name = "Detail";
      Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      Detail.TextAlignment = TextAlignment.TopLeft;
      this.xrPanelStamp.Borders = BorderSide.All;
      this.xrPanelStamp.Controls.AddRange(new XRControl[]
      {
        this.xrPictureBoxLogo,
        this.xrPanelStampText
      });
      this.xrPanelStamp.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
      this.xrPanelStamp.Name = "xrPanelStamp";
      this.xrPanelStamp.SizeF = new SizeF(250f, 100f);
      this.xrPanelStamp.StylePriority.UseBorders = false;
      this.xrPanelStampText.Borders = BorderSide.None;
      this.xrPanelStampText.Controls.AddRange(new XRControl[]
      {
        this.xrLabelStampText
      });
      this.xrPanelStampText.LocationFloat = new DevExpress.Utils.PointFloat(2f, 68f);
      this.xrPanelStampText.Name = "xrPanelStampText";
      this.xrPanelStampText.SizeF = new SizeF(246f, 30f);
      this.xrPanelStampText.StylePriority.UseBorders = false;
      this.xrLabelStampText.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, 238);
      this.xrLabelStampText.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
      this.xrLabelStampText.Name = "xrLabelStampText";
      this.xrLabelStampText.Padding = new PaddingInfo(2, 2, 0, 4, 100f);
      this.xrLabelStampText.SizeF = new SizeF(246f, 30.00001f);
      this.xrLabelStampText.StylePriority.UseFont = false;
      this.xrLabelStampText.StylePriority.UsePadding = false;
      this.xrLabelStampText.StylePriority.UseTextAlignment = false;
      this.xrLabelStampText.Text = "pieczęć firmy";
      this.xrLabelStampText.TextAlignment = TextAlignment.BottomCenter;
      this.xrLabelStampText.BeforePrint += new BeforePrintEventHandler(this.xrLabelStampText_BeforePrint);
      this.xrPanel2.Borders = BorderSide.All;
      this.xrPanel2.Controls.AddRange(new XRControl[]
      {
        this.xrLabelSaleDate,
        this.xrLabelSaleDateText
      });
      this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(517f, 60.00001f);
      this.xrPanel2.Name = "xrPanel2";
      this.xrPanel2.SizeF = new SizeF(250f, 39.99999f);
      this.xrPanel2.StylePriority.UseBorders = false;
      this.xrLabelSaleDate.Borders = BorderSide.None;
      this.xrLabelSaleDate.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 238);
      this.xrLabelSaleDate.LocationFloat = new DevExpress.Utils.PointFloat(1.999996f, 1.999996f);
      this.xrLabelSaleDate.Name = "xrLabelSaleDate";
      this.xrLabelSaleDate.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelSaleDate.SizeF = new SizeF(246f, 20f);
      this.xrLabelSaleDate.StylePriority.UseBorders = false;
      this.xrLabelSaleDate.StylePriority.UseFont = false;
      this.xrLabelSaleDate.StylePriority.UsePadding = false;
      this.xrLabelSaleDate.StylePriority.UseTextAlignment = false;
      this.xrLabelSaleDate.Text = "2018-02-31";
      this.xrLabelSaleDate.TextAlignment = TextAlignment.MiddleCenter;
      this.xrLabelSaleDateText.Borders = BorderSide.None;
      this.xrLabelSaleDateText.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, 238);
      this.xrLabelSaleDateText.LocationFloat = new DevExpress.Utils.PointFloat(2f, 22f);
      this.xrLabelSaleDateText.Name = "xrLabelSaleDateText";
      this.xrLabelSaleDateText.Padding = new PaddingInfo(2, 2, 0, 4, 100f);
      this.xrLabelSaleDateText.SizeF = new SizeF(246f, 16f);
      this.xrLabelSaleDateText.StylePriority.UseBorders = false;
      this.xrLabelSaleDateText.StylePriority.UseFont = false;
      this.xrLabelSaleDateText.StylePriority.UsePadding = false;
      this.xrLabelSaleDateText.StylePriority.UseTextAlignment = false;
      this.xrLabelSaleDateText.Text = "data sprzedaży";
      this.xrLabelSaleDateText.TextAlignment = TextAlignment.BottomCenter;
      this.xrPanelDocumentInfo.Borders = BorderSide.None;
      this.xrPanelDocumentInfo.Controls.AddRange(new XRControl[]
      {
        this.xrPanelIssueInfo,
        this.xrPanelDocmentName
      });
      this.xrPanelDocumentInfo.LocationFloat = new DevExpress.Utils.PointFloat(258.5f, 3.814697E-06f);
      this.xrPanelDocumentInfo.Name = "xrPanelDocumentInfo";
      this.xrPanelDocumentInfo.SizeF = new SizeF(250f, 100f);
      this.xrPanelDocumentInfo.StylePriority.UseBorders = false;
      this.xrPanelIssueInfo.Borders = BorderSide.All;
      this.xrPanelIssueInfo.Controls.AddRange(new XRControl[]
      {
        this.xrLabelIssueText,
        this.xrLabelIssueDate
      });
      this.xrPanelIssueInfo.LocationFloat = new DevExpress.Utils.PointFloat(0f, 60f);
      this.xrPanelIssueInfo.Name = "xrPanelIssueInfo";
      this.xrPanelIssueInfo.SizeF = new SizeF(250f, 40f);
      this.xrPanelIssueInfo.StylePriority.UseBorders = false;
      this.xrLabelIssueText.Borders = BorderSide.None;
      this.xrLabelIssueText.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, 238);
      this.xrLabelIssueText.LocationFloat = new DevExpress.Utils.PointFloat(1.999961f, 22.00001f);
      this.xrLabelIssueText.Name = "xrLabelIssueText";
      this.xrLabelIssueText.Padding = new PaddingInfo(2, 2, 0, 4, 100f);
      this.xrLabelIssueText.SizeF = new SizeF(246f, 16f);
      this.xrLabelIssueText.StylePriority.UseBorders = false;
      this.xrLabelIssueText.StylePriority.UseFont = false;
      this.xrLabelIssueText.StylePriority.UsePadding = false;
      this.xrLabelIssueText.StylePriority.UseTextAlignment = false;
      this.xrLabelIssueText.Text = "data i miejsce wystawienia dokumentu";
      this.xrLabelIssueText.TextAlignment = TextAlignment.BottomCenter;
      this.xrLabelIssueDate.Borders = BorderSide.None;
      this.xrLabelIssueDate.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 238);
      this.xrLabelIssueDate.LocationFloat = new DevExpress.Utils.PointFloat(2.000003f, 2.000003f);
      this.xrLabelIssueDate.Name = "xrLabelIssueDate";
      this.xrLabelIssueDate.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelIssueDate.SizeF = new SizeF(246f, 20f);
      this.xrLabelIssueDate.StylePriority.UseBorders = false;
      this.xrLabelIssueDate.StylePriority.UseFont = false;
      this.xrLabelIssueDate.StylePriority.UsePadding = false;
      this.xrLabelIssueDate.StylePriority.UseTextAlignment = false;
      this.xrLabelIssueDate.Text = "2018-02-31 Warszawa";
      this.xrLabelIssueDate.TextAlignment = TextAlignment.MiddleCenter;
      this.xrPanelDocmentName.BackColor = Color.Silver;
      this.xrPanelDocmentName.Borders = BorderSide.All;
      this.xrPanelDocmentName.Controls.AddRange(new XRControl[]
      {
        this.xrLabelDocumentTypeName
      });
      this.xrPanelDocmentName.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
      this.xrPanelDocmentName.Name = "xrPanelDocmentName";
      this.xrPanelDocmentName.SizeF = new SizeF(250f, 55f);
      this.xrPanelDocmentName.StylePriority.UseBackColor = false;
      this.xrPanelDocmentName.StylePriority.UseBorders = false;
      this.xrLabelDocumentTypeName.Borders = BorderSide.None;
      this.xrLabelDocumentTypeName.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 238);
      this.xrLabelDocumentTypeName.LocationFloat = new DevExpress.Utils.PointFloat(1.999961f, 2.000003f);
      this.xrLabelDocumentTypeName.Name = "xrLabelDocumentTypeName";
      this.xrLabelDocumentTypeName.Padding = new PaddingInfo(6, 6, 6, 6, 100f);
      this.xrLabelDocumentTypeName.SizeF = new SizeF(246f, 51f);
      this.xrLabelDocumentTypeName.StylePriority.UseBorders = false;
      this.xrLabelDocumentTypeName.StylePriority.UseFont = false;
      this.xrLabelDocumentTypeName.StylePriority.UsePadding = false;
      this.xrLabelDocumentTypeName.StylePriority.UseTextAlignment = false;
      this.xrLabelDocumentTypeName.Text = "Zamówienie obce";
      this.xrLabelDocumentTypeName.TextAlignment = TextAlignment.MiddleCenter;
      this.xrPanel1.Borders = BorderSide.All;
      this.xrPanel1.Controls.AddRange(new XRControl[]
      {
        this.xrLabelDocumentNumber,
        this.xrLabel3
      });
      this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(516.9999f, 0f);
      this.xrPanel1.Name = "xrPanel1";
      this.xrPanel1.SizeF = new SizeF(250f, 34f);
      this.xrPanel1.StylePriority.UseBorders = false;
      this.xrLabelDocumentNumber.Borders = BorderSide.None;
      this.xrLabelDocumentNumber.Font = new Font("Arial", 9.5f, FontStyle.Bold);
      this.xrLabelDocumentNumber.LocationFloat = new DevExpress.Utils.PointFloat(21.99999f, 2.000014f);
      this.xrLabelDocumentNumber.Name = "xrLabelDocumentNumber";
      this.xrLabelDocumentNumber.Padding = new PaddingInfo(6, 2, 0, 0, 100f);
      this.xrLabelDocumentNumber.SizeF = new SizeF(226.0002f, 30f);
      this.xrLabelDocumentNumber.StylePriority.UseBorders = false;
      this.xrLabelDocumentNumber.StylePriority.UseFont = false;
      this.xrLabelDocumentNumber.StylePriority.UsePadding = false;
      this.xrLabelDocumentNumber.StylePriority.UseTextAlignment = false;
      this.xrLabelDocumentNumber.Text = "OF/180903029/Admin";
      this.xrLabelDocumentNumber.TextAlignment = TextAlignment.MiddleLeft;
      this.xrLabel3.Borders = BorderSide.None;
      this.xrLabel3.Font = new Font("Arial", 9.5f);
      this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1.999999f, 1.999999f);
      this.xrLabel3.Name = "xrLabel3";
      this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabel3.SizeF = new SizeF(20f, 30f);
      this.xrLabel3.StylePriority.UseBorders = false;
      this.xrLabel3.StylePriority.UseFont = false;
      this.xrLabel3.StylePriority.UseTextAlignment = false;
      this.xrLabel3.Text = "Nr";
      this.xrLabel3.TextAlignment = TextAlignment.MiddleRight;
      this.xrPanel3.Borders = BorderSide.None;
      this.xrPanel3.Controls.AddRange(new XRControl[]
      {
        this.xrLabelDocumentState
      });
      this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(516.9998f, 34f);
      this.xrPanel3.Name = "xrPanel3";
      this.xrPanel3.SizeF = new SizeF(250.0002f, 26f);
      this.xrPanel3.StylePriority.UseBorders = false;
      this.xrLabelDocumentState.Font = new Font("Arial", 9.5f, FontStyle.Bold);
      this.xrLabelDocumentState.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
      this.xrLabelDocumentState.Name = "xrLabelDocumentState";
      this.xrLabelDocumentState.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelDocumentState.SizeF = new SizeF(250.0001f, 26.00001f);
      this.xrLabelDocumentState.StylePriority.UseFont = false;
      this.xrLabelDocumentState.StylePriority.UseTextAlignment = false;
      this.xrLabelDocumentState.Text = "ORYGINAŁ/KOPIA";
      this.xrLabelDocumentState.TextAlignment = TextAlignment.MiddleCenter;
      this.TopMargin.HeightF = 0f;
      this.TopMargin.Name = "TopMargin";
      this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.TopMargin.TextAlignment = TextAlignment.TopLeft;
      this.BottomMargin.HeightF = 0f;
      this.BottomMargin.Name = "BottomMargin";
      this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
      this.xrPictureBoxLogo.Borders = BorderSide.None;
      this.xrPictureBoxLogo.ImageAlignment = ImageAlignment.MiddleCenter;
      this.xrPictureBoxLogo.LocationFloat = new DevExpress.Utils.PointFloat(1.5f, 1.5f);
      this.xrPictureBoxLogo.Name = "xrPictureBoxLogo";
      this.xrPictureBoxLogo.ProcessNullValues = ValueSuppressType.SuppressAndShrink;
      this.xrPictureBoxLogo.SizeF = new SizeF(247f, 97f);
      this.xrPictureBoxLogo.Sizing = ImageSizeMode.Squeeze;
      this.xrPictureBoxLogo.StylePriority.UseBorders = false;
      this.xrPictureBoxLogo.BeforePrint += new BeforePrintEventHandler(this.xrPictureBoxLogo_BeforePrint);
      base.Bands.AddRange(new Band[]
      {
        this.Detail,
        this.TopMargin,
        this.BottomMargin
      });
      base.Margins = new DevExpress.Drawing.DXMargins(30, 30, 0, 0);
      base.PageHeight = 1169;
      base.PageWidth = 827;
      base.PaperKind = System.Drawing.Printing.PaperKind.A4;
      base.Version = "22.2";
      ((ISupportInitialize)this).EndInit();
    }

    private IContainer components;

    private DetailBand Detail;

    private TopMarginBand TopMargin;

    private BottomMarginBand BottomMargin;

    private XRPanel xrPanelStamp;

    private XRPanel xrPanelStampText;

    private XRLabel xrLabelStampText;

    private XRPanel xrPanel2;

    private XRLabel xrLabelSaleDate;

    private XRLabel xrLabelSaleDateText;

    private XRPanel xrPanelDocumentInfo;

    private XRPanel xrPanelIssueInfo;

    private XRLabel xrLabelIssueText;

    private XRLabel xrLabelIssueDate;

    private XRPanel xrPanelDocmentName;

    private XRLabel xrLabelDocumentTypeName;

    private XRPanel xrPanel1;

    private XRLabel xrLabelDocumentNumber;

    private XRLabel xrLabel3;

    private XRPanel xrPanel3;

    private XRLabel xrLabelDocumentState;

    private XRPictureBox xrPictureBoxLogo;

    /// <summary>
    /// Starts empty, so if FillData is never called, the stamp caption prints and the logo stays
    /// hidden.
    /// </summary>
    private string logoPath = string.Empty;
  }
}
