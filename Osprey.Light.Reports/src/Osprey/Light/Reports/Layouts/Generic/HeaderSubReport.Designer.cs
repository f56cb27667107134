namespace Osprey.Light.Reports.Layouts.Generic
{
    partial class HeaderSubReport
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.DataColumn dataColumn4 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn5 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn6 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.DataColumn dataColumn7 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn8 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn9 = new Telerik.Reporting.DataColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderSubReport));
            Telerik.Reporting.GraphGroup categoryGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup flaggedGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup invalidGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup missingGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle1 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.DataColumn dataColumn1 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn2 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn dataColumn3 = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.GraphGroup categoryGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup categoryGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Group group2 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group3 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter5 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter6 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter7 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter8 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter9 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter10 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter11 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter12 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.textBox10 = new Telerik.Reporting.TextBox();
            this.textBox11 = new Telerik.Reporting.TextBox();
            this.textBox12 = new Telerik.Reporting.TextBox();
            this.textBox17 = new Telerik.Reporting.TextBox();
            this.textBox18 = new Telerik.Reporting.TextBox();
            this.textBox19 = new Telerik.Reporting.TextBox();
            this.groupFooterSection2 = new Telerik.Reporting.GroupFooterSection();
            this.DeclaredVoltageChangesGroup = new Telerik.Reporting.GroupHeaderSection();
            this.DeclaredVoltageChangesLabel = new Telerik.Reporting.TextBox();
            this.DeclaredVoltageChangesTable = new Telerik.Reporting.Table();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox8 = new Telerik.Reporting.TextBox();
            this.textBox9 = new Telerik.Reporting.TextBox();
            this.MockDeclaredVoltageSource = new Telerik.Reporting.CsvDataSource();
            this.groupFooterSection3 = new Telerik.Reporting.GroupFooterSection();
            this.InstrumentChangesGroup = new Telerik.Reporting.GroupHeaderSection();
            this.InstrumentChangesLabel = new Telerik.Reporting.TextBox();
            this.InstrumentChangesTable = new Telerik.Reporting.Table();
            this.textBox14 = new Telerik.Reporting.TextBox();
            this.textBox15 = new Telerik.Reporting.TextBox();
            this.textBox16 = new Telerik.Reporting.TextBox();
            this.MockSerialNumberSource = new Telerik.Reporting.CsvDataSource();
            this.Title = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.Detail = new Telerik.Reporting.DetailSection();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.DataAvailabilityText = new Telerik.Reporting.TextBox();
            this.HeaderPieGraph = new Telerik.Reporting.Graph();
            this.polarCoordinateSystem2 = new Telerik.Reporting.PolarCoordinateSystem();
            this.graphAxis1 = new Telerik.Reporting.GraphAxis();
            this.graphAxis2 = new Telerik.Reporting.GraphAxis();
            this.MockPieCSVSource = new Telerik.Reporting.CsvDataSource();
            this.flaggedSeries = new Telerik.Reporting.BarSeries();
            this.missingSeries = new Telerik.Reporting.BarSeries();
            this.validSeries = new Telerik.Reporting.BarSeries();
            this.AssessmentValidText = new Telerik.Reporting.TextBox();
            this.AssessmentInvalidText = new Telerik.Reporting.TextBox();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox21 = new Telerik.Reporting.TextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBox10
            // 
            textBox10.Name = "textBox10";
            textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333001136779785D), Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D));
            textBox10.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox10.Style.Color = System.Drawing.Color.White;
            textBox10.Style.Font.Bold = true;
            textBox10.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox10.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox10.Style.Visible = true;
            textBox10.StyleName = "Normal.TableHeader";
            textBox10.Value = "Old Declared Voltage";
            // 
            // textBox11
            // 
            textBox11.Name = "textBox11";
            textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333306312561035), Telerik.Reporting.Drawing.Unit.Cm(0.69999998807907104));
            textBox11.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox11.Style.Color = System.Drawing.Color.White;
            textBox11.Style.Font.Bold = true;
            textBox11.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox11.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox11.StyleName = "Normal.TableHeader";
            textBox11.Value = "New Declared Voltage";
            // 
            // textBox12
            // 
            textBox12.Name = "textBox12";
            textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.333332538604736), Telerik.Reporting.Drawing.Unit.Cm(0.69999998807907104));
            textBox12.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox12.Style.Color = System.Drawing.Color.White;
            textBox12.Style.Font.Bold = true;
            textBox12.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox12.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox12.Style.Visible = true;
            textBox12.StyleName = "Normal.TableHeader";
            textBox12.Value = "Date Changed";
            // 
            // textBox17
            // 
            textBox17.Name = "textBox17";
            textBox17.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333330154418945), Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D));
            textBox17.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox17.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox17.Style.Color = System.Drawing.Color.White;
            textBox17.Style.Font.Bold = true;
            textBox17.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox17.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox17.Style.Visible = true;
            textBox17.StyleName = "Normal.TableHeader";
            textBox17.Value = "Old Serial Number";
            // 
            // textBox18
            // 
            textBox18.Name = "textBox18";
            textBox18.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333330154418945), Telerik.Reporting.Drawing.Unit.Cm(0.69999998807907104));
            textBox18.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox18.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox18.Style.Color = System.Drawing.Color.White;
            textBox18.Style.Font.Bold = true;
            textBox18.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox18.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox18.StyleName = "Normal.TableHeader";
            textBox18.Value = "New Serial Number";
            // 
            // textBox19
            // 
            textBox19.Name = "textBox19";
            textBox19.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.333332538604736), Telerik.Reporting.Drawing.Unit.Cm(0.69999998807907104));
            textBox19.Style.BackgroundColor = System.Drawing.Color.Black;
            textBox19.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox19.Style.Color = System.Drawing.Color.White;
            textBox19.Style.Font.Bold = true;
            textBox19.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox19.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox19.StyleName = "Normal.TableHeader";
            textBox19.Value = "Date Changed";
            // 
            // groupFooterSection2
            // 
            groupFooterSection2.Height = Telerik.Reporting.Drawing.Unit.Cm(1D);
            groupFooterSection2.Name = "groupFooterSection2";
            groupFooterSection2.Style.BackgroundColor = System.Drawing.Color.Empty;
            groupFooterSection2.Style.Color = System.Drawing.Color.Black;
            groupFooterSection2.Style.Visible = false;
            // 
            // DeclaredVoltageChangesGroup
            // 
            DeclaredVoltageChangesGroup.Height = Telerik.Reporting.Drawing.Unit.Cm(2.4000005722045898D);
            DeclaredVoltageChangesGroup.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            DeclaredVoltageChangesLabel,
            DeclaredVoltageChangesTable});
            DeclaredVoltageChangesGroup.Name = "DeclaredVoltageChangesGroup";
            DeclaredVoltageChangesGroup.Style.Visible = true;
            // 
            // DeclaredVoltageChangesLabel
            // 
            DeclaredVoltageChangesLabel.CanShrink = false;
            DeclaredVoltageChangesLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010153611219720915D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            DeclaredVoltageChangesLabel.Name = "DeclaredVoltageChangesLabel";
            DeclaredVoltageChangesLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(0.99960041046142578D));
            DeclaredVoltageChangesLabel.Style.Color = System.Drawing.Color.Black;
            DeclaredVoltageChangesLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            DeclaredVoltageChangesLabel.Style.Visible = true;
            DeclaredVoltageChangesLabel.Value = "Changes in declared voltage during the reporting period:";
            // 
            // DeclaredVoltageChangesTable
            // 
            DeclaredVoltageChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.333300590515137D)));
            DeclaredVoltageChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3333306312561035D)));
            DeclaredVoltageChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.333333492279053D)));
            DeclaredVoltageChangesTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.70000010728836060D)));
            DeclaredVoltageChangesTable.Body.SetCellContent(0, 0, textBox3);
            DeclaredVoltageChangesTable.Body.SetCellContent(0, 1, textBox8);
            DeclaredVoltageChangesTable.Body.SetCellContent(0, 2, textBox9);
            tableGroup1.ReportItem = textBox10;
            tableGroup2.ReportItem = textBox11;
            tableGroup3.Name = "group";
            tableGroup3.ReportItem = textBox12;
            DeclaredVoltageChangesTable.ColumnGroups.Add(tableGroup1);
            DeclaredVoltageChangesTable.ColumnGroups.Add(tableGroup2);
            DeclaredVoltageChangesTable.ColumnGroups.Add(tableGroup3);
            DeclaredVoltageChangesTable.DataSource = this.MockDeclaredVoltageSource;
            DeclaredVoltageChangesTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox3,
            textBox8,
            textBox9,
            textBox10,
            textBox11,
            textBox12});
            DeclaredVoltageChangesTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.99990260601043701D));
            DeclaredVoltageChangesTable.Name = "DeclaredVoltageChangesTable";
            tableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup4.Name = "Detail";
            DeclaredVoltageChangesTable.RowGroups.Add(tableGroup4);
            DeclaredVoltageChangesTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999963760375977D), Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316D));
            DeclaredVoltageChangesTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            DeclaredVoltageChangesTable.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            DeclaredVoltageChangesTable.Style.Visible = true;
            DeclaredVoltageChangesTable.StyleName = "Normal.TableNormal";
            // 
            // textBox3
            // 
            textBox3.Name = "textBox3";
            textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333001136779785D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox3.StyleName = "Normal.TableBody";
            textBox3.Value = "= Fields.OldVoltage";
            // 
            // textBox8
            // 
            textBox8.Name = "textBox8";
            textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333306312561035D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox8.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox8.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox8.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox8.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox8.StyleName = "Normal.TableBody";
            textBox8.Value = "= Fields.NewVoltage";
            // 
            // textBox9
            // 
            textBox9.Format = "{0:yyyy-MM-dd HH:mm:ss}";
            textBox9.Name = "textBox9";
            textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.333332538604736D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox9.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox9.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox9.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox9.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox9.Style.Visible = true;
            textBox9.StyleName = "Normal.TableBody";
            textBox9.Value = "= Fields.DateChanged";
            // 
            // MockDeclaredVoltageSource
            // 
            dataColumn4.Name = "OldVoltage";
            dataColumn5.Name = "NewVoltage";
            dataColumn6.Name = "DateChanged";
            this.MockDeclaredVoltageSource.Columns.Add(dataColumn4);
            this.MockDeclaredVoltageSource.Columns.Add(dataColumn5);
            this.MockDeclaredVoltageSource.Columns.Add(dataColumn6);
            this.MockDeclaredVoltageSource.FieldSeparators = new char[] {
        ','};
            this.MockDeclaredVoltageSource.HasHeaders = true;
            this.MockDeclaredVoltageSource.Name = "MockDeclaredVoltageSource";
            this.MockDeclaredVoltageSource.RecordSeparators = new char[] {
        char.Parse("\r"),
        char.Parse("\n")};
            this.MockDeclaredVoltageSource.Source = "OldVoltage,NewVoltage,DateChanged\r\n11000,11250,2014-10-03\r\n11250,11500,2014-10-1" +
                "6";
            // 
            // groupFooterSection3
            // 
            groupFooterSection3.Height = Telerik.Reporting.Drawing.Unit.Cm(1D);
            groupFooterSection3.Name = "groupFooterSection3";
            groupFooterSection3.Style.BackgroundColor = System.Drawing.Color.Empty;
            groupFooterSection3.Style.Color = System.Drawing.Color.Black;
            groupFooterSection3.Style.Visible = true;
            // 
            // InstrumentChangesGroup
            // 
            InstrumentChangesGroup.Height = Telerik.Reporting.Drawing.Unit.Cm(2.3999996185302734D);
            InstrumentChangesGroup.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            InstrumentChangesLabel,
            InstrumentChangesTable});
            InstrumentChangesGroup.Name = "InstrumentChangesGroup";
            // 
            // InstrumentChangesLabel
            // 
            InstrumentChangesLabel.CanShrink = false;
            InstrumentChangesLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            InstrumentChangesLabel.Name = "InstrumentChangesLabel";
            InstrumentChangesLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(0.99960041046142578D));
            InstrumentChangesLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            InstrumentChangesLabel.Style.Visible = true;
            InstrumentChangesLabel.Value = "Instrument exchanges during the reporting period:";
            // 
            // InstrumentChangesTable
            // 
            InstrumentChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.333333492279053D)));
            InstrumentChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.333333492279053D)));
            InstrumentChangesTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3333330154418945D)));
            InstrumentChangesTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.70000010728836060D)));
            InstrumentChangesTable.Body.SetCellContent(0, 0, textBox14);
            InstrumentChangesTable.Body.SetCellContent(0, 1, textBox15);
            InstrumentChangesTable.Body.SetCellContent(0, 2, textBox16);
            tableGroup5.ReportItem = textBox17;
            tableGroup6.ReportItem = textBox18;
            tableGroup7.Name = "group";
            tableGroup7.ReportItem = textBox19;
            InstrumentChangesTable.ColumnGroups.Add(tableGroup5);
            InstrumentChangesTable.ColumnGroups.Add(tableGroup6);
            InstrumentChangesTable.ColumnGroups.Add(tableGroup7);
            InstrumentChangesTable.DataSource = this.MockSerialNumberSource;
            InstrumentChangesTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox14,
            textBox15,
            textBox16,
            textBox17,
            textBox18,
            textBox19});
            InstrumentChangesTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.99980008602142334D));
            InstrumentChangesTable.Name = "InstrumentChangesTable";
            tableGroup8.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup8.Name = "Detail";
            InstrumentChangesTable.RowGroups.Add(tableGroup8);
            InstrumentChangesTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316D));
            InstrumentChangesTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            InstrumentChangesTable.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            InstrumentChangesTable.Style.Visible = true;
            InstrumentChangesTable.StyleName = "Normal.TableNormal";
            // 
            // textBox14
            // 
            textBox14.Name = "textBox14";
            textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333330154418945D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox14.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox14.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox14.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox14.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox14.Style.Visible = true;
            textBox14.StyleName = "Normal.TableBody";
            textBox14.Value = "= Fields.OldSerial";
            // 
            // textBox15
            // 
            textBox15.Name = "textBox15";
            textBox15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.3333330154418945D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox15.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox15.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox15.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox15.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox15.StyleName = "Normal.TableBody";
            textBox15.Value = "= Fields.NewSerial";
            // 
            // textBox16
            // 
            textBox16.Format = "{0:yyyy-MM-dd HH:mm:ss}";
            textBox16.Name = "textBox16";
            textBox16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.333332538604736D), Telerik.Reporting.Drawing.Unit.Cm(0.70000016689300537D));
            textBox16.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox16.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            textBox16.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            textBox16.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox16.StyleName = "Normal.TableBody";
            textBox16.Value = "= Fields.DateChanged";
            // 
            // MockSerialNumberSource
            // 
            dataColumn7.Name = "OldSerial";
            dataColumn8.Name = "NewSerial";
            dataColumn9.Name = "DateChanged";
            this.MockSerialNumberSource.Columns.Add(dataColumn7);
            this.MockSerialNumberSource.Columns.Add(dataColumn8);
            this.MockSerialNumberSource.Columns.Add(dataColumn9);
            this.MockSerialNumberSource.FieldSeparators = new char[] {
        ','};
            this.MockSerialNumberSource.HasHeaders = true;
            this.MockSerialNumberSource.Name = "MockSerialNumberSource";
            this.MockSerialNumberSource.RecordSeparators = new char[] {
        char.Parse("\r"),
        char.Parse("\n")};
            this.MockSerialNumberSource.Source = "OldSerial,NewSerial,DateChanged\r\nDuo000000012,Duo000000052,2014-10-03\r\n";
            // 
            // Title
            // 
            Title.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.4999999403953552D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            Title.Name = "Title";
            Title.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            Title.Style.Font.Bold = true;
            Title.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(20);
            Title.Value = "= Parameters.Title.Value";
            // 
            // textBox1
            // 
            textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.4999999403953552D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            textBox1.Name = "textBox1";
            textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            textBox1.Style.Font.Bold = true;
            textBox1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox1.Value = "{Parameters.MeterPointName.Value}\r\nPeriod: {Parameters.FromDate.Value} to {Paramet" +
                "ers.ToDate.Value} {Parameters.TimeZone.Value}";
            // 
            // Detail
            // 
            Detail.Height = Telerik.Reporting.Drawing.Unit.Cm(6.211459159851074D);
            Detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox4,
            DataAvailabilityText,
            HeaderPieGraph,
            AssessmentValidText,
            AssessmentInvalidText});
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            Detail.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox4
            // 
            textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            textBox4.Name = "textBox4";
            textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.899899959564209D), Telerik.Reporting.Drawing.Unit.Cm(0.99999994039535522D));
            textBox4.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox4.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox4.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox4.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox4.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            textBox4.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox4.Style.BorderWidth.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox4.Style.BorderWidth.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox4.Style.BorderWidth.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox4.Style.Font.Bold = true;
            textBox4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(14D);
            textBox4.Style.Font.Underline = false;
            textBox4.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox4.Value = "Data Availability";
            // 
            // DataAvailabilityText
            // 
            DataAvailabilityText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.600000023841858D));
            DataAvailabilityText.Name = "DataAvailabilityText";
            DataAvailabilityText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.500000953674316D), Telerik.Reporting.Drawing.Unit.Cm(1.9999983310699463D));
            DataAvailabilityText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Justify;
            DataAvailabilityText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            DataAvailabilityText.Value = resources.GetString("DataAvailabilityText.Value");
            // 
            // HeaderPieGraph
            // 
            categoryGroup1.Name = "categoryGroup";
            HeaderPieGraph.CategoryGroups.Add(categoryGroup1);
            HeaderPieGraph.CoordinateSystems.Add(polarCoordinateSystem2);
            HeaderPieGraph.DataSource = this.MockPieCSVSource;
            HeaderPieGraph.Legend.Position = Telerik.Reporting.GraphItemPosition.Right;
            HeaderPieGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            HeaderPieGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            HeaderPieGraph.Legend.Style.Visible = true;
            HeaderPieGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.099998474121094D), Telerik.Reporting.Drawing.Unit.Cm(1.6000003814697266D));
            HeaderPieGraph.Name = "HeaderPieGraph";
            HeaderPieGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            HeaderPieGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            HeaderPieGraph.Series.Add(flaggedSeries);
            HeaderPieGraph.Series.Add(missingSeries);
            HeaderPieGraph.Series.Add(validSeries);
            missingGroup1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Missing"));
            missingGroup1.Name = "missingGroup";
            missingGroup1.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Missing", Telerik.Reporting.SortDirection.Asc));
            invalidGroup.ChildGroups.Add(missingGroup1);
            invalidGroup.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Valid"));
            invalidGroup.Name = "invalidGroup";
            invalidGroup.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Valid", Telerik.Reporting.SortDirection.Asc));
            flaggedGroup.ChildGroups.Add(invalidGroup);
            flaggedGroup.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Flagged"));
            flaggedGroup.Name = "flaggedGroup";
            flaggedGroup.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Flagged", Telerik.Reporting.SortDirection.Asc));
            HeaderPieGraph.SeriesGroups.Add(flaggedGroup);
            HeaderPieGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.899899005889893D), Telerik.Reporting.Drawing.Unit.Cm(4.611458778381348D));
            HeaderPieGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            HeaderPieGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            HeaderPieGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            HeaderPieGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            graphTitle1.Position = Telerik.Reporting.GraphItemPosition.Top;
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Text = "";
            HeaderPieGraph.Titles.Add(graphTitle1);
            // 
            // polarCoordinateSystem2
            // 
            polarCoordinateSystem2.AngularAxis = graphAxis1;
            polarCoordinateSystem2.Name = "polarCoordinateSystem1";
            polarCoordinateSystem2.RadialAxis = graphAxis2;
            // 
            // graphAxis1
            // 
            graphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis1.MajorGridLineStyle.Visible = false;
            graphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis1.MinorGridLineStyle.Visible = false;
            graphAxis1.Name = "graphAxis1";
            graphAxis1.Scale = numericalScale1;
            graphAxis1.Style.Visible = false;
            graphAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis2.MajorGridLineStyle.Visible = false;
            graphAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis2.MinorGridLineStyle.Visible = false;
            graphAxis2.Name = "graphAxis2";
            categoryScale1.PositionMode = Telerik.Reporting.AxisPositionMode.Between;
            categoryScale1.SpacingSlotCount = 0D;
            graphAxis2.Scale = categoryScale1;
            graphAxis2.Style.Visible = false;
            // 
            // MockPieCSVSource
            // 
            dataColumn1.Name = "Missing";
            dataColumn1.Type = Telerik.Reporting.SimpleType.Float;
            dataColumn2.Name = "Flagged";
            dataColumn2.Type = Telerik.Reporting.SimpleType.Float;
            dataColumn3.Name = "Valid";
            dataColumn3.Type = Telerik.Reporting.SimpleType.Float;
            this.MockPieCSVSource.Columns.Add(dataColumn1);
            this.MockPieCSVSource.Columns.Add(dataColumn2);
            this.MockPieCSVSource.Columns.Add(dataColumn3);
            this.MockPieCSVSource.FieldSeparators = new char[] {
        ','};
            this.MockPieCSVSource.HasHeaders = true;
            this.MockPieCSVSource.Name = "MockPieCSVSource";
            this.MockPieCSVSource.RecordSeparators = new char[] {
        char.Parse("\r"),
        char.Parse("\n")};
            this.MockPieCSVSource.Source = "Missing,Flagged,Valid\r\n60.3205,9.6795,30";
            // 
            // flaggedSeries
            // 
            flaggedSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Clustered;
            categoryGroup4.Name = "categoryGroup";
            flaggedSeries.CategoryGroup = categoryGroup4;
            flaggedSeries.CoordinateSystem = polarCoordinateSystem2;
            flaggedSeries.DataPointLabel = "Flagged ({Fields.Flagged}%)";
            flaggedSeries.DataPointLabelStyle.Color = System.Drawing.Color.Black;
            flaggedSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            flaggedSeries.DataPointLabelStyle.LineColor = System.Drawing.Color.Black;
            flaggedSeries.DataPointLabelStyle.Visible = false;
            flaggedSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Yellow;
            flaggedSeries.DataPointStyle.Color = System.Drawing.Color.Black;
            flaggedSeries.DataPointStyle.LineColor = System.Drawing.Color.Black;
            flaggedSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            flaggedSeries.DataPointStyle.Visible = true;
            flaggedSeries.LegendItem.Value = "Flagged ({Format(\"{{0:0.00}}\", Fields.Flagged)}%)";
            flaggedSeries.Name = "flaggedSeries";
            categoryGroup3.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Missing"));
            categoryGroup3.Name = "missingGroup";
            categoryGroup3.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Missing", Telerik.Reporting.SortDirection.Asc));
            flaggedSeries.SeriesGroup = categoryGroup3;
            flaggedSeries.X = "= (Fields.Flagged)";
            // 
            // missingSeries
            // 
            missingSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Clustered;
            missingSeries.CategoryGroup = categoryGroup4;
            missingSeries.CoordinateSystem = polarCoordinateSystem2;
            missingSeries.DataPointLabel = "Missing ({Fields.Missing})";
            missingSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            missingSeries.DataPointLabelStyle.Visible = false;
            missingSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Red;
            missingSeries.DataPointStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            missingSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            missingSeries.DataPointStyle.Visible = true;
            missingSeries.LegendItem.Value = "Missing / Interrupted ({Format(\"{{0:0.00}}\", Fields.Missing)}%)";
            missingSeries.Name = "missingSeries";
            missingSeries.SeriesGroup = categoryGroup3;
            missingSeries.X = "= (Fields.Missing)";
            // 
            // validSeries
            // 
            validSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Clustered;
            validSeries.CategoryGroup = categoryGroup4;
            validSeries.CoordinateSystem = polarCoordinateSystem2;
            validSeries.DataPointLabel = "Invalid ({Fields.Valid}%)";
            validSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            validSeries.DataPointLabelStyle.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            validSeries.DataPointLabelStyle.Visible = false;
            validSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Green;
            validSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            validSeries.DataPointStyle.Visible = true;
            validSeries.LegendItem.Value = "Valid ({Format(\"{{0:0.00}}\", Fields.Valid)}%)";
            validSeries.Name = "validSeries";
            validSeries.SeriesGroup = categoryGroup3;
            validSeries.X = "= Fields.Valid";
            // 
            // AssessmentValidText
            // 
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("= Parameters.StatisticalAssessment.Value", Telerik.Reporting.FilterOperator.Equal, "valid"));
            formattingRule1.Style.BackgroundColor = System.Drawing.Color.Green;
            formattingRule1.Style.Color = System.Drawing.Color.White;
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("= Parameters.StatisticalAssessment.Value", Telerik.Reporting.FilterOperator.Equal, "invalid"));
            formattingRule2.Style.BackgroundColor = System.Drawing.Color.Red;
            formattingRule2.Style.Color = System.Drawing.Color.White;
            AssessmentValidText.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1,
            formattingRule2});
            AssessmentValidText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00020196198602207005D), Telerik.Reporting.Drawing.Unit.Cm(3.9114556312561035D));
            AssessmentValidText.Name = "AssessmentValidText";
            AssessmentValidText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            AssessmentValidText.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.25D);
            AssessmentValidText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            AssessmentValidText.Value = "- This assessment is {Parameters.StatisticalAssessment.Value} for statistical purp" +
                "oses";
            // 
            // AssessmentInvalidText
            // 
            formattingRule3.Filters.Add(new Telerik.Reporting.Filter("= Parameters.InvestigationalAssessment.Value", Telerik.Reporting.FilterOperator.Equal, "valid"));
            formattingRule3.Style.BackgroundColor = System.Drawing.Color.Green;
            formattingRule3.Style.Color = System.Drawing.Color.White;
            formattingRule4.Filters.Add(new Telerik.Reporting.Filter("= Parameters.InvestigationalAssessment.Value", Telerik.Reporting.FilterOperator.Equal, "invalid"));
            formattingRule4.Style.BackgroundColor = System.Drawing.Color.Red;
            formattingRule4.Style.Color = System.Drawing.Color.White;
            AssessmentInvalidText.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule3,
            formattingRule4});
            AssessmentInvalidText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010173796908929944D), Telerik.Reporting.Drawing.Unit.Cm(5.211458683013916D));
            AssessmentInvalidText.Name = "AssessmentInvalidText";
            AssessmentInvalidText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            AssessmentInvalidText.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.25D);
            AssessmentInvalidText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            AssessmentInvalidText.Value = "- This assessment is {Parameters.InvestigationalAssessment.Value} for investigati" +
                "onal purposes";
            // 
            // reportHeaderSection1
            // 
            reportHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(4.900000095367432D);
            reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            Title,
            textBox1,
            textBox2,
            textBox21});
            reportHeaderSection1.Name = "reportHeaderSection1";
            reportHeaderSection1.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox2
            // 
            textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.299999952316284D));
            textBox2.Name = "textBox2";
            textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.899899959564209D), Telerik.Reporting.Drawing.Unit.Cm(0.99999994039535522D));
            textBox2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox2.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox2.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox2.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            textBox2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox2.Style.BorderWidth.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox2.Style.BorderWidth.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox2.Style.BorderWidth.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox2.Style.Font.Bold = true;
            textBox2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(14D);
            textBox2.Style.Font.Underline = false;
            textBox2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox2.Value = "Site Information";
            // 
            // textBox21
            // 
            textBox21.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010173797636525705D), Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D));
            textBox21.Name = "textBox21";
            textBox21.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            textBox21.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox21.Style.Visible = true;
            textBox21.Value = resources.GetString("textBox21.Value");
            // 
            // reportFooterSection1
            // 
            reportFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(1D);
            reportFooterSection1.Name = "reportFooterSection1";
            reportFooterSection1.Style.BackgroundColor = System.Drawing.Color.Empty;
            reportFooterSection1.Style.Color = System.Drawing.Color.Black;
            reportFooterSection1.Style.Visible = false;
            // 
            // group2
            // 
            group2.GroupFooter = groupFooterSection2;
            group2.GroupHeader = DeclaredVoltageChangesGroup;
            group2.Name = "group3";
            // 
            // group3
            // 
            group3.GroupFooter = groupFooterSection3;
            group3.GroupHeader = InstrumentChangesGroup;
            group3.Name = "group4";
            // 
            // HeaderSubReport
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group2,
            group3});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            DeclaredVoltageChangesGroup,
            groupFooterSection2,
            InstrumentChangesGroup,
            groupFooterSection3,
            Detail,
            reportHeaderSection1,
            reportFooterSection1});
            this.Name = "HeaderSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter2.AllowNull = true;
            reportParameter2.Name = "Title";
            reportParameter2.Value = "Preview Title";
            reportParameter3.AllowNull = true;
            reportParameter3.Name = "MeterPointName";
            reportParameter3.Value = "Preview Name";
            reportParameter4.AllowNull = true;
            reportParameter4.Name = "FromDate";
            reportParameter4.Value = "Preview Date From";
            reportParameter5.AllowNull = true;
            reportParameter5.Name = "ToDate";
            reportParameter5.Value = "Preview Date To";
            reportParameter6.AllowNull = true;
            reportParameter6.Name = "StatisticalAssessment";
            reportParameter6.Value = "valid";
            reportParameter7.AllowNull = true;
            reportParameter7.Name = "InvestigationalAssessment";
            reportParameter7.Value = "invalid";
            reportParameter8.AllowNull = true;
            reportParameter8.Name = "LastInstrument";
            reportParameter8.Value = "Preview Instrument";
            reportParameter9.AllowNull = true;
            reportParameter9.Name = "LastDeclaredVoltage";
            reportParameter9.Value = "Preview Declared Voltage";
            reportParameter10.AllowNull = true;
            reportParameter10.Name = "LastDeclaredToNominalDifference";
            reportParameter10.Value = "Preview Difference";
            reportParameter11.AllowNull = true;
            reportParameter11.Name = "LastNominalVoltage";
            reportParameter11.Value = "Preview Nominal Voltage";
            reportParameter12.Name = "TimeZone";
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.ReportParameters.Add(reportParameter5);
            this.ReportParameters.Add(reportParameter6);
            this.ReportParameters.Add(reportParameter7);
            this.ReportParameters.Add(reportParameter8);
            this.ReportParameters.Add(reportParameter9);
            this.ReportParameters.Add(reportParameter10);
            this.ReportParameters.Add(reportParameter11);
            this.ReportParameters.Add(reportParameter12);
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        public Telerik.Reporting.TextBox Title;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.PolarCoordinateSystem polarCoordinateSystem2;
        private Telerik.Reporting.GraphAxis graphAxis1;
        private Telerik.Reporting.GraphAxis graphAxis2;
        private Telerik.Reporting.BarSeries flaggedSeries;
        private Telerik.Reporting.BarSeries validSeries;
        private Telerik.Reporting.BarSeries missingSeries;
        public Telerik.Reporting.Graph HeaderPieGraph;
        public Telerik.Reporting.CsvDataSource MockPieCSVSource;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.CsvDataSource MockDeclaredVoltageSource;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox17;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.CsvDataSource MockSerialNumberSource;
        public Telerik.Reporting.TextBox DeclaredVoltageChangesLabel;
        public Telerik.Reporting.TextBox InstrumentChangesLabel;
        public Telerik.Reporting.Table DeclaredVoltageChangesTable;
        public Telerik.Reporting.Table InstrumentChangesTable;
        public Telerik.Reporting.DetailSection Detail;
        private Telerik.Reporting.GroupFooterSection groupFooterSection2;
        public Telerik.Reporting.GroupHeaderSection DeclaredVoltageChangesGroup;
        private Telerik.Reporting.GroupFooterSection groupFooterSection3;
        public Telerik.Reporting.GroupHeaderSection InstrumentChangesGroup;
        private Telerik.Reporting.ReportHeaderSection reportHeaderSection1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        public Telerik.Reporting.TextBox DataAvailabilityText;
        public Telerik.Reporting.TextBox AssessmentValidText;
        public Telerik.Reporting.TextBox AssessmentInvalidText;
    }
}
