/*
 * Edits a table of up to 60 X/Y points as a modal dialog. Each point is shown in one of sixty
 * TableDataPair controls, laid out as six columns of ten inside a scrolling panel. The points live
 * only in those controls: the nested TableIndexer maps a zero-based slot to the control named by
 * that slot plus one, and the NumericUpDown holds the number of active points, enabling only the
 * controls up to it. Insert, remove, sort, file import and export, and the Points property all
 * read and write through TableIndexer, so every edit reaches the controls at once. Callers fill
 * the form with TableInfo, LabelX, LabelY and Points, show it through ITableEditor, then read
 * Points back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MPT2HartCmd2;
using System.IO;
using System.Text.RegularExpressions;
using MPT3Configurator.Properties;
using MPT3Configurator.Views;
using LightUIFramework;

namespace MPT3Configurator
{
    public class UserTableEditor : System.Windows.Forms.Form, ITableEditor
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the active point count from 0 to 60, since Minimum keeps its default of 0 and
        /// Maximum is 60; TableIndexer.Count reads and writes it, and its ValueChanged handler
        /// enables the matching pair controls.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// The grid's pair controls are named tableDataPair1 to tableDataPair60; numbers 51, 53, 55
        /// and 60 exist only as locals in InitializeComponent, yet GetXY and SetXY still reach them
        /// because lookup goes by control Name in panel2.
        /// </summary>
        private MPT3Configurator.TableDataPair tableDataPair59;
        private MPT3Configurator.TableDataPair tableDataPair58;
        private MPT3Configurator.TableDataPair tableDataPair57;
        private MPT3Configurator.TableDataPair tableDataPair56;
        private MPT3Configurator.TableDataPair tableDataPair54;
        private MPT3Configurator.TableDataPair tableDataPair52;
        private System.Windows.Forms.Label labelX6;
        private MPT3Configurator.TableDataPair tableDataPair50;
        private MPT3Configurator.TableDataPair tableDataPair49;
        private MPT3Configurator.TableDataPair tableDataPair48;
        private MPT3Configurator.TableDataPair tableDataPair47;
        private MPT3Configurator.TableDataPair tableDataPair46;
        private MPT3Configurator.TableDataPair tableDataPair45;
        private MPT3Configurator.TableDataPair tableDataPair44;
        private MPT3Configurator.TableDataPair tableDataPair43;
        private MPT3Configurator.TableDataPair tableDataPair42;
        private MPT3Configurator.TableDataPair tableDataPair40;
        private MPT3Configurator.TableDataPair tableDataPair39;
        private MPT3Configurator.TableDataPair tableDataPair38;
        private MPT3Configurator.TableDataPair tableDataPair37;
        private MPT3Configurator.TableDataPair tableDataPair36;
        private MPT3Configurator.TableDataPair tableDataPair35;
        private MPT3Configurator.TableDataPair tableDataPair34;
        private MPT3Configurator.TableDataPair tableDataPair33;
        private MPT3Configurator.TableDataPair tableDataPair32;
        private MPT3Configurator.TableDataPair tableDataPair31;
        private MPT3Configurator.TableDataPair tableDataPair30;
        private MPT3Configurator.TableDataPair tableDataPair29;
        private MPT3Configurator.TableDataPair tableDataPair28;
        private MPT3Configurator.TableDataPair tableDataPair27;
        private MPT3Configurator.TableDataPair tableDataPair26;
        private MPT3Configurator.TableDataPair tableDataPair25;
        private MPT3Configurator.TableDataPair tableDataPair23;
        private MPT3Configurator.TableDataPair tableDataPair22;
        private MPT3Configurator.TableDataPair tableDataPair20;
        private MPT3Configurator.TableDataPair tableDataPair19;
        private MPT3Configurator.TableDataPair tableDataPair18;
        private MPT3Configurator.TableDataPair tableDataPair17;
        private MPT3Configurator.TableDataPair tableDataPair16;
        private MPT3Configurator.TableDataPair tableDataPair15;
        private MPT3Configurator.TableDataPair tableDataPair14;
        private MPT3Configurator.TableDataPair tableDataPair13;
        private MPT3Configurator.TableDataPair tableDataPair12;
        private MPT3Configurator.TableDataPair tableDataPair11;
        private MPT3Configurator.TableDataPair tableDataPair10;
        private MPT3Configurator.TableDataPair tableDataPair9;
        private MPT3Configurator.TableDataPair tableDataPair8;
        private MPT3Configurator.TableDataPair tableDataPair7;
        private MPT3Configurator.TableDataPair tableDataPair6;
        private MPT3Configurator.TableDataPair tableDataPair5;
        private MPT3Configurator.TableDataPair tableDataPair4;
        private MPT3Configurator.TableDataPair tableDataPair3;
        private MPT3Configurator.TableDataPair tableDataPair2;
        private MPT3Configurator.TableDataPair tableDataPair1;
        private MPT3Configurator.TableDataPair tableDataPair41;
        private MPT3Configurator.TableDataPair tableDataPair21;
        private System.Windows.Forms.Label labelY4;
        private System.Windows.Forms.Label labelX4;
        private System.Windows.Forms.Label labelY5;
        private System.Windows.Forms.Label labelX5;
        private System.Windows.Forms.Label labelY2;
        private System.Windows.Forms.Label labelX2;
        private System.Windows.Forms.Label labelY3;
        private System.Windows.Forms.Label labelX3;
        private System.Windows.Forms.Label labelY1;
        private System.Windows.Forms.Label labelX1;
        private MPT3Configurator.TableDataPair tableDataPair24;
        private System.Windows.Forms.ToolStripButton toolStripButtonInsert;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolStripButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label labelY6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Shows the Min:Max text set through TableInfo; its designer text "2:60" matches the
        /// limits DeleteDataPair and InsertDataPair keep.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabel3;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        protected ToolStripButton toolStripButtonRead;
        protected ToolStripButton toolStripButtonWrite;
        private ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// The indexer wrapper over the pair controls, returned by Table.
        /// </summary>
        private TableIndexer table;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MPT3Configurator.TableDataPair tableDataPair60 = new MPT3Configurator.TableDataPair();
            MPT3Configurator.TableDataPair tableDataPair55 = new MPT3Configurator.TableDataPair();
            MPT3Configurator.TableDataPair tableDataPair53 = new MPT3Configurator.TableDataPair();
            MPT3Configurator.TableDataPair tableDataPair51 = new MPT3Configurator.TableDataPair();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserTableEditor));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonInsert = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRead = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWrite = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelY6 = new System.Windows.Forms.Label();
            this.tableDataPair59 = new MPT3Configurator.TableDataPair();
            this.tableDataPair58 = new MPT3Configurator.TableDataPair();
            this.tableDataPair57 = new MPT3Configurator.TableDataPair();
            this.tableDataPair56 = new MPT3Configurator.TableDataPair();
            this.tableDataPair54 = new MPT3Configurator.TableDataPair();
            this.tableDataPair52 = new MPT3Configurator.TableDataPair();
            this.labelX6 = new System.Windows.Forms.Label();
            this.tableDataPair50 = new MPT3Configurator.TableDataPair();
            this.tableDataPair49 = new MPT3Configurator.TableDataPair();
            this.tableDataPair48 = new MPT3Configurator.TableDataPair();
            this.tableDataPair47 = new MPT3Configurator.TableDataPair();
            this.tableDataPair46 = new MPT3Configurator.TableDataPair();
            this.tableDataPair45 = new MPT3Configurator.TableDataPair();
            this.tableDataPair44 = new MPT3Configurator.TableDataPair();
            this.tableDataPair43 = new MPT3Configurator.TableDataPair();
            this.tableDataPair42 = new MPT3Configurator.TableDataPair();
            this.tableDataPair40 = new MPT3Configurator.TableDataPair();
            this.tableDataPair39 = new MPT3Configurator.TableDataPair();
            this.tableDataPair38 = new MPT3Configurator.TableDataPair();
            this.tableDataPair37 = new MPT3Configurator.TableDataPair();
            this.tableDataPair36 = new MPT3Configurator.TableDataPair();
            this.tableDataPair35 = new MPT3Configurator.TableDataPair();
            this.tableDataPair34 = new MPT3Configurator.TableDataPair();
            this.tableDataPair33 = new MPT3Configurator.TableDataPair();
            this.tableDataPair32 = new MPT3Configurator.TableDataPair();
            this.tableDataPair31 = new MPT3Configurator.TableDataPair();
            this.tableDataPair30 = new MPT3Configurator.TableDataPair();
            this.tableDataPair29 = new MPT3Configurator.TableDataPair();
            this.tableDataPair28 = new MPT3Configurator.TableDataPair();
            this.tableDataPair27 = new MPT3Configurator.TableDataPair();
            this.tableDataPair26 = new MPT3Configurator.TableDataPair();
            this.tableDataPair25 = new MPT3Configurator.TableDataPair();
            this.tableDataPair23 = new MPT3Configurator.TableDataPair();
            this.tableDataPair22 = new MPT3Configurator.TableDataPair();
            this.tableDataPair20 = new MPT3Configurator.TableDataPair();
            this.tableDataPair19 = new MPT3Configurator.TableDataPair();
            this.tableDataPair18 = new MPT3Configurator.TableDataPair();
            this.tableDataPair17 = new MPT3Configurator.TableDataPair();
            this.tableDataPair16 = new MPT3Configurator.TableDataPair();
            this.tableDataPair15 = new MPT3Configurator.TableDataPair();
            this.tableDataPair14 = new MPT3Configurator.TableDataPair();
            this.tableDataPair13 = new MPT3Configurator.TableDataPair();
            this.tableDataPair12 = new MPT3Configurator.TableDataPair();
            this.tableDataPair11 = new MPT3Configurator.TableDataPair();
            this.tableDataPair10 = new MPT3Configurator.TableDataPair();
            this.tableDataPair9 = new MPT3Configurator.TableDataPair();
            this.tableDataPair8 = new MPT3Configurator.TableDataPair();
            this.tableDataPair7 = new MPT3Configurator.TableDataPair();
            this.tableDataPair6 = new MPT3Configurator.TableDataPair();
            this.tableDataPair5 = new MPT3Configurator.TableDataPair();
            this.tableDataPair4 = new MPT3Configurator.TableDataPair();
            this.tableDataPair3 = new MPT3Configurator.TableDataPair();
            this.tableDataPair2 = new MPT3Configurator.TableDataPair();
            this.tableDataPair1 = new MPT3Configurator.TableDataPair();
            this.tableDataPair41 = new MPT3Configurator.TableDataPair();
            this.tableDataPair21 = new MPT3Configurator.TableDataPair();
            this.labelY4 = new System.Windows.Forms.Label();
            this.labelX4 = new System.Windows.Forms.Label();
            this.labelY5 = new System.Windows.Forms.Label();
            this.labelX5 = new System.Windows.Forms.Label();
            this.labelY2 = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.labelY3 = new System.Windows.Forms.Label();
            this.labelX3 = new System.Windows.Forms.Label();
            this.labelY1 = new System.Windows.Forms.Label();
            this.labelX1 = new System.Windows.Forms.Label();
            this.tableDataPair24 = new MPT3Configurator.TableDataPair();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableDataPair60
            // 
            tableDataPair60.Index = 60;
            tableDataPair60.Location = new System.Drawing.Point(821, 264);
            tableDataPair60.Name = "tableDataPair60";
            tableDataPair60.Size = new System.Drawing.Size(158, 20);
            tableDataPair60.TabIndex = 140;
            tableDataPair60.XValue = 0F;
            tableDataPair60.YValue = 0F;
            // 
            // tableDataPair55
            // 
            tableDataPair55.Index = 55;
            tableDataPair55.Location = new System.Drawing.Point(821, 134);
            tableDataPair55.Name = "tableDataPair55";
            tableDataPair55.Size = new System.Drawing.Size(158, 20);
            tableDataPair55.TabIndex = 131;
            tableDataPair55.XValue = 0F;
            tableDataPair55.YValue = 0F;
            // 
            // tableDataPair53
            // 
            tableDataPair53.Index = 53;
            tableDataPair53.Location = new System.Drawing.Point(821, 82);
            tableDataPair53.Name = "tableDataPair53";
            tableDataPair53.Size = new System.Drawing.Size(158, 20);
            tableDataPair53.TabIndex = 126;
            tableDataPair53.XValue = 0F;
            tableDataPair53.YValue = 0F;
            // 
            // tableDataPair51
            // 
            tableDataPair51.Index = 51;
            tableDataPair51.Location = new System.Drawing.Point(821, 30);
            tableDataPair51.Name = "tableDataPair51";
            tableDataPair51.Size = new System.Drawing.Size(158, 20);
            tableDataPair51.TabIndex = 124;
            tableDataPair51.XValue = 0F;
            tableDataPair51.YValue = 0F;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.printToolStripButton,
            this.toolStripSeparator,
            this.toolStripButtonInsert,
            this.toolStripButtonRemove,
            this.toolStripButtonSort,
            this.toolStripSeparator2,
            this.toolStripButtonRead,
            this.toolStripButtonWrite,
            this.toolStripSeparator1,
            this.helpToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(792, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = global::MPT3Configurator.Properties.Resources.OpenFolder;
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Enabled = false;
            this.printToolStripButton.Image = global::MPT3Configurator.Properties.Resources.PRINT3;
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.printToolStripButton.Text = "&Print";
            this.printToolStripButton.Visible = false;
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonInsert
            // 
            this.toolStripButtonInsert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInsert.Image = global::MPT3Configurator.Properties.Resources.InsertRow;
            this.toolStripButtonInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInsert.Name = "toolStripButtonInsert";
            this.toolStripButtonInsert.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonInsert.Text = "Insert";
            this.toolStripButtonInsert.Click += new System.EventHandler(this.toolStripButtonInsert_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemove.Image = global::MPT3Configurator.Properties.Resources.RemoveRow;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonRemove.Text = "Remove";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Image = global::MPT3Configurator.Properties.Resources.SortRows;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.Click += new System.EventHandler(this.toolStripButtonSort_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonRead
            // 
            this.toolStripButtonRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRead.Image = global::MPT3Configurator.Properties.Resources.ReadFromDevice3;
            this.toolStripButtonRead.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRead.Name = "toolStripButtonRead";
            this.toolStripButtonRead.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonRead.Text = "Read table";
            // 
            // toolStripButtonWrite
            // 
            this.toolStripButtonWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWrite.Image = global::MPT3Configurator.Properties.Resources.WriteToDevice3;
            this.toolStripButtonWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWrite.Name = "toolStripButtonWrite";
            this.toolStripButtonWrite.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonWrite.Text = "Write table";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = global::MPT3Configurator.Properties.Resources.Help;
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.helpToolStripButton.Text = "He&lp";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.numericUpDown2);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 364);
            this.panel1.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(705, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 76;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(613, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 75;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.labelY6);
            this.panel2.Controls.Add(tableDataPair60);
            this.panel2.Controls.Add(this.tableDataPair59);
            this.panel2.Controls.Add(this.tableDataPair58);
            this.panel2.Controls.Add(this.tableDataPair57);
            this.panel2.Controls.Add(this.tableDataPair56);
            this.panel2.Controls.Add(tableDataPair55);
            this.panel2.Controls.Add(this.tableDataPair54);
            this.panel2.Controls.Add(tableDataPair53);
            this.panel2.Controls.Add(this.tableDataPair52);
            this.panel2.Controls.Add(tableDataPair51);
            this.panel2.Controls.Add(this.labelX6);
            this.panel2.Controls.Add(this.tableDataPair50);
            this.panel2.Controls.Add(this.tableDataPair49);
            this.panel2.Controls.Add(this.tableDataPair48);
            this.panel2.Controls.Add(this.tableDataPair47);
            this.panel2.Controls.Add(this.tableDataPair46);
            this.panel2.Controls.Add(this.tableDataPair45);
            this.panel2.Controls.Add(this.tableDataPair44);
            this.panel2.Controls.Add(this.tableDataPair43);
            this.panel2.Controls.Add(this.tableDataPair42);
            this.panel2.Controls.Add(this.tableDataPair40);
            this.panel2.Controls.Add(this.tableDataPair39);
            this.panel2.Controls.Add(this.tableDataPair38);
            this.panel2.Controls.Add(this.tableDataPair37);
            this.panel2.Controls.Add(this.tableDataPair36);
            this.panel2.Controls.Add(this.tableDataPair35);
            this.panel2.Controls.Add(this.tableDataPair34);
            this.panel2.Controls.Add(this.tableDataPair33);
            this.panel2.Controls.Add(this.tableDataPair32);
            this.panel2.Controls.Add(this.tableDataPair31);
            this.panel2.Controls.Add(this.tableDataPair30);
            this.panel2.Controls.Add(this.tableDataPair29);
            this.panel2.Controls.Add(this.tableDataPair28);
            this.panel2.Controls.Add(this.tableDataPair27);
            this.panel2.Controls.Add(this.tableDataPair26);
            this.panel2.Controls.Add(this.tableDataPair25);
            this.panel2.Controls.Add(this.tableDataPair23);
            this.panel2.Controls.Add(this.tableDataPair22);
            this.panel2.Controls.Add(this.tableDataPair20);
            this.panel2.Controls.Add(this.tableDataPair19);
            this.panel2.Controls.Add(this.tableDataPair18);
            this.panel2.Controls.Add(this.tableDataPair17);
            this.panel2.Controls.Add(this.tableDataPair16);
            this.panel2.Controls.Add(this.tableDataPair15);
            this.panel2.Controls.Add(this.tableDataPair14);
            this.panel2.Controls.Add(this.tableDataPair13);
            this.panel2.Controls.Add(this.tableDataPair12);
            this.panel2.Controls.Add(this.tableDataPair11);
            this.panel2.Controls.Add(this.tableDataPair10);
            this.panel2.Controls.Add(this.tableDataPair9);
            this.panel2.Controls.Add(this.tableDataPair8);
            this.panel2.Controls.Add(this.tableDataPair7);
            this.panel2.Controls.Add(this.tableDataPair6);
            this.panel2.Controls.Add(this.tableDataPair5);
            this.panel2.Controls.Add(this.tableDataPair4);
            this.panel2.Controls.Add(this.tableDataPair3);
            this.panel2.Controls.Add(this.tableDataPair2);
            this.panel2.Controls.Add(this.tableDataPair1);
            this.panel2.Controls.Add(this.tableDataPair41);
            this.panel2.Controls.Add(this.tableDataPair21);
            this.panel2.Controls.Add(this.labelY4);
            this.panel2.Controls.Add(this.labelX4);
            this.panel2.Controls.Add(this.labelY5);
            this.panel2.Controls.Add(this.labelX5);
            this.panel2.Controls.Add(this.labelY2);
            this.panel2.Controls.Add(this.labelX2);
            this.panel2.Controls.Add(this.labelY3);
            this.panel2.Controls.Add(this.labelX3);
            this.panel2.Controls.Add(this.labelY1);
            this.panel2.Controls.Add(this.labelX1);
            this.panel2.Controls.Add(this.tableDataPair24);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 47);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 317);
            this.panel2.TabIndex = 74;
            // 
            // labelY6
            // 
            this.labelY6.Location = new System.Drawing.Point(916, 14);
            this.labelY6.Name = "labelY6";
            this.labelY6.Size = new System.Drawing.Size(60, 13);
            this.labelY6.TabIndex = 145;
            this.labelY6.Text = "Y [%]";
            this.labelY6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableDataPair59
            // 
            this.tableDataPair59.Index = 59;
            this.tableDataPair59.Location = new System.Drawing.Point(821, 238);
            this.tableDataPair59.Name = "tableDataPair59";
            this.tableDataPair59.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair59.TabIndex = 138;
            this.tableDataPair59.XValue = 0F;
            this.tableDataPair59.YValue = 0F;
            // 
            // tableDataPair58
            // 
            this.tableDataPair58.Index = 58;
            this.tableDataPair58.Location = new System.Drawing.Point(821, 212);
            this.tableDataPair58.Name = "tableDataPair58";
            this.tableDataPair58.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair58.TabIndex = 136;
            this.tableDataPair58.XValue = 0F;
            this.tableDataPair58.YValue = 0F;
            // 
            // tableDataPair57
            // 
            this.tableDataPair57.Index = 57;
            this.tableDataPair57.Location = new System.Drawing.Point(821, 186);
            this.tableDataPair57.Name = "tableDataPair57";
            this.tableDataPair57.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair57.TabIndex = 135;
            this.tableDataPair57.XValue = 0F;
            this.tableDataPair57.YValue = 0F;
            // 
            // tableDataPair56
            // 
            this.tableDataPair56.Index = 56;
            this.tableDataPair56.Location = new System.Drawing.Point(821, 160);
            this.tableDataPair56.Name = "tableDataPair56";
            this.tableDataPair56.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair56.TabIndex = 133;
            this.tableDataPair56.XValue = 0F;
            this.tableDataPair56.YValue = 0F;
            // 
            // tableDataPair54
            // 
            this.tableDataPair54.Index = 54;
            this.tableDataPair54.Location = new System.Drawing.Point(821, 108);
            this.tableDataPair54.Name = "tableDataPair54";
            this.tableDataPair54.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair54.TabIndex = 129;
            this.tableDataPair54.XValue = 0F;
            this.tableDataPair54.YValue = 0F;
            // 
            // tableDataPair52
            // 
            this.tableDataPair52.Index = 52;
            this.tableDataPair52.Location = new System.Drawing.Point(821, 56);
            this.tableDataPair52.Name = "tableDataPair52";
            this.tableDataPair52.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair52.TabIndex = 125;
            this.tableDataPair52.XValue = 0F;
            this.tableDataPair52.YValue = 0F;
            // 
            // labelX6
            // 
            this.labelX6.Location = new System.Drawing.Point(852, 14);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(58, 13);
            this.labelX6.TabIndex = 144;
            this.labelX6.Text = "X [%]";
            this.labelX6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableDataPair50
            // 
            this.tableDataPair50.Index = 50;
            this.tableDataPair50.Location = new System.Drawing.Point(657, 264);
            this.tableDataPair50.Name = "tableDataPair50";
            this.tableDataPair50.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair50.TabIndex = 123;
            this.tableDataPair50.XValue = 0F;
            this.tableDataPair50.YValue = 0F;
            // 
            // tableDataPair49
            // 
            this.tableDataPair49.Index = 49;
            this.tableDataPair49.Location = new System.Drawing.Point(657, 238);
            this.tableDataPair49.Name = "tableDataPair49";
            this.tableDataPair49.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair49.TabIndex = 122;
            this.tableDataPair49.XValue = 0F;
            this.tableDataPair49.YValue = 0F;
            // 
            // tableDataPair48
            // 
            this.tableDataPair48.Index = 48;
            this.tableDataPair48.Location = new System.Drawing.Point(657, 212);
            this.tableDataPair48.Name = "tableDataPair48";
            this.tableDataPair48.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair48.TabIndex = 121;
            this.tableDataPair48.XValue = 0F;
            this.tableDataPair48.YValue = 0F;
            // 
            // tableDataPair47
            // 
            this.tableDataPair47.Index = 47;
            this.tableDataPair47.Location = new System.Drawing.Point(657, 186);
            this.tableDataPair47.Name = "tableDataPair47";
            this.tableDataPair47.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair47.TabIndex = 120;
            this.tableDataPair47.XValue = 0F;
            this.tableDataPair47.YValue = 0F;
            // 
            // tableDataPair46
            // 
            this.tableDataPair46.Index = 46;
            this.tableDataPair46.Location = new System.Drawing.Point(657, 160);
            this.tableDataPair46.Name = "tableDataPair46";
            this.tableDataPair46.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair46.TabIndex = 119;
            this.tableDataPair46.XValue = 0F;
            this.tableDataPair46.YValue = 0F;
            // 
            // tableDataPair45
            // 
            this.tableDataPair45.Index = 45;
            this.tableDataPair45.Location = new System.Drawing.Point(657, 134);
            this.tableDataPair45.Name = "tableDataPair45";
            this.tableDataPair45.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair45.TabIndex = 118;
            this.tableDataPair45.XValue = 0F;
            this.tableDataPair45.YValue = 0F;
            // 
            // tableDataPair44
            // 
            this.tableDataPair44.Index = 44;
            this.tableDataPair44.Location = new System.Drawing.Point(657, 108);
            this.tableDataPair44.Name = "tableDataPair44";
            this.tableDataPair44.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair44.TabIndex = 117;
            this.tableDataPair44.XValue = 0F;
            this.tableDataPair44.YValue = 0F;
            // 
            // tableDataPair43
            // 
            this.tableDataPair43.Index = 43;
            this.tableDataPair43.Location = new System.Drawing.Point(657, 82);
            this.tableDataPair43.Name = "tableDataPair43";
            this.tableDataPair43.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair43.TabIndex = 116;
            this.tableDataPair43.XValue = 0F;
            this.tableDataPair43.YValue = 0F;
            // 
            // tableDataPair42
            // 
            this.tableDataPair42.Index = 42;
            this.tableDataPair42.Location = new System.Drawing.Point(657, 56);
            this.tableDataPair42.Name = "tableDataPair42";
            this.tableDataPair42.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair42.TabIndex = 115;
            this.tableDataPair42.XValue = 0F;
            this.tableDataPair42.YValue = 0F;
            // 
            // tableDataPair40
            // 
            this.tableDataPair40.Index = 40;
            this.tableDataPair40.Location = new System.Drawing.Point(493, 264);
            this.tableDataPair40.Name = "tableDataPair40";
            this.tableDataPair40.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair40.TabIndex = 113;
            this.tableDataPair40.XValue = 0F;
            this.tableDataPair40.YValue = 0F;
            // 
            // tableDataPair39
            // 
            this.tableDataPair39.Index = 39;
            this.tableDataPair39.Location = new System.Drawing.Point(493, 238);
            this.tableDataPair39.Name = "tableDataPair39";
            this.tableDataPair39.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair39.TabIndex = 112;
            this.tableDataPair39.XValue = 0F;
            this.tableDataPair39.YValue = 0F;
            // 
            // tableDataPair38
            // 
            this.tableDataPair38.Index = 38;
            this.tableDataPair38.Location = new System.Drawing.Point(493, 212);
            this.tableDataPair38.Name = "tableDataPair38";
            this.tableDataPair38.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair38.TabIndex = 111;
            this.tableDataPair38.XValue = 0F;
            this.tableDataPair38.YValue = 0F;
            // 
            // tableDataPair37
            // 
            this.tableDataPair37.Index = 37;
            this.tableDataPair37.Location = new System.Drawing.Point(493, 186);
            this.tableDataPair37.Name = "tableDataPair37";
            this.tableDataPair37.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair37.TabIndex = 110;
            this.tableDataPair37.XValue = 0F;
            this.tableDataPair37.YValue = 0F;
            // 
            // tableDataPair36
            // 
            this.tableDataPair36.Index = 36;
            this.tableDataPair36.Location = new System.Drawing.Point(493, 160);
            this.tableDataPair36.Name = "tableDataPair36";
            this.tableDataPair36.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair36.TabIndex = 109;
            this.tableDataPair36.XValue = 0F;
            this.tableDataPair36.YValue = 0F;
            // 
            // tableDataPair35
            // 
            this.tableDataPair35.Index = 35;
            this.tableDataPair35.Location = new System.Drawing.Point(493, 134);
            this.tableDataPair35.Name = "tableDataPair35";
            this.tableDataPair35.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair35.TabIndex = 108;
            this.tableDataPair35.XValue = 0F;
            this.tableDataPair35.YValue = 0F;
            // 
            // tableDataPair34
            // 
            this.tableDataPair34.Index = 34;
            this.tableDataPair34.Location = new System.Drawing.Point(493, 108);
            this.tableDataPair34.Name = "tableDataPair34";
            this.tableDataPair34.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair34.TabIndex = 107;
            this.tableDataPair34.XValue = 0F;
            this.tableDataPair34.YValue = 0F;
            // 
            // tableDataPair33
            // 
            this.tableDataPair33.Index = 33;
            this.tableDataPair33.Location = new System.Drawing.Point(493, 82);
            this.tableDataPair33.Name = "tableDataPair33";
            this.tableDataPair33.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair33.TabIndex = 106;
            this.tableDataPair33.XValue = 0F;
            this.tableDataPair33.YValue = 0F;
            // 
            // tableDataPair32
            // 
            this.tableDataPair32.Index = 32;
            this.tableDataPair32.Location = new System.Drawing.Point(493, 56);
            this.tableDataPair32.Name = "tableDataPair32";
            this.tableDataPair32.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair32.TabIndex = 105;
            this.tableDataPair32.XValue = 0F;
            this.tableDataPair32.YValue = 0F;
            // 
            // tableDataPair31
            // 
            this.tableDataPair31.Index = 31;
            this.tableDataPair31.Location = new System.Drawing.Point(493, 30);
            this.tableDataPair31.Name = "tableDataPair31";
            this.tableDataPair31.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair31.TabIndex = 104;
            this.tableDataPair31.XValue = 0F;
            this.tableDataPair31.YValue = 0F;
            // 
            // tableDataPair30
            // 
            this.tableDataPair30.Index = 30;
            this.tableDataPair30.Location = new System.Drawing.Point(331, 264);
            this.tableDataPair30.Name = "tableDataPair30";
            this.tableDataPair30.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair30.TabIndex = 103;
            this.tableDataPair30.XValue = 0F;
            this.tableDataPair30.YValue = 0F;
            // 
            // tableDataPair29
            // 
            this.tableDataPair29.Index = 29;
            this.tableDataPair29.Location = new System.Drawing.Point(331, 238);
            this.tableDataPair29.Name = "tableDataPair29";
            this.tableDataPair29.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair29.TabIndex = 102;
            this.tableDataPair29.XValue = 0F;
            this.tableDataPair29.YValue = 0F;
            // 
            // tableDataPair28
            // 
            this.tableDataPair28.Index = 28;
            this.tableDataPair28.Location = new System.Drawing.Point(331, 212);
            this.tableDataPair28.Name = "tableDataPair28";
            this.tableDataPair28.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair28.TabIndex = 101;
            this.tableDataPair28.XValue = 0F;
            this.tableDataPair28.YValue = 0F;
            // 
            // tableDataPair27
            // 
            this.tableDataPair27.Index = 27;
            this.tableDataPair27.Location = new System.Drawing.Point(331, 186);
            this.tableDataPair27.Name = "tableDataPair27";
            this.tableDataPair27.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair27.TabIndex = 100;
            this.tableDataPair27.XValue = 0F;
            this.tableDataPair27.YValue = 0F;
            // 
            // tableDataPair26
            // 
            this.tableDataPair26.Index = 26;
            this.tableDataPair26.Location = new System.Drawing.Point(331, 160);
            this.tableDataPair26.Name = "tableDataPair26";
            this.tableDataPair26.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair26.TabIndex = 99;
            this.tableDataPair26.XValue = 0F;
            this.tableDataPair26.YValue = 0F;
            // 
            // tableDataPair25
            // 
            this.tableDataPair25.Index = 25;
            this.tableDataPair25.Location = new System.Drawing.Point(331, 134);
            this.tableDataPair25.Name = "tableDataPair25";
            this.tableDataPair25.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair25.TabIndex = 98;
            this.tableDataPair25.XValue = 0F;
            this.tableDataPair25.YValue = 0F;
            // 
            // tableDataPair23
            // 
            this.tableDataPair23.Index = 23;
            this.tableDataPair23.Location = new System.Drawing.Point(331, 82);
            this.tableDataPair23.Name = "tableDataPair23";
            this.tableDataPair23.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair23.TabIndex = 96;
            this.tableDataPair23.XValue = 0F;
            this.tableDataPair23.YValue = 0F;
            // 
            // tableDataPair22
            // 
            this.tableDataPair22.Index = 22;
            this.tableDataPair22.Location = new System.Drawing.Point(331, 56);
            this.tableDataPair22.Name = "tableDataPair22";
            this.tableDataPair22.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair22.TabIndex = 95;
            this.tableDataPair22.XValue = 0F;
            this.tableDataPair22.YValue = 0F;
            // 
            // tableDataPair20
            // 
            this.tableDataPair20.Index = 20;
            this.tableDataPair20.Location = new System.Drawing.Point(167, 264);
            this.tableDataPair20.Name = "tableDataPair20";
            this.tableDataPair20.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair20.TabIndex = 93;
            this.tableDataPair20.XValue = 0F;
            this.tableDataPair20.YValue = 0F;
            // 
            // tableDataPair19
            // 
            this.tableDataPair19.Index = 19;
            this.tableDataPair19.Location = new System.Drawing.Point(167, 238);
            this.tableDataPair19.Name = "tableDataPair19";
            this.tableDataPair19.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair19.TabIndex = 92;
            this.tableDataPair19.XValue = 0F;
            this.tableDataPair19.YValue = 0F;
            // 
            // tableDataPair18
            // 
            this.tableDataPair18.Index = 18;
            this.tableDataPair18.Location = new System.Drawing.Point(167, 212);
            this.tableDataPair18.Name = "tableDataPair18";
            this.tableDataPair18.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair18.TabIndex = 91;
            this.tableDataPair18.XValue = 0F;
            this.tableDataPair18.YValue = 0F;
            // 
            // tableDataPair17
            // 
            this.tableDataPair17.Index = 17;
            this.tableDataPair17.Location = new System.Drawing.Point(167, 186);
            this.tableDataPair17.Name = "tableDataPair17";
            this.tableDataPair17.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair17.TabIndex = 90;
            this.tableDataPair17.XValue = 0F;
            this.tableDataPair17.YValue = 0F;
            // 
            // tableDataPair16
            // 
            this.tableDataPair16.Index = 16;
            this.tableDataPair16.Location = new System.Drawing.Point(167, 160);
            this.tableDataPair16.Name = "tableDataPair16";
            this.tableDataPair16.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair16.TabIndex = 89;
            this.tableDataPair16.XValue = 0F;
            this.tableDataPair16.YValue = 0F;
            // 
            // tableDataPair15
            // 
            this.tableDataPair15.Index = 15;
            this.tableDataPair15.Location = new System.Drawing.Point(167, 134);
            this.tableDataPair15.Name = "tableDataPair15";
            this.tableDataPair15.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair15.TabIndex = 88;
            this.tableDataPair15.XValue = 0F;
            this.tableDataPair15.YValue = 0F;
            // 
            // tableDataPair14
            // 
            this.tableDataPair14.Index = 14;
            this.tableDataPair14.Location = new System.Drawing.Point(167, 108);
            this.tableDataPair14.Name = "tableDataPair14";
            this.tableDataPair14.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair14.TabIndex = 87;
            this.tableDataPair14.XValue = 0F;
            this.tableDataPair14.YValue = 0F;
            // 
            // tableDataPair13
            // 
            this.tableDataPair13.Index = 13;
            this.tableDataPair13.Location = new System.Drawing.Point(167, 82);
            this.tableDataPair13.Name = "tableDataPair13";
            this.tableDataPair13.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair13.TabIndex = 86;
            this.tableDataPair13.XValue = 0F;
            this.tableDataPair13.YValue = 0F;
            // 
            // tableDataPair12
            // 
            this.tableDataPair12.Index = 12;
            this.tableDataPair12.Location = new System.Drawing.Point(167, 56);
            this.tableDataPair12.Name = "tableDataPair12";
            this.tableDataPair12.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair12.TabIndex = 85;
            this.tableDataPair12.XValue = 0F;
            this.tableDataPair12.YValue = 0F;
            // 
            // tableDataPair11
            // 
            this.tableDataPair11.Index = 11;
            this.tableDataPair11.Location = new System.Drawing.Point(167, 30);
            this.tableDataPair11.Name = "tableDataPair11";
            this.tableDataPair11.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair11.TabIndex = 84;
            this.tableDataPair11.XValue = 0F;
            this.tableDataPair11.YValue = 0F;
            // 
            // tableDataPair10
            // 
            this.tableDataPair10.Index = 10;
            this.tableDataPair10.Location = new System.Drawing.Point(3, 264);
            this.tableDataPair10.Name = "tableDataPair10";
            this.tableDataPair10.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair10.TabIndex = 83;
            this.tableDataPair10.XValue = 0F;
            this.tableDataPair10.YValue = 0F;
            // 
            // tableDataPair9
            // 
            this.tableDataPair9.Index = 9;
            this.tableDataPair9.Location = new System.Drawing.Point(3, 238);
            this.tableDataPair9.Name = "tableDataPair9";
            this.tableDataPair9.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair9.TabIndex = 82;
            this.tableDataPair9.XValue = 0F;
            this.tableDataPair9.YValue = 0F;
            // 
            // tableDataPair8
            // 
            this.tableDataPair8.Index = 8;
            this.tableDataPair8.Location = new System.Drawing.Point(3, 212);
            this.tableDataPair8.Name = "tableDataPair8";
            this.tableDataPair8.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair8.TabIndex = 81;
            this.tableDataPair8.XValue = 0F;
            this.tableDataPair8.YValue = 0F;
            // 
            // tableDataPair7
            // 
            this.tableDataPair7.Index = 7;
            this.tableDataPair7.Location = new System.Drawing.Point(3, 186);
            this.tableDataPair7.Name = "tableDataPair7";
            this.tableDataPair7.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair7.TabIndex = 80;
            this.tableDataPair7.XValue = 0F;
            this.tableDataPair7.YValue = 0F;
            // 
            // tableDataPair6
            // 
            this.tableDataPair6.Index = 6;
            this.tableDataPair6.Location = new System.Drawing.Point(3, 160);
            this.tableDataPair6.Name = "tableDataPair6";
            this.tableDataPair6.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair6.TabIndex = 79;
            this.tableDataPair6.XValue = 0F;
            this.tableDataPair6.YValue = 0F;
            // 
            // tableDataPair5
            // 
            this.tableDataPair5.Index = 5;
            this.tableDataPair5.Location = new System.Drawing.Point(3, 134);
            this.tableDataPair5.Name = "tableDataPair5";
            this.tableDataPair5.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair5.TabIndex = 78;
            this.tableDataPair5.XValue = 0F;
            this.tableDataPair5.YValue = 0F;
            // 
            // tableDataPair4
            // 
            this.tableDataPair4.Index = 4;
            this.tableDataPair4.Location = new System.Drawing.Point(3, 108);
            this.tableDataPair4.Name = "tableDataPair4";
            this.tableDataPair4.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair4.TabIndex = 77;
            this.tableDataPair4.XValue = 0F;
            this.tableDataPair4.YValue = 0F;
            // 
            // tableDataPair3
            // 
            this.tableDataPair3.Index = 3;
            this.tableDataPair3.Location = new System.Drawing.Point(3, 82);
            this.tableDataPair3.Name = "tableDataPair3";
            this.tableDataPair3.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair3.TabIndex = 76;
            this.tableDataPair3.XValue = 0F;
            this.tableDataPair3.YValue = 0F;
            // 
            // tableDataPair2
            // 
            this.tableDataPair2.Index = 2;
            this.tableDataPair2.Location = new System.Drawing.Point(3, 56);
            this.tableDataPair2.Name = "tableDataPair2";
            this.tableDataPair2.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair2.TabIndex = 75;
            this.tableDataPair2.XValue = 0F;
            this.tableDataPair2.YValue = 0F;
            // 
            // tableDataPair1
            // 
            this.tableDataPair1.Index = 1;
            this.tableDataPair1.Location = new System.Drawing.Point(3, 30);
            this.tableDataPair1.Name = "tableDataPair1";
            this.tableDataPair1.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair1.TabIndex = 74;
            this.tableDataPair1.XValue = 0F;
            this.tableDataPair1.YValue = 0F;
            this.tableDataPair1.ValueChanged += new System.EventHandler(this.tableDataPair1_ValueChanged);
            // 
            // tableDataPair41
            // 
            this.tableDataPair41.Index = 41;
            this.tableDataPair41.Location = new System.Drawing.Point(657, 30);
            this.tableDataPair41.Name = "tableDataPair41";
            this.tableDataPair41.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair41.TabIndex = 114;
            this.tableDataPair41.XValue = 0F;
            this.tableDataPair41.YValue = 0F;
            // 
            // tableDataPair21
            // 
            this.tableDataPair21.Index = 21;
            this.tableDataPair21.Location = new System.Drawing.Point(331, 30);
            this.tableDataPair21.Name = "tableDataPair21";
            this.tableDataPair21.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair21.TabIndex = 94;
            this.tableDataPair21.XValue = 0F;
            this.tableDataPair21.YValue = 0F;
            // 
            // labelY4
            // 
            this.labelY4.Location = new System.Drawing.Point(589, 14);
            this.labelY4.Name = "labelY4";
            this.labelY4.Size = new System.Drawing.Size(62, 13);
            this.labelY4.TabIndex = 141;
            this.labelY4.Text = "Y[%]";
            this.labelY4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX4
            // 
            this.labelX4.Location = new System.Drawing.Point(524, 14);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(59, 13);
            this.labelX4.TabIndex = 139;
            this.labelX4.Text = "X [%]";
            this.labelX4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelY5
            // 
            this.labelY5.Location = new System.Drawing.Point(750, 14);
            this.labelY5.Name = "labelY5";
            this.labelY5.Size = new System.Drawing.Size(65, 13);
            this.labelY5.TabIndex = 143;
            this.labelY5.Text = "Y[%]";
            this.labelY5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX5
            // 
            this.labelX5.Location = new System.Drawing.Point(689, 14);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(55, 13);
            this.labelX5.TabIndex = 142;
            this.labelX5.Text = "X [%]";
            this.labelX5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelY2
            // 
            this.labelY2.Location = new System.Drawing.Point(265, 14);
            this.labelY2.Name = "labelY2";
            this.labelY2.Size = new System.Drawing.Size(60, 13);
            this.labelY2.TabIndex = 132;
            this.labelY2.Text = "Y[%]";
            this.labelY2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(199, 14);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(60, 13);
            this.labelX2.TabIndex = 130;
            this.labelX2.Text = "X [%]";
            this.labelX2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelY3
            // 
            this.labelY3.Location = new System.Drawing.Point(428, 14);
            this.labelY3.Name = "labelY3";
            this.labelY3.Size = new System.Drawing.Size(61, 13);
            this.labelY3.TabIndex = 137;
            this.labelY3.Text = "Y[%]";
            this.labelY3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(365, 14);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(57, 13);
            this.labelX3.TabIndex = 134;
            this.labelX3.Text = "X [%]";
            this.labelX3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelY1
            // 
            this.labelY1.Location = new System.Drawing.Point(97, 14);
            this.labelY1.Name = "labelY1";
            this.labelY1.Size = new System.Drawing.Size(64, 13);
            this.labelY1.TabIndex = 128;
            this.labelY1.Text = "Y[%]";
            this.labelY1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(33, 14);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(58, 13);
            this.labelX1.TabIndex = 127;
            this.labelX1.Text = "X [%]";
            this.labelX1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableDataPair24
            // 
            this.tableDataPair24.Index = 24;
            this.tableDataPair24.Location = new System.Drawing.Point(331, 108);
            this.tableDataPair24.Name = "tableDataPair24";
            this.tableDataPair24.Size = new System.Drawing.Size(158, 20);
            this.tableDataPair24.TabIndex = 97;
            this.tableDataPair24.XValue = 0F;
            this.tableDataPair24.YValue = 0F;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(82, 15);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(41, 20);
            this.numericUpDown2.TabIndex = 0;
            this.numericUpDown2.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 50;
            this.label6.Text = "No Of Points";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            this.statusStrip1.Location = new System.Drawing.Point(0, 403);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(792, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(631, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel2.BorderStyle = Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(113, 17);
            this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel3.BorderStyle = Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(33, 17);
            this.toolStripStatusLabel3.Text = "2:60";
            this.toolStripStatusLabel3.ToolTipText = "Min:Max";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "txt";
            this.openFileDialog.Filter = "Txt files|*.txt|All files|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "txt";
            this.saveFileDialog.Filter = "Txt files|*.txt|All files|*.*";
            // 
            // UserTableEditor
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(792, 425);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 452);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "UserTableEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UserTableEditor";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Constructors
        /// <summary>
        /// Builds the controls first and the TableIndexer second, so Table is null while
        /// InitializeComponent runs.
        /// </summary>
        public UserTableEditor()
        {
            InitializeComponent();

            // create our array wrapper object
            table = new TableIndexer(this);
       }
        #endregion

        #region Methods

        /// <summary>
        /// Enables pairs whose one-based Index is at most the count and disables the rest; a count
        /// of 12 leaves tableDataPair1 to 12 editable. Disabled pairs keep their values, so
        /// lowering and then raising the count brings old points back.
        /// </summary>
        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            foreach (Component c in panel2.Controls)
            {
                if (c is TableDataPair)
                {
                    TableDataPair t = c as TableDataPair;
                    t.Enabled = (t.Index <= numericUpDown2.Value);
                }
            }
        }

        // this method stores a table line to the panel
        private void SetXY(int index, MPT2HartCmd2.Point value)
        {
            // Slot 0 is tableDataPair1; a slot with no such control, such as 60 or -1, finds
            // nothing and the write is dropped.
            TableDataPair t = panel2.Controls["tableDataPair" + (index+1).ToString()] as TableDataPair;
            if (t != null)
            {
                t.XValue = value.X;
                t.YValue = value.Y;
            }
        }

        // this method retrieves a table line from the panel
        private MPT2HartCmd2.Point GetXY(int index)
        {
            TableDataPair t = panel2.Controls ["tableDataPair" + (index + 1).ToString()] as TableDataPair;
            if (t != null)
            {
                return new MPT2HartCmd2.Point(t.XValue, t.YValue);
            }
            // A missing control reads as a default Point; DeleteDataPair relies on this when it
            // shifts slot 60 down into slot 59.
            return default(MPT2HartCmd2.Point);
        }
        public void InsertDataPair(int index)
        {
            // Only grows while fewer than 60 points are active, so slot 59 is unused then and may
            // be overwritten by the shift.
            if ((Table.Count < 60) && (index >= 0) && (index < 60))
            {
                // Shifts slots index to 58 up by one, top down, so nothing is overwritten before
                // it is copied. Example: Count 3 with A,B,C and index 1 gives A,0,B,C and Count 4.
                for (int i = 58; i >= index; i--)
                {
                    Table[i + 1] = Table[i];
                }
                Table[index] = default(MPT2HartCmd2.Point);

                // Changing Count fires the NumericUpDown's ValueChanged, which enables the newly
                // used control.
                Table.Count++;
            }
        }
        public void DeleteDataPair(int index)
        {
            // Keeps at least two points; a removal below that is ignored.
            if ((Table.Count > 2) && (index >= 0) && (index < 60))
            {
                // Shifts every later slot down by one; the last step reads slot 60, which has no
                // control and yields a default Point, so slot 59 becomes zero. Example: A,B,C,D
                // with Count 4 and index 1 gives A,C,D and Count 3.
                for (int i = index; i < 60; i++)
                {
                    Table[i] = Table[i + 1];
                }
                Table.Count--;
            }
        }
        public void Sort()
        {
            // Only the first Count points are sorted, in the order the Point type's own comparison
            // gives; slots past Count keep their values.
            MPT2HartCmd2.Point[] points = new MPT2HartCmd2.Point[Table.Count];
            Table.CopyTo(points, 0, points.Length);
            Array.Sort(points);
            Table.CopyFrom(points, 0, points.Length);
        }
        public TableIndexer Table
        {
            get { return table; }
        }
        #endregion
        #region Implementation
        /// <summary>
        /// Array-like view of the editor's controls: slots are zero-based and Count is the
        /// NumericUpDown value, so setting Count outside 0 to 60 makes the NumericUpDown throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public class TableIndexer
        {
            private UserTableEditor arrayOwner;
            public TableIndexer(UserTableEditor arrayOwner)
            { 
                 this.arrayOwner = arrayOwner;
            }
            public MPT2HartCmd2.Point this[int index] 
            {  
                // Indices above 60 are refused here; 60 itself and negative indices pass through
                // but find no control, so they read as default and writes to them vanish.
                get { return (index <= 60) ? arrayOwner.GetXY (index) : default(MPT2HartCmd2.Point); }
                set { if (index <= 60) arrayOwner.SetXY (index, value); }
            }
            public int Count
            {
                get { return (int)arrayOwner.numericUpDown2.Value; }
                set { arrayOwner.numericUpDown2.Value = value; }
            }
            /// <summary>
            /// Copies table slots 0 to count-1 into dest from destIndex on; the table side always
            /// starts at slot 0, and count is not checked against Count.
            /// </summary>
            public void CopyTo( MPT2HartCmd2.Point[] dest, int destIndex, int count )
            {  for (int i = 0; i < count; i++ ) dest[destIndex++] = this[i];}

            /// <summary>
            /// Writes src from srcIndex on into table slots 0 to count-1 without changing Count.
            /// </summary>
            public void CopyFrom( MPT2HartCmd2.Point[] src, int srcIndex, int count )
            {   for (int i = 0; i < count; i++ ) this[i] = src[srcIndex++];}
        }
        #endregion
        /// <summary>
        /// Returns the zero-based slot of the pair control that reports Focused, or -1 if none
        /// does, in which case Insert and Remove do nothing.
        /// </summary>
        private int CurrentPair()
        {
            foreach (Component c in panel2.Controls)
            {
                TableDataPair t = c as TableDataPair;
                if (t != null && t.Focused)
                {
                    return t.Index - 1;
                }
            }
            return -1;
        }

        private void toolStripButtonInsert_Click(object sender, EventArgs e)
        {
            int i = CurrentPair();
            if (i >= 0) InsertDataPair(i);
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            int i = CurrentPair();
            if (i >= 0) DeleteDataPair(i);
        }

        private void toolStripButtonSort_Click(object sender, EventArgs e)
        {
            Sort();
        }

        /// <summary>
        /// Status1 and TableStatus both write the left status label, which springs to fill the
        /// strip.
        /// </summary>
        public string Status1
        {
            set
            {
                toolStripStatusLabel1.Text = value;
            }
        }

        /// <summary>
        /// Sets the Min:Max label, the status text and the active count; a NoOfRecords outside 0 to
        /// 60 makes the NumericUpDown throw.
        /// </summary>
        public UserTableInfo TableInfo
        {
            set
            {
                toolStripStatusLabel3.Text = String.Format( "{0}:{1}", value.Min, value.Max );
                toolStripStatusLabel2.Text = value.Status.ToString();
                Table.Count = value.NoOfRecords;
            }
        }

        /// <summary>
        /// Writes the same header to all six X columns; LabelY does the same for the Y columns.
        /// </summary>
        public string LabelX
        {
            set
            {
                labelX1.Text = value;
                labelX2.Text = value;
                labelX3.Text = value;
                labelX4.Text = value;
                labelX5.Text = value;
                labelX6.Text = value;
            }
        }
        public string LabelY
        {
            set
            {
                labelY1.Text = value;
                labelY2.Text = value;
                labelY3.Text = value;
                labelY4.Text = value;
                labelY5.Text = value;
                labelY6.Text = value;
            }
        }

        private void tableDataPair1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            // The file is written only when the user confirms the dialog; the using block closes
            // it even if ExportPoints throws.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                {
                    ExportPoints(sw);
                }
            }
        }
        // The file's decimal separator is a comma, whatever the system's culture.
        static readonly System.Globalization.NumberFormatInfo FileNumberFormat = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "," };

        void ImportPoints(StreamReader sr)
        {
            int lineNo = 0;
            int points = 0;
            // Reads into a separate buffer so the table stays as it was if a bad line stops the
            // import.
            MPT2HartCmd2.Point[] tablePoints = new MPT2HartCmd2.Point[60];

            // Each value is an optional minus, digits and an optional comma fraction, and the two
            // values are separated by any run of semicolons or whitespace. "12,5;3" and " -1 7 "
            // match; "12.5;3" and a blank line do not.
            Regex rx = new Regex(@"^\s*(?<X>-?\d+\,?\d*)[;\s]+(?<Y>-?\d+\,?\d*)\s*$");

            while (sr.Peek() >= 0)
            {
                lineNo++;
                string l = sr.ReadLine();
                Match m = rx.Match (l);
                if (m.Success)
                {
                    string xText = m.Result ("${X}");
                    string yText = m.Result ("${Y}");
                    float x = float.Parse(xText, FileNumberFormat);
                    float y = float.Parse(yText, FileNumberFormat);
                    // Valid lines past the 60th are parsed but dropped.
                    if (points < tablePoints.Length) tablePoints[points++] = new MPT2HartCmd2.Point( x,y );
                }
                else
                {
                    // Stops at the first line that fails to match, reporting its one-based number.
                    MessageBox.Show(String.Format("Error in line {0}", lineNo), "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Values go in before Count changes; slots past the imported count keep their old
            // values, hidden once Count shrinks. An empty file sets Count to 0.
            Table.CopyFrom(tablePoints, 0, points);
            Table.Count = points;
        }

        /// <summary>
        /// Writes the first Count points, so X 12.5 and Y 3 become "12,5;3"; slots past Count are
        /// not saved.
        /// </summary>
        void ExportPoints(StreamWriter sw)
        {
            for (int i = 0; i < Table.Count; i++)
            {
                // One "X;Y" line a point, the format ImportPoints reads back.
                sw.WriteLine(String.Format(FileNumberFormat, "{0};{1}", Table[i].X, Table[i].Y));
            }
        }
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (StreamReader sr = new StreamReader(openFileDialog.FileName))
                {
                    ImportPoints(sr);
                }
            }
        }

        public MPT2HartCmd2.Point[] Points
        {
            get
            {
                // Returns a fresh array of the active points, so changing it does not touch the
                // controls.
                MPT2HartCmd2.Point[] points = new MPT2HartCmd2.Point[Table.Count];
                Table.CopyTo(points, 0, points.Length);
                return points;
            }
            set
            {
                // Arrays shorter than 2 or longer than 60 are ignored without notice. Count is not
                // changed here, so callers set it separately, for example through TableInfo.
                if (value.Length <= 60 && value.Length >= 2)
                {
                    Table.CopyFrom(value, 0, value.Length);
                }
            }
        }
        public String TableStatus
        {
            set
            {
                toolStripStatusLabel1.Text = value;
            }
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            // Zeroes all 60 slots and leaves the point count as it is.
            Points = new MPT2HartCmd2.Point[60];
        }

        #region ITableEditor Members

        /// <summary>
        /// OK and Cancel carry DialogResult values, so either button closes the modal dialog and
        /// returns that result here.
        /// </summary>
        DialogResult ITableEditor.ShowDialog()
        {
            return ShowDialog();
        }

        void ITableEditor.Close()
        {
            Close();
        }

        #endregion
    }
}
