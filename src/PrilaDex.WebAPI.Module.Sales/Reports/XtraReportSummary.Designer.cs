namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    partial class XtraReportSummary
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableSummary = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellNoFooter2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDescriptionFooter2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellQuantityFooter2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellUoMFooter2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDiscountFooter2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSummaryNet = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSummaryVatRate = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSummaryVat = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSummaryGross = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellNoFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDescriptionFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellQuantityFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellUoMFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDiscountFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNetSum = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVatSum = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellGrossSum = new DevExpress.XtraReports.UI.XRTableCell();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabelAdvance = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelAdvanceValue = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableSummary});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableSummary
            // 
            this.xrTableSummary.Font = new System.Drawing.Font("Arial", 8.25F);
            this.xrTableSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableSummary.Name = "xrTableSummary";
            this.xrTableSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableSummary.ProcessHiddenCellMode = DevExpress.XtraReports.UI.ProcessHiddenCellMode.StretchPreviousCell;
            this.xrTableSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            this.xrTableSummary.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrTableSummary.StylePriority.UseBorders = false;
            this.xrTableSummary.StylePriority.UseFont = false;
            this.xrTableSummary.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellNoFooter2,
            this.xrTableCellDescriptionFooter2,
            this.xrTableCellQuantityFooter2,
            this.xrTableCellUoMFooter2,
            this.xrTableCellDiscountFooter2,
            this.xrTableCell24,
            this.xrTableCellSummaryNet,
            this.xrTableCellSummaryVatRate,
            this.xrTableCellSummaryVat,
            this.xrTableCellSummaryGross});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCellNoFooter2
            // 
            this.xrTableCellNoFooter2.BackColor = System.Drawing.Color.White;
            this.xrTableCellNoFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellNoFooter2.Multiline = true;
            this.xrTableCellNoFooter2.Name = "xrTableCellNoFooter2";
            this.xrTableCellNoFooter2.StylePriority.UseBackColor = false;
            this.xrTableCellNoFooter2.StylePriority.UseBorders = false;
            this.xrTableCellNoFooter2.StylePriority.UseTextAlignment = false;
            this.xrTableCellNoFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellNoFooter2.Weight = 0.25691484230856458D;
            // 
            // xrTableCellDescriptionFooter2
            // 
            this.xrTableCellDescriptionFooter2.BackColor = System.Drawing.Color.White;
            this.xrTableCellDescriptionFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellDescriptionFooter2.Multiline = true;
            this.xrTableCellDescriptionFooter2.Name = "xrTableCellDescriptionFooter2";
            this.xrTableCellDescriptionFooter2.StylePriority.UseBackColor = false;
            this.xrTableCellDescriptionFooter2.StylePriority.UseBorders = false;
            this.xrTableCellDescriptionFooter2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDescriptionFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDescriptionFooter2.Weight = 1.7675745624282721D;
            // 
            // xrTableCellQuantityFooter2
            // 
            this.xrTableCellQuantityFooter2.BackColor = System.Drawing.Color.White;
            this.xrTableCellQuantityFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellQuantityFooter2.Multiline = true;
            this.xrTableCellQuantityFooter2.Name = "xrTableCellQuantityFooter2";
            this.xrTableCellQuantityFooter2.StylePriority.UseBackColor = false;
            this.xrTableCellQuantityFooter2.StylePriority.UseBorders = false;
            this.xrTableCellQuantityFooter2.StylePriority.UseTextAlignment = false;
            this.xrTableCellQuantityFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellQuantityFooter2.Weight = 0.71936065872330609D;
            // 
            // xrTableCellUoMFooter2
            // 
            this.xrTableCellUoMFooter2.BackColor = System.Drawing.Color.White;
            this.xrTableCellUoMFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellUoMFooter2.Multiline = true;
            this.xrTableCellUoMFooter2.Name = "xrTableCellUoMFooter2";
            this.xrTableCellUoMFooter2.StylePriority.UseBackColor = false;
            this.xrTableCellUoMFooter2.StylePriority.UseBorders = false;
            this.xrTableCellUoMFooter2.StylePriority.UseTextAlignment = false;
            this.xrTableCellUoMFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellUoMFooter2.Weight = 0.5138294758824191D;
            // 
            // xrTableCellDiscountFooter2
            // 
            this.xrTableCellDiscountFooter2.BackColor = System.Drawing.Color.White;
            this.xrTableCellDiscountFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellDiscountFooter2.Multiline = true;
            this.xrTableCellDiscountFooter2.Name = "xrTableCellDiscountFooter2";
            this.xrTableCellDiscountFooter2.StylePriority.UseBackColor = false;
            this.xrTableCellDiscountFooter2.StylePriority.UseBorders = false;
            this.xrTableCellDiscountFooter2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDiscountFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDiscountFooter2.Weight = 0.513829475882419D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.BackColor = System.Drawing.Color.Silver;
            this.xrTableCell24.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell24.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Text]")});
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.StylePriority.UseBackColor = false;
            this.xrTableCell24.StylePriority.UseBorders = false;
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            this.xrTableCell24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell24.Weight = 0.82213023506041469D;
            this.xrTableCell24.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrTableCell24_BeforePrint);
            // 
            // xrTableCellSummaryNet
            // 
            this.xrTableCellSummaryNet.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellSummaryNet.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[NetValue]")});
            this.xrTableCellSummaryNet.Name = "xrTableCellSummaryNet";
            this.xrTableCellSummaryNet.StylePriority.UseBorders = false;
            this.xrTableCellSummaryNet.StylePriority.UseTextAlignment = false;
            this.xrTableCellSummaryNet.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellSummaryNet.TextFormatString = "{0:n2}";
            this.xrTableCellSummaryNet.Weight = 0.82212208819184383D;
            // 
            // xrTableCellSummaryVatRate
            // 
            this.xrTableCellSummaryVatRate.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellSummaryVatRate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[VatRate]")});
            this.xrTableCellSummaryVatRate.Name = "xrTableCellSummaryVatRate";
            this.xrTableCellSummaryVatRate.StylePriority.UseBorders = false;
            this.xrTableCellSummaryVatRate.StylePriority.UseTextAlignment = false;
            this.xrTableCellSummaryVatRate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellSummaryVatRate.TextFormatString = "{0:n2}";
            this.xrTableCellSummaryVatRate.Weight = 0.82213275652030802D;
            // 
            // xrTableCellSummaryVat
            // 
            this.xrTableCellSummaryVat.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellSummaryVat.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[VatValue]")});
            this.xrTableCellSummaryVat.Name = "xrTableCellSummaryVat";
            this.xrTableCellSummaryVat.StylePriority.UseBorders = false;
            this.xrTableCellSummaryVat.StylePriority.UseTextAlignment = false;
            this.xrTableCellSummaryVat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellSummaryVat.TextFormatString = "{0:n2}";
            this.xrTableCellSummaryVat.Weight = 0.8221246024885801D;
            // 
            // xrTableCellSummaryGross
            // 
            this.xrTableCellSummaryGross.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellSummaryGross.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GrossValue]")});
            this.xrTableCellSummaryGross.Name = "xrTableCellSummaryGross";
            this.xrTableCellSummaryGross.StylePriority.UseBorders = false;
            this.xrTableCellSummaryGross.StylePriority.UseTextAlignment = false;
            this.xrTableCellSummaryGross.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellSummaryGross.TextFormatString = "{0:n2}";
            this.xrTableCellSummaryGross.Weight = 0.82212499667771104D;
            // 
            // xrTable3
            // 
            this.xrTable3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.99999F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable3.ProcessHiddenCellMode = DevExpress.XtraReports.UI.ProcessHiddenCellMode.StretchPreviousCell;
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrTable3.StylePriority.UseFont = false;
            this.xrTable3.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.BackColor = System.Drawing.Color.White;
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellNoFooter,
            this.xrTableCellDescriptionFooter,
            this.xrTableCellQuantityFooter,
            this.xrTableCellUoMFooter,
            this.xrTableCellDiscountFooter,
            this.xrTableCell19,
            this.xrTableCellNetSum,
            this.xrTableCell20,
            this.xrTableCellVatSum,
            this.xrTableCellGrossSum});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.StylePriority.UseBackColor = false;
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCellNoFooter
            // 
            this.xrTableCellNoFooter.BackColor = System.Drawing.Color.White;
            this.xrTableCellNoFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellNoFooter.Multiline = true;
            this.xrTableCellNoFooter.Name = "xrTableCellNoFooter";
            this.xrTableCellNoFooter.StylePriority.UseBackColor = false;
            this.xrTableCellNoFooter.StylePriority.UseBorders = false;
            this.xrTableCellNoFooter.StylePriority.UseTextAlignment = false;
            this.xrTableCellNoFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellNoFooter.Weight = 0.25691470617401032D;
            // 
            // xrTableCellDescriptionFooter
            // 
            this.xrTableCellDescriptionFooter.BackColor = System.Drawing.Color.White;
            this.xrTableCellDescriptionFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellDescriptionFooter.Multiline = true;
            this.xrTableCellDescriptionFooter.Name = "xrTableCellDescriptionFooter";
            this.xrTableCellDescriptionFooter.StylePriority.UseBackColor = false;
            this.xrTableCellDescriptionFooter.StylePriority.UseBorders = false;
            this.xrTableCellDescriptionFooter.StylePriority.UseTextAlignment = false;
            this.xrTableCellDescriptionFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDescriptionFooter.Weight = 1.7675731792094198D;
            // 
            // xrTableCellQuantityFooter
            // 
            this.xrTableCellQuantityFooter.BackColor = System.Drawing.Color.White;
            this.xrTableCellQuantityFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellQuantityFooter.Multiline = true;
            this.xrTableCellQuantityFooter.Name = "xrTableCellQuantityFooter";
            this.xrTableCellQuantityFooter.StylePriority.UseBackColor = false;
            this.xrTableCellQuantityFooter.StylePriority.UseBorders = false;
            this.xrTableCellQuantityFooter.StylePriority.UseTextAlignment = false;
            this.xrTableCellQuantityFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellQuantityFooter.Weight = 0.71936120701811178D;
            // 
            // xrTableCellUoMFooter
            // 
            this.xrTableCellUoMFooter.BackColor = System.Drawing.Color.White;
            this.xrTableCellUoMFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellUoMFooter.Multiline = true;
            this.xrTableCellUoMFooter.Name = "xrTableCellUoMFooter";
            this.xrTableCellUoMFooter.StylePriority.UseBackColor = false;
            this.xrTableCellUoMFooter.StylePriority.UseBorders = false;
            this.xrTableCellUoMFooter.StylePriority.UseTextAlignment = false;
            this.xrTableCellUoMFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellUoMFooter.Weight = 0.51382942015360629D;
            // 
            // xrTableCellDiscountFooter
            // 
            this.xrTableCellDiscountFooter.BackColor = System.Drawing.Color.White;
            this.xrTableCellDiscountFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCellDiscountFooter.Multiline = true;
            this.xrTableCellDiscountFooter.Name = "xrTableCellDiscountFooter";
            this.xrTableCellDiscountFooter.StylePriority.UseBackColor = false;
            this.xrTableCellDiscountFooter.StylePriority.UseBorders = false;
            this.xrTableCellDiscountFooter.StylePriority.UseTextAlignment = false;
            this.xrTableCellDiscountFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDiscountFooter.Weight = 0.51382942015360592D;
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.BackColor = System.Drawing.Color.Silver;
            this.xrTableCell19.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.StylePriority.UseBackColor = false;
            this.xrTableCell19.StylePriority.UseBorders = false;
            this.xrTableCell19.StylePriority.UseTextAlignment = false;
            this.xrTableCell19.Text = "RAZEM";
            this.xrTableCell19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell19.Weight = 0.82212851172497908D;
            // 
            // xrTableCellNetSum
            // 
            this.xrTableCellNetSum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellNetSum.Name = "xrTableCellNetSum";
            this.xrTableCellNetSum.StylePriority.UseBorders = false;
            this.xrTableCellNetSum.StylePriority.UseTextAlignment = false;
            this.xrTableCellNetSum.Text = "88,00";
            this.xrTableCellNetSum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellNetSum.Weight = 0.82212451788892624D;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.Text = "X";
            this.xrTableCell20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell20.Weight = 0.82213016298738179D;
            // 
            // xrTableCellVatSum
            // 
            this.xrTableCellVatSum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellVatSum.Name = "xrTableCellVatSum";
            this.xrTableCellVatSum.StylePriority.UseBorders = false;
            this.xrTableCellVatSum.StylePriority.UseTextAlignment = false;
            this.xrTableCellVatSum.Text = "20,24";
            this.xrTableCellVatSum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellVatSum.Weight = 0.82212451072589612D;
            // 
            // xrTableCellGrossSum
            // 
            this.xrTableCellGrossSum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
            this.xrTableCellGrossSum.Name = "xrTableCellGrossSum";
            this.xrTableCellGrossSum.StylePriority.UseBorders = false;
            this.xrTableCellGrossSum.StylePriority.UseTextAlignment = false;
            this.xrTableCellGrossSum.Text = "108,24";
            this.xrTableCellGrossSum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCellGrossSum.Weight = 0.82212745356328709D;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1,
            this.xrTable3});
            this.ReportHeader.HeightF = 64.99999F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrPanel1
            // 
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelAdvance,
            this.xrLabelAdvanceValue});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(767F, 40F);
            // 
            // xrLabelAdvance
            // 
            this.xrLabelAdvance.CanShrink = true;
            this.xrLabelAdvance.Font = new System.Drawing.Font("Arial", 8.25F);
            this.xrLabelAdvance.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20F);
            this.xrLabelAdvance.Multiline = true;
            this.xrLabelAdvance.Name = "xrLabelAdvance";
            this.xrLabelAdvance.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelAdvance.SizeF = new System.Drawing.SizeF(767F, 20F);
            this.xrLabelAdvance.StylePriority.UseFont = false;
            this.xrLabelAdvance.StylePriority.UseTextAlignment = false;
            this.xrLabelAdvance.Text = "Rozliczenie otrzymanej zaliczki wg stawek podatkowych:";
            this.xrLabelAdvance.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelAdvanceValue
            // 
            this.xrLabelAdvanceValue.CanShrink = true;
            this.xrLabelAdvanceValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabelAdvanceValue.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabelAdvanceValue.Multiline = true;
            this.xrLabelAdvanceValue.Name = "xrLabelAdvanceValue";
            this.xrLabelAdvanceValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelAdvanceValue.SizeF = new System.Drawing.SizeF(767F, 20F);
            this.xrLabelAdvanceValue.StylePriority.UseFont = false;
            this.xrLabelAdvanceValue.StylePriority.UseTextAlignment = false;
            this.xrLabelAdvanceValue.Text = "Zaliczkę otrzymano dnia 2020-06-01 w wysokości 1000.00 PLN";
            this.xrLabelAdvanceValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataMember = "Summary";
            this.objectDataSource1.DataSource = typeof(PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.Document);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // XtraReportSummary
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new DevExpress.Drawing.DXMargins(30, 30, 0, 0);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "22.2";
            this.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.XtraReportSummary_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNetSum;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVatSum;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellGrossSum;
        private DevExpress.XtraReports.UI.XRTable xrTableSummary;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSummaryNet;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSummaryVatRate;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSummaryVat;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSummaryGross;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelAdvance;
        private DevExpress.XtraReports.UI.XRLabel xrLabelAdvanceValue;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNoFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDescriptionFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellQuantityFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellUoMFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDiscountFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNoFooter2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDescriptionFooter2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellQuantityFooter2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellUoMFooter2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDiscountFooter2;
    }
}
