namespace BDSUReportGenerator {
    public class Charts_StringValidation : System.ComponentModel.Component, System.IDisposable {
        private Dundas.Charting.WinControl.Chart chartCellVoltage;
        private Dundas.Charting.WinControl.Chart chartCellResistance;
        private Dundas.Charting.WinControl.Chart chartCellTemperature;
        private Dundas.Charting.WinControl.Chart chartCellICITResistance;
        private ChartMakerFactory m_factory;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent () {
            Dundas.Charting.WinControl.ChartArea chartCellVoltage_ChartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend chartCellVoltage_Legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series chartCellVoltage_Series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.ChartArea chartCellResistance_ChartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend chartCellResistance_Legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series chartCellResistance_Series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.ChartArea chartCellTemperature_ChartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend chartCellTemperature_Legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series chartCellTemperature_Series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.ChartArea chartCellICITResistance_ChartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend chartCellICITResistance_Legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series chartCellICITResistance_Series1 = new Dundas.Charting.WinControl.Series();
            this.chartCellVoltage = new Dundas.Charting.WinControl.Chart();
            this.chartCellResistance = new Dundas.Charting.WinControl.Chart();
            this.chartCellTemperature = new Dundas.Charting.WinControl.Chart();
            this.chartCellICITResistance = new Dundas.Charting.WinControl.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellResistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellTemperature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellICITResistance)).BeginInit();
            // 
            // chartCellVoltage
            // 
            this.chartCellVoltage.AlwaysRecreateHotregions = true;
            chartCellVoltage_ChartArea1.Area3DStyle.WallWidth = 0;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F);
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.FontAngle = 90;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.Format = "N0";
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.Interval = 1D;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Number;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.ShowEndLabels = false;
            chartCellVoltage_ChartArea1.AxisX.LabelStyle.TruncatedLabels = true;
            chartCellVoltage_ChartArea1.AxisX.MajorGrid.Enabled = false;
            chartCellVoltage_ChartArea1.AxisX.MajorGrid.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisX.MajorGrid.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX.MajorTickMark.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisX.MajorTickMark.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX.MinorTickMark.Size = 2F;
            chartCellVoltage_ChartArea1.AxisX.StartFromZero = false;
            chartCellVoltage_ChartArea1.AxisX.Title = "Cell #";
            chartCellVoltage_ChartArea1.AxisX2.LabelStyle.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisX2.LabelStyle.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX2.MajorGrid.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisX2.MajorGrid.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX2.MajorTickMark.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisX2.MajorTickMark.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisX2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisX2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.LabelStyle.Format = "N1";
            chartCellVoltage_ChartArea1.AxisY.LabelStyle.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY.LabelStyle.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.MajorGrid.Enabled = false;
            chartCellVoltage_ChartArea1.AxisY.MajorGrid.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.MajorTickMark.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY.MinorTickMark.Size = 2F;
            chartCellVoltage_ChartArea1.AxisY.Title = "Cell Voltage";
            chartCellVoltage_ChartArea1.AxisY2.LabelStyle.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY2.LabelStyle.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY2.MajorGrid.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY2.MajorGrid.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY2.MajorTickMark.Interval = 0D;
            chartCellVoltage_ChartArea1.AxisY2.MajorTickMark.IntervalOffset = 0D;
            chartCellVoltage_ChartArea1.AxisY2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.AxisY2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellVoltage_ChartArea1.Name = "Default";
            chartCellVoltage_ChartArea1.Position.Auto = false;
            chartCellVoltage_ChartArea1.Position.Height = 25F;
            chartCellVoltage_ChartArea1.Position.Width = 100F;
            this.chartCellVoltage.ChartAreas.Add(chartCellVoltage_ChartArea1);
            chartCellVoltage_Legend1.Enabled = false;
            chartCellVoltage_Legend1.Name = "Default";
            this.chartCellVoltage.Legends.Add(chartCellVoltage_Legend1);
            this.chartCellVoltage.Location = new System.Drawing.Point(0, 0);
            this.chartCellVoltage.Name = "chartCellVoltage";
            this.chartCellVoltage.Palette = Dundas.Charting.WinControl.ChartColorPalette.None;
            chartCellVoltage_Series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartCellVoltage_Series1.Color = System.Drawing.Color.SteelBlue;
            chartCellVoltage_Series1.Name = "Series1";
            chartCellVoltage_Series1.PaletteCustomColors = new System.Drawing.Color[0];
            chartCellVoltage_Series1.ShadowOffset = 1;
            this.chartCellVoltage.Series.Add(chartCellVoltage_Series1);
            this.chartCellVoltage.Size = new System.Drawing.Size(800, 600);
            this.chartCellVoltage.TabIndex = 0;
            // 
            // chartCellResistance
            // 
            this.chartCellResistance.AlwaysRecreateHotregions = true;
            chartCellResistance_ChartArea1.Area3DStyle.WallWidth = 0;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F);
            chartCellResistance_ChartArea1.AxisX.LabelStyle.FontAngle = 90;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.Format = "N0";
            chartCellResistance_ChartArea1.AxisX.LabelStyle.Interval = 1D;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Number;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.ShowEndLabels = false;
            chartCellResistance_ChartArea1.AxisX.LabelStyle.TruncatedLabels = true;
            chartCellResistance_ChartArea1.AxisX.MajorGrid.Enabled = false;
            chartCellResistance_ChartArea1.AxisX.MajorGrid.Interval = 0D;
            chartCellResistance_ChartArea1.AxisX.MajorGrid.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX.MajorTickMark.Interval = 0D;
            chartCellResistance_ChartArea1.AxisX.MajorTickMark.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX.MinorTickMark.Size = 2F;
            chartCellResistance_ChartArea1.AxisX.Title = "Cell #";
            chartCellResistance_ChartArea1.AxisX2.LabelStyle.Interval = 0D;
            chartCellResistance_ChartArea1.AxisX2.LabelStyle.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX2.MajorGrid.Interval = 0D;
            chartCellResistance_ChartArea1.AxisX2.MajorGrid.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX2.MajorTickMark.Interval = 0D;
            chartCellResistance_ChartArea1.AxisX2.MajorTickMark.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisX2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisX2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.LabelStyle.Format = "N1";
            chartCellResistance_ChartArea1.AxisY.LabelStyle.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY.LabelStyle.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.MajorGrid.Enabled = false;
            chartCellResistance_ChartArea1.AxisY.MajorGrid.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.MajorTickMark.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY.MinorTickMark.Size = 2F;
            chartCellResistance_ChartArea1.AxisY.Title = "Cell Resistance";
            chartCellResistance_ChartArea1.AxisY2.LabelStyle.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY2.LabelStyle.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY2.MajorGrid.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY2.MajorGrid.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY2.MajorTickMark.Interval = 0D;
            chartCellResistance_ChartArea1.AxisY2.MajorTickMark.IntervalOffset = 0D;
            chartCellResistance_ChartArea1.AxisY2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.AxisY2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellResistance_ChartArea1.Name = "Default";
            chartCellResistance_ChartArea1.Position.Auto = false;
            chartCellResistance_ChartArea1.Position.Height = 25F;
            chartCellResistance_ChartArea1.Position.Width = 100F;
            this.chartCellResistance.ChartAreas.Add(chartCellResistance_ChartArea1);
            chartCellResistance_Legend1.Enabled = false;
            chartCellResistance_Legend1.Name = "Default";
            this.chartCellResistance.Legends.Add(chartCellResistance_Legend1);
            this.chartCellResistance.Location = new System.Drawing.Point(0, 0);
            this.chartCellResistance.Name = "chartCellResistance";
            this.chartCellResistance.Palette = Dundas.Charting.WinControl.ChartColorPalette.None;
            chartCellResistance_Series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartCellResistance_Series1.Color = System.Drawing.Color.Goldenrod;
            chartCellResistance_Series1.Name = "Series1";
            chartCellResistance_Series1.PaletteCustomColors = new System.Drawing.Color[0];
            chartCellResistance_Series1.ShadowOffset = 1;
            this.chartCellResistance.Series.Add(chartCellResistance_Series1);
            this.chartCellResistance.Size = new System.Drawing.Size(800, 600);
            this.chartCellResistance.TabIndex = 0;
            // 
            // chartCellTemperature
            // 
            this.chartCellTemperature.AlwaysRecreateHotregions = true;
            chartCellTemperature_ChartArea1.Area3DStyle.WallWidth = 0;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F);
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.FontAngle = 90;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.Format = "N0";
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.Interval = 1D;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Number;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.ShowEndLabels = false;
            chartCellTemperature_ChartArea1.AxisX.LabelStyle.TruncatedLabels = true;
            chartCellTemperature_ChartArea1.AxisX.MajorGrid.Enabled = false;
            chartCellTemperature_ChartArea1.AxisX.MajorGrid.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisX.MajorGrid.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX.MajorTickMark.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisX.MajorTickMark.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX.MinorTickMark.Size = 2F;
            chartCellTemperature_ChartArea1.AxisX.Title = "Cell #";
            chartCellTemperature_ChartArea1.AxisX2.LabelStyle.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisX2.LabelStyle.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX2.MajorGrid.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisX2.MajorGrid.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX2.MajorTickMark.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisX2.MajorTickMark.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisX2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisX2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.LabelStyle.Format = "N1";
            chartCellTemperature_ChartArea1.AxisY.LabelStyle.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY.LabelStyle.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.MajorGrid.Enabled = false;
            chartCellTemperature_ChartArea1.AxisY.MajorGrid.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.MajorTickMark.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY.MinorTickMark.Size = 2F;
            chartCellTemperature_ChartArea1.AxisY.Title = "Cell Temperature";
            chartCellTemperature_ChartArea1.AxisY2.LabelStyle.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY2.LabelStyle.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY2.MajorGrid.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY2.MajorGrid.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY2.MajorTickMark.Interval = 0D;
            chartCellTemperature_ChartArea1.AxisY2.MajorTickMark.IntervalOffset = 0D;
            chartCellTemperature_ChartArea1.AxisY2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.AxisY2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellTemperature_ChartArea1.Name = "Default";
            chartCellTemperature_ChartArea1.Position.Auto = false;
            chartCellTemperature_ChartArea1.Position.Height = 25F;
            chartCellTemperature_ChartArea1.Position.Width = 100F;
            this.chartCellTemperature.ChartAreas.Add(chartCellTemperature_ChartArea1);
            chartCellTemperature_Legend1.Enabled = false;
            chartCellTemperature_Legend1.Name = "Default";
            this.chartCellTemperature.Legends.Add(chartCellTemperature_Legend1);
            this.chartCellTemperature.Location = new System.Drawing.Point(0, 0);
            this.chartCellTemperature.Name = "chartCellTemperature";
            this.chartCellTemperature.Palette = Dundas.Charting.WinControl.ChartColorPalette.None;
            chartCellTemperature_Series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartCellTemperature_Series1.Color = System.Drawing.Color.Navy;
            chartCellTemperature_Series1.Name = "Series1";
            chartCellTemperature_Series1.PaletteCustomColors = new System.Drawing.Color[0];
            chartCellTemperature_Series1.ShadowOffset = 1;
            this.chartCellTemperature.Series.Add(chartCellTemperature_Series1);
            this.chartCellTemperature.Size = new System.Drawing.Size(800, 600);
            this.chartCellTemperature.TabIndex = 0;
            // 
            // chartCellICITResistance
            // 
            this.chartCellICITResistance.AlwaysRecreateHotregions = true;
            chartCellICITResistance_ChartArea1.Area3DStyle.WallWidth = 0;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F);
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.FontAngle = 90;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.Format = "N0";
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.Interval = 1D;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Number;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.ShowEndLabels = false;
            chartCellICITResistance_ChartArea1.AxisX.LabelStyle.TruncatedLabels = true;
            chartCellICITResistance_ChartArea1.AxisX.MajorGrid.Enabled = false;
            chartCellICITResistance_ChartArea1.AxisX.MajorGrid.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisX.MajorGrid.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX.MajorTickMark.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisX.MajorTickMark.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX.MinorTickMark.Size = 2F;
            chartCellICITResistance_ChartArea1.AxisX.Title = "Cell #";
            chartCellICITResistance_ChartArea1.AxisX2.LabelStyle.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.LabelStyle.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX2.MajorGrid.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.MajorGrid.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX2.MajorTickMark.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.MajorTickMark.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisX2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisX2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.LabelStyle.Format = "N1";
            chartCellICITResistance_ChartArea1.AxisY.LabelStyle.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY.LabelStyle.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.MajorGrid.Enabled = false;
            chartCellICITResistance_ChartArea1.AxisY.MajorGrid.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.MajorTickMark.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY.MinorTickMark.Size = 2F;
            chartCellICITResistance_ChartArea1.AxisY.Title = "Intercell Resistance";
            chartCellICITResistance_ChartArea1.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            chartCellICITResistance_ChartArea1.AxisY2.LabelStyle.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.LabelStyle.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY2.MajorGrid.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.MajorGrid.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY2.MajorTickMark.Interval = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.MajorTickMark.IntervalOffset = 0D;
            chartCellICITResistance_ChartArea1.AxisY2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.AxisY2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartCellICITResistance_ChartArea1.Name = "Default";
            chartCellICITResistance_ChartArea1.Position.Auto = false;
            chartCellICITResistance_ChartArea1.Position.Height = 25F;
            chartCellICITResistance_ChartArea1.Position.Width = 100F;
            this.chartCellICITResistance.ChartAreas.Add(chartCellICITResistance_ChartArea1);
            chartCellICITResistance_Legend1.Enabled = false;
            chartCellICITResistance_Legend1.Name = "Default";
            this.chartCellICITResistance.Legends.Add(chartCellICITResistance_Legend1);
            this.chartCellICITResistance.Location = new System.Drawing.Point(0, 0);
            this.chartCellICITResistance.Name = "chartCellICITResistance";
            this.chartCellICITResistance.Palette = Dundas.Charting.WinControl.ChartColorPalette.None;
            chartCellICITResistance_Series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartCellICITResistance_Series1.Color = System.Drawing.Color.Orange;
            chartCellICITResistance_Series1.Name = "Series1";
            chartCellICITResistance_Series1.PaletteCustomColors = new System.Drawing.Color[0];
            chartCellICITResistance_Series1.ShadowOffset = 1;
            this.chartCellICITResistance.Series.Add(chartCellICITResistance_Series1);
            this.chartCellICITResistance.Size = new System.Drawing.Size(800, 600);
            this.chartCellICITResistance.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.chartCellVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellResistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellTemperature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCellICITResistance)).EndInit();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Methods

		public Charts_StringValidation() {
			InitializeComponent();
            CreateChartMakers();
        }

        public Charts_StringValidation(System.ComponentModel.IContainer container) {
            container.Add(this);
            InitializeComponent();
            CreateChartMakers();
        }

        public new void Dispose() {
            if (chartCellVoltage != null) {
                chartCellVoltage.Dispose();
                chartCellVoltage = null;
            }
            if (chartCellResistance != null) {
                chartCellResistance.Dispose();
                chartCellResistance = null;
            }
            if (chartCellTemperature != null) {
                chartCellTemperature.Dispose();
                chartCellTemperature = null;
            }
            if (chartCellICITResistance != null) {
                chartCellICITResistance.Dispose();
                chartCellICITResistance = null;
            }
            base.Dispose();
            System.GC.SuppressFinalize(this);
        }

        #region Chart Makers and Fillers

        private void CreateChartMakers() {
            m_factory = new ChartMakerFactory();
            m_factory.Register(new CellReadingsChartMaker("CellVoltage"), chartCellVoltage);            
            m_factory.Register(new CellReadingsChartMaker("CellResistance"), chartCellResistance); 
            m_factory.Register(new CellReadingsChartMaker("CellTemperature"), chartCellTemperature);
            m_factory.Register(new CellReadingsChartMaker("CellICITResistance"), chartCellICITResistance);
        }        

        #endregion

        #region Charts utilities
        
        public T LoadChartMaker<T>(string strChartName) where T : ChartMakerBase {
            T t = default(T);
            t = m_factory.GetChartMakerRef<T>(strChartName); 
            return t;
        }
        public void UnloadChartMakers() {
          
        }

        #endregion

		#endregion

	}
}
