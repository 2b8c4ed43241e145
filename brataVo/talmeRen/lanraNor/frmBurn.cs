/*
 * Windows Forms page for burning to disc. The user picks a destination node in a tree and checks a
 * recorder in a list, while the Burn, Refresh and form-show actions are passed out through public
 * delegate fields instead of being handled here. Outside burn logic drives the form through its
 * public methods: it fills destinations and recorders, moves two progress bars and a phase label
 * while writing and verifying, and finally calls BurnComplete. BurnComplete keeps the bad-file
 * list and the record so that Save Log can later write a header and that list to a text file. One
 * instance is expected, reached through Singleton.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data.OleDb;
using System.IO;
namespace brataVo.talmeRen.lanraNor {
	public class frmBurn : brataVo.lorreTro.ComponentForm {
        private System.ComponentModel.IContainer components;

		#region Components
        public System.Windows.Forms.Button bBurn;
        public System.Windows.Forms.TreeView tvDestinations;
        private System.Windows.Forms.ImageList ilTreeDestination;
        public System.Windows.Forms.ListView lvRecorders;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private Crownwood.Magic.Controls.GLabel lblBurnDescription;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bRefresh;
        #endregion
        #region Components properties
        /// <summary>
        /// Forwards to the Burn button, so callers can block a second burn while one is running.
        /// </summary>
        public bool BurningEnabled { get { return bBurn.Enabled; }
            set { bBurn.Enabled = value; }
        }
        /// <summary>
        /// Shows or hides the whole writing/verifying panel, which starts hidden.
        /// </summary>
        public bool BurnProgressVisible { get { return pnlProgressBars.Visible; }
            set { pnlProgressBars.Visible = value; }
        }
        #endregion
		#region Singleton, constructor and destructor
		/// <summary>
		/// Creates the form on first access. A form built directly with new also registers itself
		/// here, so later calls return that instance.
		/// </summary>
		public static frmBurn Singleton
		{
			get 
			{
				if ( m_Singleton == null )
                    m_Singleton = new frmBurn ();

				return m_Singleton;
			}
		}
		public frmBurn ()
		{
            // A second construction trips this assert in debug builds and would replace the stored
            // instance.
            System.Diagnostics.Debug.Assert(m_Singleton == null);
            m_Singleton = this;

            InitializeComponent ();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the image lists and gradient labels created with it, so they are
            // released only on an explicit Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
		#region Designer-generated code

        /// <summary>
        /// Designer layout. The progress panel and the CD mark label start hidden, and Save Log
        /// starts disabled. The progress bars keep the default 0 to 100 range that the percent
        /// labels assume.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBurn));
            this.bBurn = new System.Windows.Forms.Button();
            this.tvDestinations = new System.Windows.Forms.TreeView();
            this.ilTreeDestination = new System.Windows.Forms.ImageList(this.components);
            this.lvRecorders = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lblBurnDescription = new Crownwood.Magic.Controls.GLabel(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.bRefresh = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bRefreshFreeSize = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlProgressBars = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.glCDMark = new Crownwood.Magic.Controls.GLabel(this.components);
            this.lProgressEvents = new System.Windows.Forms.Label();
            this.cbVerifyWrittenData = new System.Windows.Forms.CheckBox();
            this.lSmallProgressPercents = new System.Windows.Forms.Label();
            this.lbigProgressPercents = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbBig = new System.Windows.Forms.ProgressBar();
            this.pbSmall = new System.Windows.Forms.ProgressBar();
            this.bSaveLog = new System.Windows.Forms.Button();
            this.m_Help = new System.Windows.Forms.HelpProvider();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.saveLog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlProgressBars.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bBurn
            // 
            this.bBurn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.bBurn.BackColor = System.Drawing.SystemColors.Control;
            this.bBurn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bBurn.Location = new System.Drawing.Point(8, 394);
            this.bBurn.Name = "bBurn";
            this.bBurn.Size = new System.Drawing.Size(325, 32);
            this.bBurn.TabIndex = 3;
            this.bBurn.Text = "Burn";
            this.bBurn.Click += new System.EventHandler(this.bBurn_Click);
            // 
            // tvDestinations
            // 
            this.tvDestinations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDestinations.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvDestinations.ImageIndex = 1;
            this.tvDestinations.ImageList = this.ilTreeDestination;
            this.tvDestinations.Location = new System.Drawing.Point(8, 48);
            this.tvDestinations.Name = "tvDestinations";
            this.tvDestinations.Size = new System.Drawing.Size(144, 346);
            this.tvDestinations.TabIndex = 4;
            // 
            // ilTreeDestination
            // 
            this.ilTreeDestination.ImageSize = new System.Drawing.Size(16, 16);
            this.ilTreeDestination.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTreeDestination.ImageStream")));
            this.ilTreeDestination.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lvRecorders
            // 
            this.lvRecorders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRecorders.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvRecorders.CheckBoxes = true;
            this.lvRecorders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvRecorders.GridLines = true;
            this.lvRecorders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRecorders.HoverSelection = true;
            this.lvRecorders.Location = new System.Drawing.Point(8, 48);
            this.lvRecorders.MultiSelect = false;
            this.lvRecorders.Name = "lvRecorders";
            this.lvRecorders.Size = new System.Drawing.Size(304, 88);
            this.lvRecorders.TabIndex = 5;
            this.lvRecorders.View = System.Windows.Forms.View.Details;
            this.lvRecorders.SelectedIndexChanged += new System.EventHandler(this.lvRecorders_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Recorder";
            this.columnHeader1.Width = 169;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Free Space";
            this.columnHeader2.Width = 131;
            // 
            // lblBurnDescription
            // 
            this.lblBurnDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblBurnDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBurnDescription.EndColor = System.Drawing.SystemColors.Control;
            this.lblBurnDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblBurnDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblBurnDescription.Location = new System.Drawing.Point(0, 0);
            this.lblBurnDescription.Name = "lblBurnDescription";
            this.lblBurnDescription.Size = new System.Drawing.Size(504, 32);
            this.lblBurnDescription.TabIndex = 16;
            this.lblBurnDescription.Text = "Burn";
            this.lblBurnDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.bRefresh);
            this.groupBox1.Controls.Add(this.tvDestinations);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 434);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Destination Folder";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(24, 402);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Not burned";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.Location = new System.Drawing.Point(104, 402);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Burned ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(88, 402);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(24, 16);
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 402);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 16);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // bRefresh
            // 
            this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.bRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bRefresh.Image = ((System.Drawing.Image)(resources.GetObject("bRefresh.Image")));
            this.bRefresh.Location = new System.Drawing.Point(8, 24);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(144, 24);
            this.bRefresh.TabIndex = 20;
            this.bRefresh.Text = "Refresh";
            this.bRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.bRefreshFreeSize);
            this.groupBox2.Controls.Add(this.lvRecorders);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(8, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(320, 144);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Recorder";
            // 
            // bRefreshFreeSize
            // 
            this.bRefreshFreeSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefreshFreeSize.BackColor = System.Drawing.SystemColors.Control;
            this.bRefreshFreeSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bRefreshFreeSize.Image = ((System.Drawing.Image)(resources.GetObject("bRefreshFreeSize.Image")));
            this.bRefreshFreeSize.Location = new System.Drawing.Point(8, 24);
            this.bRefreshFreeSize.Name = "bRefreshFreeSize";
            this.bRefreshFreeSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.bRefreshFreeSize.Size = new System.Drawing.Size(304, 24);
            this.bRefreshFreeSize.TabIndex = 0;
            this.bRefreshFreeSize.Text = "Refresh";
            this.bRefreshFreeSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bRefreshFreeSize.Click += new System.EventHandler(this.bRefreshFreeSize_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlProgressBars
            // 
            this.pnlProgressBars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProgressBars.Controls.Add(this.groupBox3);
            this.pnlProgressBars.Location = new System.Drawing.Point(8, 152);
            this.pnlProgressBars.Name = "pnlProgressBars";
            this.pnlProgressBars.Size = new System.Drawing.Size(325, 232);
            this.pnlProgressBars.TabIndex = 32;
            this.pnlProgressBars.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.White;
            this.groupBox3.Controls.Add(this.glCDMark);
            this.groupBox3.Controls.Add(this.lProgressEvents);
            this.groupBox3.Controls.Add(this.cbVerifyWrittenData);
            this.groupBox3.Controls.Add(this.lSmallProgressPercents);
            this.groupBox3.Controls.Add(this.lbigProgressPercents);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.pbBig);
            this.groupBox3.Controls.Add(this.pbSmall);
            this.groupBox3.Controls.Add(this.bSaveLog);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(325, 232);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Writing Data ...";
            // 
            // glCDMark
            // 
            this.glCDMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.glCDMark.BeginColor = System.Drawing.SystemColors.ControlLight;
            this.glCDMark.EndColor = System.Drawing.SystemColors.ControlDark;
            this.glCDMark.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.glCDMark.ForeColor = System.Drawing.Color.Red;
            this.glCDMark.Location = new System.Drawing.Point(16, 184);
            this.glCDMark.Name = "glCDMark";
            this.glCDMark.Size = new System.Drawing.Size(288, 32);
            this.glCDMark.TabIndex = 10;
            this.glCDMark.Text = "CD Mark 23";
            this.glCDMark.Visible = false;
            // 
            // lProgressEvents
            // 
            this.lProgressEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lProgressEvents.BackColor = System.Drawing.Color.Transparent;
            this.lProgressEvents.ForeColor = System.Drawing.Color.Black;
            this.lProgressEvents.Location = new System.Drawing.Point(56, 48);
            this.lProgressEvents.Name = "lProgressEvents";
            this.lProgressEvents.Size = new System.Drawing.Size(232, 23);
            this.lProgressEvents.TabIndex = 2;
            this.lProgressEvents.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVerifyWrittenData
            // 
            this.cbVerifyWrittenData.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbVerifyWrittenData.BackColor = System.Drawing.Color.Transparent;
            this.cbVerifyWrittenData.ForeColor = System.Drawing.Color.Black;
            this.cbVerifyWrittenData.Location = new System.Drawing.Point(16, 144);
            this.cbVerifyWrittenData.Name = "cbVerifyWrittenData";
            this.cbVerifyWrittenData.Size = new System.Drawing.Size(120, 24);
            this.cbVerifyWrittenData.TabIndex = 6;
            this.cbVerifyWrittenData.Text = "Verify Written Data";
            // 
            // lSmallProgressPercents
            // 
            this.lSmallProgressPercents.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lSmallProgressPercents.BackColor = System.Drawing.Color.Transparent;
            this.lSmallProgressPercents.ForeColor = System.Drawing.Color.Black;
            this.lSmallProgressPercents.Location = new System.Drawing.Point(280, 72);
            this.lSmallProgressPercents.Name = "lSmallProgressPercents";
            this.lSmallProgressPercents.Size = new System.Drawing.Size(40, 23);
            this.lSmallProgressPercents.TabIndex = 3;
            this.lSmallProgressPercents.Text = "0%";
            this.lSmallProgressPercents.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbigProgressPercents
            // 
            this.lbigProgressPercents.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbigProgressPercents.BackColor = System.Drawing.Color.Transparent;
            this.lbigProgressPercents.ForeColor = System.Drawing.Color.Black;
            this.lbigProgressPercents.Location = new System.Drawing.Point(280, 112);
            this.lbigProgressPercents.Name = "lbigProgressPercents";
            this.lbigProgressPercents.Size = new System.Drawing.Size(40, 23);
            this.lbigProgressPercents.TabIndex = 4;
            this.lbigProgressPercents.Text = "0%";
            this.lbigProgressPercents.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Phase:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbBig
            // 
            this.pbBig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pbBig.Location = new System.Drawing.Point(16, 112);
            this.pbBig.Name = "pbBig";
            this.pbBig.Size = new System.Drawing.Size(256, 23);
            this.pbBig.TabIndex = 1;
            // 
            // pbSmall
            // 
            this.pbSmall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSmall.Location = new System.Drawing.Point(16, 72);
            this.pbSmall.Name = "pbSmall";
            this.pbSmall.Size = new System.Drawing.Size(256, 23);
            this.pbSmall.TabIndex = 0;
            // 
            // bSaveLog
            // 
            this.bSaveLog.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bSaveLog.BackColor = System.Drawing.Color.Transparent;
            this.bSaveLog.Enabled = false;
            this.bSaveLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bSaveLog.ForeColor = System.Drawing.Color.Black;
            this.bSaveLog.Location = new System.Drawing.Point(197, 144);
            this.bSaveLog.Name = "bSaveLog";
            this.bSaveLog.TabIndex = 7;
            this.bSaveLog.Text = "Save Log";
            this.bSaveLog.Click += new System.EventHandler(this.bSaveLog_Click);
            // 
            // m_Help
            // 
            this.m_Help.HelpNamespace = "E:\\Program Files\\bribevia\\help\\brataVo\\_tmphhp\\brataVo.chm";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoScrollMinSize = new System.Drawing.Size(160, 434);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(160, 434);
            this.panel1.TabIndex = 33;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.AutoScrollMinSize = new System.Drawing.Size(341, 434);
            this.panel2.Controls.Add(this.pnlProgressBars);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.bBurn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(163, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(341, 434);
            this.panel2.TabIndex = 34;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(160, 32);
            this.splitter1.MinExtra = 341;
            this.splitter1.MinSize = 160;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 434);
            this.splitter1.TabIndex = 35;
            this.splitter1.TabStop = false;
            // 
            // saveLog
            // 
            this.saveLog.FileName = "VerifyLog.txt";
            this.saveLog.Title = "Save Log file as:";
            // 
            // frmBurn
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(504, 466);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblBurnDescription);
            this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.m_Help.SetHelpKeyword(this, "burn");
            this.m_Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.m_Help.SetHelpString(this, "burn");
            this.Name = "frmBurn";
            this.m_Help.SetShowHelp(this, true);
            this.Text = "frmBurns";
            this.Leave += new System.EventHandler(this.frmBurn_Leave);
            this.Load += new System.EventHandler(this.frmBurn_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.pnlProgressBars.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Other Methods
        /// <summary>
        /// Read by the burn logic to decide whether to verify after writing.
        /// </summary>
        public bool VerifyEnabled() {
            return cbVerifyWrittenData.Checked;
        }
        public void ShowSaveLogButton() {
            bSaveLog.Visible = VerifyEnabled();
        }
        public void ShowCDMark(string pLabelText) {
            // With "23" the label reads "CD Mark 23". Showing it also enables Save Log and
            // re-enables Burn.
            glCDMark.Text = "CD Mark " + pLabelText;
            ShowCDMarkLayout(true);
            BurningEnabled = true;
        }
        public void BurnComplete(int status, bool pbVerifyData,
                                                ArrayList palLog, obrorio.Record prRecord) {
            // With verification, any nonzero status counts as failure and the Save Log button is
            // made visible. Without it, only statuses 0 and 1 produce a message.
            if ( pbVerifyData) {
                if ( status == 0)
                    MessageBox.Show("Burn with verify written data complete successfuly.", "Burn and verify complete success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("Burn complete fail!", "Burn complete fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bSaveLog.Visible = true;
                ShowCDMarkLayout(true);
            }
            else {
                switch ( status) {
                    case 0:
                        MessageBox.Show("Burn complete successfuly.", "Burn complete success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case 1:
                        MessageBox.Show("Burn complete fail!", "Burn complete fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                ShowCDMarkLayout(true);
            }
            // Kept for bSaveLog_Click: the list supplies the bad-file lines and the record
            // supplies the recorder name and free space in the header.
            alLogFile = palLog;				// Save log file
            rRecord = prRecord;			// Save Record
        }
        public void SetValueProgress(int piSmallValue, int piBigValue, string psEvent) {
            // ProgressBar.Value throws if the value falls outside 0 to 100.
            pbSmall.Value = piSmallValue;
            // Each Refresh repaints at once, so progress shows even if the caller keeps the UI
            // thread busy between updates.
            pbSmall.Refresh();
            lSmallProgressPercents.Text = piSmallValue + "%";
            lSmallProgressPercents.Refresh();
            pbBig.Value = piBigValue;
            pbBig.Refresh();
            lbigProgressPercents.Text = piBigValue + "%";
            lbigProgressPercents.Refresh();
            lProgressEvents.Text = psEvent;
            lProgressEvents.Refresh();
        }
        /// <summary>
        /// Updates only the overall bar during verification, leaving the per-file bar and the phase
        /// text as they are.
        /// </summary>
        public void SetVerifyBigProgressValue(int piProgress) {
            pbBig.Value = piProgress;
            pbBig.Refresh();
            lbigProgressPercents.Text = piProgress + "%";
            lbigProgressPercents.Refresh();
        }
        public void SetVerifySmallProgressValue(int piProgress, string psName) {
            pbSmall.Value = piProgress;
            pbSmall.Refresh();
            lSmallProgressPercents.Text = piProgress + "%";
            lSmallProgressPercents.Refresh();
            // The phase text becomes "Verifing file:" followed by the file name.
            lProgressEvents.Text = "Verifing file:" + psName;
            lProgressEvents.Refresh();
        }

        /// <summary>
        /// True only when the resolved destination has at least one child whose image index in
        /// ilTreeDestination is 0. A missing or childless destination gives false.
        /// </summary>
        public bool DestinationContainsFoldersForBurning() {
            TreeNode tnDestination = GetDestinationNode();
            if ( tnDestination == null) return false;
            if ( tnDestination.Nodes.Count == 0) return false;
            foreach ( TreeNode t in tnDestination.Nodes)
                if ( t.ImageIndex == 0)
                    return true;
            return false;
        }
        public bool ContainsDestination(string psDestination) {
            // Checks top-level nodes only, by exact text.
            foreach ( TreeNode t in tvDestinations.Nodes)
                if ( t.Text == psDestination)
                    return true;
            return false;
        }
        /// <summary>
        /// A selected node with children is its own destination, and a selected leaf resolves to
        /// its parent. A top-level leaf, or no selection, gives null.
        /// </summary>
        private TreeNode GetDestinationNode() {
            if ( tvDestinations.SelectedNode == null) return null;
            if ( tvDestinations.SelectedNode.Nodes.Count > 0)
                return tvDestinations.SelectedNode;
            if ( tvDestinations.SelectedNode.Parent != null)
                return tvDestinations.SelectedNode.Parent;
            return null;
        }
        public string GetDestination() {
            TreeNode tnNode = GetDestinationNode();
            // An empty string means no usable destination.
            if ( tnNode != null) return tnNode.Text;
            else return "";
        }
        public void SelectDestination(string sNodeText) {
            // If several top-level nodes share the text, the last one stays selected. With no
            // match, the selection is left unchanged.
            foreach (TreeNode tnNode in tvDestinations.Nodes)
                if (tnNode.Text == sNodeText) tvDestinations.SelectedNode = tnNode;
            tvDestinations.Focus();
            tvDestinations.Refresh();
        }
        public void ClearDestinations() {
            tvDestinations.Nodes.Clear();
        }
        public void AddDestination(TreeNode ptnDestination) {
            tvDestinations.Nodes.Add(ptnDestination);
        }
        public void RefreshDestinations() {
            tvDestinations.Refresh();
            tvDestinations.Focus();
        }
        public void ClearRecorders() {
            lvRecorders.Items.Clear();
        }
        public void AddRecorder(obrorio.Recorder psRecorder) {
            // The item text is the device name, which GetRecorderDrive later splits.
            ListViewItem lvItem = lvRecorders.Items.Add(psRecorder.DeviceName);
            SetFreeSpace(lvItem.Index, psRecorder.FreeSpace);
        }
        public int GetSelectedRecorderIndex() {
            // Uses the checked state, not the selection. When several items are checked,
            // CheckedIndices lists them in ascending order, so the lowest one wins. -1 means none
            // is checked.
            if ( lvRecorders.CheckedIndices.Count > 0)
                return lvRecorders.CheckedIndices[0];
            return -1;
        }
        public void SetFreeSpace(int piRecorderIndex, long plFreeSpace) {
            // Out-of-range indexes are ignored. SubItems[0] is the item text, so fewer than 2
            // sub-items means the Free Space cell does not exist yet.
            if ( lvRecorders.Items.Count > piRecorderIndex)
                if ( piRecorderIndex >= 0)
                    if ( lvRecorders.Items[piRecorderIndex].SubItems.Count < 2)
                        lvRecorders.Items[piRecorderIndex].SubItems.Add(FormatBytes(plFreeSpace));	// No free space SubItem, add it
                    else
                        lvRecorders.Items[piRecorderIndex].SubItems[1].Text = FormatBytes( plFreeSpace);
        }
        public static string FormatBytes( long plBytes)  {
            // Zero is returned without the byte count in brackets.
            if ( plBytes == 0)
                return "0 B";
            
            string qualifier = " KMGT";
            double quotient = plBytes;
            int i = 0;

            // Divides while strictly above 1024. So 1536 becomes 1.5 with i = 1, giving "1.5 KB
            // (1536 bytes)". Exactly 1024 stays "1024 B (1024 bytes)".
            while(quotient > 1024) {
                quotient /= 1024;
                i++;
            }  // while
            string str = System.Math.Round(quotient,1).ToString() + " ";
            // Index 0 of the qualifier string is a space, so unscaled values get no letter.
            if ( i != 0)
                str += qualifier[i]; // we have a qualifier
            str += "B";
            str = str + " (" + plBytes.ToString() + " bytes)";
            return str;
        }
        public string GetRecorderDrive()	{
            int iSelectedLVIndex = GetSelectedRecorderIndex();
            // Requires a checked recorder. With none checked the index is -1 and the indexer
            // throws. The drive's root is the device name up to its first space.
            return lvRecorders.Items[iSelectedLVIndex].Text.Split(' ')[0];
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// The burn itself runs in whatever handler is attached, if any.
        /// </summary>
        private void bBurn_Click(object sender, System.EventArgs e)
        {
            if (OnBurn != null) OnBurn();
        }
        private void frmBurn_Load(object sender, System.EventArgs e) {
            // Makes sure a destination and a recorder are already chosen when the form loads with
            // data.
            if (tvDestinations.Nodes.Count != 0) {
                // select first destination
                tvDestinations.Focus();
                tvDestinations.SelectedNode = tvDestinations.Nodes[0];
                tvDestinations.Refresh();
            }
            if (lvRecorders.Items.Count != 0) {
                // select first recorder
                lvRecorders.Items[0].Checked = true;
            }
        }
        private void lvRecorders_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Clicking or hovering a row checks it, so the checked recorder that
            // GetSelectedRecorderIndex reads follows the user's pick. Other checked rows are not
            // cleared.
            if (lvRecorders.SelectedIndices.Count != 0) {
                int i = lvRecorders.SelectedIndices[0];
                lvRecorders.Items[i].Checked = true;
            }
        }
        /// <summary>
        /// Refreshes Destination TreeView with new destinations
        /// </summary>
        private void bRefresh_Click(object sender, System.EventArgs e) {
            if (OnRefreshTreeView != null) OnRefreshTreeView();
        }
        /// <summary>
        /// Hides the CD mark and Save Log when focus leaves the form, so they are not left over
        /// from an earlier burn.
        /// </summary>
        private void frmBurn_Leave(object sender, System.EventArgs e) {
            // Fix for hiden cdmark on form leave
            ShowCDMarkLayout(false);
            bSaveLog.Visible = false;
        }
		#endregion
        #region IOnShowHandeler
        /// <summary>
        /// The show logic is handed to the attached delegate.
        /// </summary>
        public override void OnShow() {
            if (OnShowBurnForm != null) OnShowBurnForm();
        }
        #endregion
		
        private void bRefreshFreeSize_Click(object sender, System.EventArgs e) {
            if ( RefreshRecordersFreeSize != null)
                RefreshRecordersFreeSize();
        }

        // Write in Log file object values
        private void SetLogFileText(StreamWriter sw) {
            string jalsatia = "Jalsatia backup solution brataVo Manager. (www.jalsatia.example)";			// Write in Logfile App name, Global Settings name, general info
            string username = Environment.UserName;
            string machinename  = Environment.MachineName;
            string machineversion  = Environment.Version.ToString();
            System.OperatingSystem os = new System.OperatingSystem(Environment.OSVersion.Platform, Environment.OSVersion.Version);
            string operatingsystem = os.ToString();
            string burndevice = "Recorder: " + rRecord.Recorders[rRecord.RecorderNum].DeviceName;
            string freespace = "Free Space: " + rRecord.Recorders[rRecord.RecorderNum].FreeSpace + " bytes";
            string burnsetup = "Verifing at:" + DateTime.Now.ToString();

            ArrayList arr = new ArrayList();
            arr.Add(jalsatia); arr.Add(username); arr.Add(machinename); arr.Add(machineversion); arr.Add(operatingsystem);
            arr.Add(burndevice); arr.Add(freespace);
            arr.Add(burnsetup);

            for ( int i = 0; i < arr.Count; i++)
                sw.WriteLine(arr[i].ToString());
        }
        // If buttos is enable then show Save Log file dialog
        private void bSaveLog_Click(object sender, System.EventArgs e) {
            // A cancelled dialog writes nothing.
            if (saveLog.ShowDialog() != DialogResult.OK) return;
            string SaveLogFileName = saveLog.FileName;
            // FileMode.Create truncates any existing file with that name.
            FileStream fs = new FileStream(SaveLogFileName, FileMode.Create, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            // The header goes first, then the bad-file section. The finally block closes the
            // writer and then the stream, even if writing fails.
            try {
                SetLogFileText(sw);											// Write obj values in log file
                EnterArrToLogFile(alLogFile, sw);
            }
            finally {
                sw.Close(); fs.Close();
            }
        }
        // Write in log file and list
        private void EnterArrToLogFile(ArrayList pal, StreamWriter sw) {
            // A null or empty list gives the single "no bad files" line. Otherwise a heading and a
            // rule line come before one source path per file.
            if (pal == null || pal != null && pal.Count == 0)			// ArrayList with bad files is null or don't contains any items 
                sw.WriteLine("Verifing Written data found no bad files written on CD");
            else {
                sw.WriteLine("Verifing Written data found bad files written on CD:");
                sw.WriteLine("===================================================================================");
            }
            if ( pal != null)
                for (int i = 0; i < pal.Count; i++)
                    sw.WriteLine(((obrorio.File)pal[i]).SourceFilePath);
        }

        /// <summary>
        /// Couples the mark's visibility with whether Save Log can be pressed. Whether the button
        /// is visible at all is set separately.
        /// </summary>
        public void ShowCDMarkLayout( bool pbShow) {
            glCDMark.Visible = pbShow;
            bSaveLog.Enabled = pbShow;
        }

        #region Private definitions
        /// <summary>
        /// Shared between the Singleton getter and the constructor.
        /// </summary>
        private static frmBurn m_Singleton = null;
        /// <summary>
        /// Replaced by each BurnComplete. Until then it is empty, which logs as "no bad files".
        /// </summary>
        private ArrayList alLogFile = new ArrayList();
        private obrorio.Record rRecord = new obrorio.Record();
        /// <summary>
        /// Event hooks set by the owner. Each is called only when it is not null.
        /// </summary>
        public brataVo.lorreTro.syraDex.Burn.delOnBurn OnBurn;
        public brataVo.lorreTro.syraDex.Burn.delOnRefreshTreeView OnRefreshTreeView;
        public brataVo.lorreTro.syraDex.Burn.delOnShowForm OnShowBurnForm;
		public brataVo.lorreTro.syraDex.Burn.RefreshRecordersFreeSizeEventHandler RefreshRecordersFreeSize;
		public System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.Panel pnlProgressBars;
        public System.Windows.Forms.Label lProgressEvents;
        public System.Windows.Forms.ProgressBar pbSmall;
        public System.Windows.Forms.ProgressBar pbBig;
        public System.Windows.Forms.Label lSmallProgressPercents;
        public System.Windows.Forms.Label lbigProgressPercents;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider m_Help;
        private System.Windows.Forms.Button bRefreshFreeSize;
        private System.Windows.Forms.CheckBox cbVerifyWrittenData;
        private System.Windows.Forms.Button bSaveLog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.SaveFileDialog saveLog;
        private Crownwood.Magic.Controls.GLabel glCDMark;
        private System.Windows.Forms.GroupBox groupBox3;
        #endregion
    }
}
