namespace TorsaTo.Stash.UserInterface.Analysis.AnalysisItems
{
    partial class CashFlowForecast
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinChart.UltraChart _Chart;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowForecast_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowForecast_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowForecast_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowForecast_Toolbars_Dock_Area_Bottom;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new System.EventHandler(Data_CashFlowUpdated);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CashFlowForecast));
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Show:");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Show:");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            this._Chart = new Infragistics.Win.UltraWinChart.UltraChart();
            this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CashFlowForecast_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CashFlowForecast_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CashFlowForecast_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._Chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
            this.SuspendLayout();
            // 
            // _Chart
            // 
            this._Chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
            this._Chart.Axis.X.Labels.Flip = false;
            this._Chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._Chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            this._Chart.Axis.X.Labels.OrientationAngle = 0;
            this._Chart.Axis.X.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.X.LineThickness = 1;
            this._Chart.Axis.X.ScrollScale.Height = 10;
            this._Chart.Axis.X.ScrollScale.Visible = false;
            this._Chart.Axis.X.ScrollScale.Width = 15;
            this._Chart.Axis.X.TickmarkInterval = 0;
            this._Chart.Axis.X2.Labels.Flip = false;
            this._Chart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            this._Chart.Axis.X2.Labels.OrientationAngle = 0;
            this._Chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.X2.ScrollScale.Height = 10;
            this._Chart.Axis.X2.ScrollScale.Visible = false;
            this._Chart.Axis.X2.ScrollScale.Width = 15;
            this._Chart.Axis.X2.TickmarkInterval = 0;
            this._Chart.Axis.Y.Labels.Flip = false;
            this._Chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this._Chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:c>";
            this._Chart.Axis.Y.Labels.OrientationAngle = 0;
            this._Chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.Y.LineThickness = 1;
            this._Chart.Axis.Y.ScrollScale.Height = 10;
            this._Chart.Axis.Y.ScrollScale.Visible = false;
            this._Chart.Axis.Y.ScrollScale.Width = 15;
            this._Chart.Axis.Y.TickmarkInterval = 0;
            this._Chart.Axis.Y2.Labels.Flip = false;
            this._Chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._Chart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            this._Chart.Axis.Y2.Labels.OrientationAngle = 0;
            this._Chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.Y2.ScrollScale.Height = 10;
            this._Chart.Axis.Y2.ScrollScale.Visible = false;
            this._Chart.Axis.Y2.ScrollScale.Width = 15;
            this._Chart.Axis.Y2.TickmarkInterval = 0;
            this._Chart.Axis.Z.Labels.Flip = false;
            this._Chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._Chart.Axis.Z.Labels.ItemFormatString = "";
            this._Chart.Axis.Z.Labels.OrientationAngle = 0;
            this._Chart.Axis.Z.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.Z.ScrollScale.Height = 10;
            this._Chart.Axis.Z.ScrollScale.Visible = false;
            this._Chart.Axis.Z.ScrollScale.Width = 15;
            this._Chart.Axis.Z.TickmarkInterval = 0;
            this._Chart.Axis.Z2.Labels.Flip = false;
            this._Chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._Chart.Axis.Z2.Labels.ItemFormatString = "";
            this._Chart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this._Chart.Axis.Z2.Labels.OrientationAngle = 0;
            this._Chart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            this._Chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._Chart.Axis.Z2.ScrollScale.Height = 10;
            this._Chart.Axis.Z2.ScrollScale.Visible = false;
            this._Chart.Axis.Z2.ScrollScale.Width = 15;
            this._Chart.Axis.Z2.TickmarkInterval = 0;
            this._Chart.BackColor = System.Drawing.Color.WhiteSmoke;
            this._Chart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_Chart.BackgroundImage")));
            this._Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Chart.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Chart.Legend.AlphaLevel = ((byte)(0));
            this._Chart.Legend.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this._Chart.Legend.BorderThickness = 0;
            this._Chart.Legend.Visible = true;
            this._Chart.LineChart.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
            this._Chart.LineChart.Thickness = 2;
            this._Chart.Location = new System.Drawing.Point(0, 49);
            this._Chart.Name = "_Chart";
            this._Chart.Size = new System.Drawing.Size(592, 375);
            this._Chart.TabIndex = 0;
            this._Chart.TitleBottom.Text = "";
            this._Chart.TitleLeft.Text = "";
            this._Chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Chart.TitleTop.Text = "Cash Flow Forecast";
            this._Chart.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this._Chart.Tooltips.FormatString = "<SERIES_LABEL> <DATA_VALUE:c>";
            this._Chart.Tooltips.UseControl = false;
            // 
            // _toolbars
            // 
            this._toolbars.DesignerFlags = 1;
            this._toolbars.DockWithinContainer = this;
            this._toolbars.LockToolbars = true;
            this._toolbars.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "Toolbar";
            comboBoxTool1.InstanceProps.Width = 198;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            buttonTool1});
            this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this._toolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            comboBoxTool2.SharedProps.Caption = "Show:";
            valueList1.DropDownListMinWidth = 0;
            comboBoxTool2.ValueList = valueList1;
            buttonTool2.SharedProps.Caption = "Print";
            this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool2,
            buttonTool2});
            this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
            // 
            // _CashFlowForecast_Toolbars_Dock_Area_Left
            // 
            this._CashFlowForecast_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this._CashFlowForecast_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._CashFlowForecast_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CashFlowForecast_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CashFlowForecast_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 49);
            this._CashFlowForecast_Toolbars_Dock_Area_Left.Name = "_CashFlowForecast_Toolbars_Dock_Area_Left";
            this._CashFlowForecast_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 375);
            this._CashFlowForecast_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
            // 
            // _CashFlowForecast_Toolbars_Dock_Area_Right
            // 
            this._CashFlowForecast_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this._CashFlowForecast_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._CashFlowForecast_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CashFlowForecast_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CashFlowForecast_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(592, 49);
            this._CashFlowForecast_Toolbars_Dock_Area_Right.Name = "_CashFlowForecast_Toolbars_Dock_Area_Right";
            this._CashFlowForecast_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 375);
            this._CashFlowForecast_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
            // 
            // _CashFlowForecast_Toolbars_Dock_Area_Top
            // 
            this._CashFlowForecast_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this._CashFlowForecast_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._CashFlowForecast_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CashFlowForecast_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CashFlowForecast_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CashFlowForecast_Toolbars_Dock_Area_Top.Name = "_CashFlowForecast_Toolbars_Dock_Area_Top";
            this._CashFlowForecast_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(592, 24);
            this._CashFlowForecast_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
            // 
            // _CashFlowForecast_Toolbars_Dock_Area_Bottom
            // 
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 424);
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.Name = "_CashFlowForecast_Toolbars_Dock_Area_Bottom";
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(592, 0);
            this._CashFlowForecast_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
            // 
            // CashFlowForecast
            // 
            this.Controls.Add(this._Chart);
            this.Controls.Add(this._CashFlowForecast_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CashFlowForecast_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CashFlowForecast_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CashFlowForecast_Toolbars_Dock_Area_Bottom);
            this.Name = "CashFlowForecast";
            this.Size = new System.Drawing.Size(592, 424);
            ((System.ComponentModel.ISupportInitialize)(this._Chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
