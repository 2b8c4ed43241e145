/*
 * Builds the settings window as one shared form whose controls hold the program's options for log
 * generation, a default destination folder, close-button behavior, interface flags and an SMTP
 * account, plus a registration tab. The public properties read and write the controls directly, so
 * the controls themselves are the only storage. Other code fills and collects these values through
 * the RefreshSettings and UpdateSettings delegates, which OnShow and OnHide invoke. The
 * registration tab joins a five-part key and passes it to ulR; the tab is removed once ulR reports
 * a registered, non-trial state. A test button sends an HTML mail through the configured SMTP
 * server.
 */
using brataVo.lorreTro.lanraNor;
using Registration;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Mail;
using System.Diagnostics;

namespace brataVo.talmeRen.lanraNor
	{
    public class frmSettings : brataVo.lorreTro.ComponentForm
    {
        private Crownwood.Magic.Controls.GLabel lblSettingsDescription;
        private System.Windows.Forms.Panel pnlSettingsHeader;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public so other code can select or inspect pages; the registration page may be removed
        /// from its TabPages at runtime.
        /// </summary>
        public Crownwood.Magic.Controls.TabControl tabSettings;
        private System.Windows.Forms.CheckBox chkLog;
        private System.Windows.Forms.GroupBox grpSQLBackupLog;
        private System.Windows.Forms.GroupBox grpOracleBackupLog;
        private System.Windows.Forms.GroupBox grpFileBackupLog;
        private System.Windows.Forms.CheckBox chkSQLSummary;
        private System.Windows.Forms.CheckBox chkSQLDetails;
        private System.Windows.Forms.CheckBox chkOracleSummary;
        private System.Windows.Forms.CheckBox chkOracleDetails;
        private System.Windows.Forms.CheckBox chkFileSummary;
        private System.Windows.Forms.CheckBox chkFileDetails;
        private System.Windows.Forms.ToolBar tobSettings;
        private System.Windows.Forms.ImageList m_ilSettings;
        private System.Windows.Forms.GroupBox grpLog;
        private System.Windows.Forms.ToolBarButton btnUncheckAll;
        private System.Windows.Forms.ToolBarButton btnCheckAll;
        /// <summary>
        /// Removed from tabSettings after a successful registration or on show when already
        /// registered, so code must not assume it is still in TabPages.
        /// </summary>
        private Crownwood.Magic.Controls.TabPage tbRegistration;
        private System.Windows.Forms.Button bRegistrate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox tbReg5;
        private System.Windows.Forms.TextBox tbReg3;
        private System.Windows.Forms.TextBox tbReg4;
        private System.Windows.Forms.TextBox tbReg2;
        private System.Windows.Forms.GroupBox grpDefaultDestination;
        private System.Windows.Forms.Label lblDestinationDesc;
        private System.Windows.Forms.Button btnDestinationFolder;
        private System.Windows.Forms.FolderBrowserDialog fbdDestination;
        private System.Windows.Forms.TextBox txtDefaultDestination;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbAsk;
        private System.Windows.Forms.RadioButton rbMinimize;
        private System.Windows.Forms.RadioButton rbClose;
        private System.Windows.Forms.TextBox tbReg1;
        private System.Windows.Forms.CheckBox cbAskTerminate;
        private System.Windows.Forms.GroupBox grpInterfaceOptions;
        private System.Windows.Forms.CheckBox cbShowInfoMessageBoxes;
        private System.Windows.Forms.TextBox tbRequestCode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private Crownwood.Magic.Controls.TabPage tbLogsSettings;
        private Crownwood.Magic.Controls.TabPage tbDefaults;
        private Crownwood.Magic.Controls.TabPage tbMail;
        private System.Windows.Forms.GroupBox grpMailSettings;
        private System.Windows.Forms.Label lblSMTP;
        public System.Windows.Forms.TextBox txtSMTP;
        private System.Windows.Forms.Label lblUserName;
        public System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbHideMinimized;

        /// <summary>
        /// Creates the form lazily on first access; the constructor also stores itself, so
        /// whichever happens first defines the single instance.
        /// </summary>
        public static frmSettings Singleton
        {
            get { if (m_Singleton == null) m_Singleton = new frmSettings(); return m_Singleton; }
        }
        
        /// <summary>
        /// Each property below maps straight onto a control's Checked or Text, so setting one
        /// updates the UI immediately and nothing is kept elsewhere.
        /// </summary>
        public bool Log { get { return chkLog.Checked; } set { chkLog.Checked = value; } } // Default Log
        public bool FileDetails { get { return chkFileDetails.Checked; } set { chkFileDetails.Checked = value; } } // Default File Details
        public bool FileSummary { get { return chkFileSummary.Checked; } set { chkFileSummary.Checked = value; } } // Default File Summary
        public bool OracleDetails { get { return chkOracleDetails.Checked; } set { chkOracleDetails.Checked = value; } } // Default Oracle Details
        public bool OracleSummary { get { return chkOracleSummary.Checked; } set { chkOracleSummary.Checked = value; } } // Default Oracle Summary
        public bool SQLDetails { get { return chkSQLDetails.Checked; } set { chkSQLDetails.Checked = value; } } // Default SQLS Details
        public bool SQLSummary { get { return chkSQLSummary.Checked; } set { chkSQLSummary.Checked = value; } } // Default SQL Summary
        public bool AskTerminate { get { return cbAskTerminate.Checked; } set { cbAskTerminate.Checked = value; } } // Default Terminate application
        public bool ShowInfoMessageBoxes { get { return cbShowInfoMessageBoxes.Checked; } set { cbShowInfoMessageBoxes.Checked = value; } }
        public bool HideMinimized { get { return cbHideMinimized.Checked; } set { cbHideMinimized.Checked = value; } }

        public string DefaultDestinationDir { get { return txtDefaultDestination.Text; } set { txtDefaultDestination.Text = value; } } // Default Destination Folder
        public string DefaultMail { get { return this.txtMail.Text; } set { this.txtMail.Text = value; } } // Default e-Mail
        public string SMTP { get { return this.txtSMTP.Text; } set { this.txtSMTP.Text = value; } } // Default SMTP server
        public string UserName { get { return this.txtUserName.Text; } set { this.txtUserName.Text = value; } } // Default User Name
        /// <summary>
        /// Encodes the three radio buttons as a one-letter code: the getter yields "A" for rbAsk,
        /// "M" for rbMinimize and "C" otherwise.
        /// </summary>
        public string CloseProgramButton
        {
            get
            {
                if (rbAsk.Checked)
                    return "A";
                else if (rbMinimize.Checked)
                    return "M";
                else
                    return "C";
            }
            // Any value other than "C" or "M", including null or an empty string, selects rbAsk.
            // The radio buttons share one group box, so checking one clears the others.
            set
            {
                if (value == "C")
                    this.rbClose.Checked = true;
                else if (value == "M")
                    this.rbMinimize.Checked = true;
                else
                    this.rbAsk.Checked = true;
            }
        }

        /// <summary>
        /// Assigned by other code; OnShow and OnHide skip the call while these are null.
        /// </summary>
        public Settings.delUpdateSettings UpdateSettings = null;
        public Settings.delRefreshSettings RefreshSettings = null;
        public ulRegistration ulR = new ulRegistration();

        // Constructor
        public frmSettings()
        {
            // The assert only fires in debug builds; creating a second instance in release
            // silently replaces the stored singleton.
            System.Diagnostics.Debug.Assert(m_Singleton == null);
            m_Singleton = this;

            InitializeComponent();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Only the managed path disposes the container, which owns the image list and the
            // header label; child controls are disposed by the base form.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: four tab pages in order General, Logs, Mail, Registration, with General
        /// selected. chkLog is set checked before its CheckedChanged handler is attached, so the
        /// six log boxes start enabled without the handler running.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSettings));
            this.lblSettingsDescription = new Crownwood.Magic.Controls.GLabel(this.components);
            this.pnlSettingsHeader = new System.Windows.Forms.Panel();
            this.tbLogsSettings = new Crownwood.Magic.Controls.TabPage();
            this.tobSettings = new System.Windows.Forms.ToolBar();
            this.btnCheckAll = new System.Windows.Forms.ToolBarButton();
            this.btnUncheckAll = new System.Windows.Forms.ToolBarButton();
            this.m_ilSettings = new System.Windows.Forms.ImageList(this.components);
            this.grpLog = new System.Windows.Forms.GroupBox();
            this.chkLog = new System.Windows.Forms.CheckBox();
            this.grpSQLBackupLog = new System.Windows.Forms.GroupBox();
            this.chkSQLSummary = new System.Windows.Forms.CheckBox();
            this.chkSQLDetails = new System.Windows.Forms.CheckBox();
            this.grpOracleBackupLog = new System.Windows.Forms.GroupBox();
            this.chkOracleSummary = new System.Windows.Forms.CheckBox();
            this.chkOracleDetails = new System.Windows.Forms.CheckBox();
            this.grpFileBackupLog = new System.Windows.Forms.GroupBox();
            this.chkFileSummary = new System.Windows.Forms.CheckBox();
            this.chkFileDetails = new System.Windows.Forms.CheckBox();
            this.tabSettings = new Crownwood.Magic.Controls.TabControl();
            this.tbDefaults = new Crownwood.Magic.Controls.TabPage();
            this.grpInterfaceOptions = new System.Windows.Forms.GroupBox();
            this.cbShowInfoMessageBoxes = new System.Windows.Forms.CheckBox();
            this.cbAskTerminate = new System.Windows.Forms.CheckBox();
            this.rbAsk = new System.Windows.Forms.RadioButton();
            this.rbClose = new System.Windows.Forms.RadioButton();
            this.rbMinimize = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.grpDefaultDestination = new System.Windows.Forms.GroupBox();
            this.lblDestinationDesc = new System.Windows.Forms.Label();
            this.txtDefaultDestination = new System.Windows.Forms.TextBox();
            this.btnDestinationFolder = new System.Windows.Forms.Button();
            this.tbMail = new Crownwood.Magic.Controls.TabPage();
            this.grpMailSettings = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.txtSMTP = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lblSMTP = new System.Windows.Forms.Label();
            this.tbRegistration = new Crownwood.Magic.Controls.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.tbRequestCode = new System.Windows.Forms.TextBox();
            this.bRegistrate = new System.Windows.Forms.Button();
            this.tbReg5 = new System.Windows.Forms.TextBox();
            this.tbReg3 = new System.Windows.Forms.TextBox();
            this.tbReg4 = new System.Windows.Forms.TextBox();
            this.tbReg2 = new System.Windows.Forms.TextBox();
            this.tbReg1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.fbdDestination = new System.Windows.Forms.FolderBrowserDialog();
            this.cbHideMinimized = new System.Windows.Forms.CheckBox();
            this.pnlSettingsHeader.SuspendLayout();
            this.tbLogsSettings.SuspendLayout();
            this.grpLog.SuspendLayout();
            this.grpSQLBackupLog.SuspendLayout();
            this.grpOracleBackupLog.SuspendLayout();
            this.grpFileBackupLog.SuspendLayout();
            this.tbDefaults.SuspendLayout();
            this.grpInterfaceOptions.SuspendLayout();
            this.grpDefaultDestination.SuspendLayout();
            this.tbMail.SuspendLayout();
            this.grpMailSettings.SuspendLayout();
            this.tbRegistration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSettingsDescription
            // 
            this.lblSettingsDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblSettingsDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSettingsDescription.EndColor = System.Drawing.SystemColors.Control;
            this.lblSettingsDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblSettingsDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblSettingsDescription.Location = new System.Drawing.Point(0, 0);
            this.lblSettingsDescription.Name = "lblSettingsDescription";
            this.lblSettingsDescription.Size = new System.Drawing.Size(504, 32);
            this.lblSettingsDescription.TabIndex = 14;
            this.lblSettingsDescription.Text = "Settings";
            this.lblSettingsDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSettingsHeader
            // 
            this.pnlSettingsHeader.Controls.Add(this.lblSettingsDescription);
            this.pnlSettingsHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettingsHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlSettingsHeader.Name = "pnlSettingsHeader";
            this.pnlSettingsHeader.Size = new System.Drawing.Size(504, 32);
            this.pnlSettingsHeader.TabIndex = 15;
            // 
            // tbLogsSettings
            // 
            this.tbLogsSettings.Controls.Add(this.tobSettings);
            this.tbLogsSettings.Controls.Add(this.grpLog);
            this.tbLogsSettings.Controls.Add(this.grpSQLBackupLog);
            this.tbLogsSettings.Controls.Add(this.grpOracleBackupLog);
            this.tbLogsSettings.Controls.Add(this.grpFileBackupLog);
            this.tbLogsSettings.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.tbLogsSettings.Location = new System.Drawing.Point(0, 0);
            this.tbLogsSettings.Name = "tbLogsSettings";
            this.tbLogsSettings.Selected = false;
            this.tbLogsSettings.Size = new System.Drawing.Size(493, 399);
            this.tbLogsSettings.TabIndex = 1;
            this.tbLogsSettings.Title = "Logs";
            // 
            // tobSettings
            // 
            this.tobSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							 this.btnCheckAll,
																							 this.btnUncheckAll});
            this.tobSettings.DropDownArrows = true;
            this.tobSettings.ImageList = this.m_ilSettings;
            this.tobSettings.Location = new System.Drawing.Point(0, 0);
            this.tobSettings.Name = "tobSettings";
            this.tobSettings.ShowToolTips = true;
            this.tobSettings.Size = new System.Drawing.Size(493, 42);
            this.tobSettings.TabIndex = 12;
            this.tobSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobSettings_ButtonClick);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.ImageIndex = 0;
            this.btnCheckAll.ToolTipText = "Check all check boxes";
            // 
            // btnUncheckAll
            // 
            this.btnUncheckAll.ImageIndex = 1;
            this.btnUncheckAll.ToolTipText = "Uncheck all check boxes";
            // 
            // m_ilSettings
            // 
            this.m_ilSettings.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.m_ilSettings.ImageSize = new System.Drawing.Size(24, 24);
            this.m_ilSettings.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilSettings.ImageStream")));
            this.m_ilSettings.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // grpLog
            // 
            this.grpLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpLog.Controls.Add(this.chkLog);
            this.grpLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpLog.Location = new System.Drawing.Point(8, 48);
            this.grpLog.Name = "grpLog";
            this.grpLog.Size = new System.Drawing.Size(472, 56);
            this.grpLog.TabIndex = 13;
            this.grpLog.TabStop = false;
            this.grpLog.Text = "Create Log?";
            // 
            // chkLog
            // 
            this.chkLog.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkLog.Checked = true;
            this.chkLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkLog.Location = new System.Drawing.Point(23, 24);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new System.Drawing.Size(408, 24);
            this.chkLog.TabIndex = 11;
            this.chkLog.Text = "Generate log file";
            this.chkLog.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkLog.CheckedChanged += new System.EventHandler(this.chkLog_CheckedChanged);
            // 
            // grpSQLBackupLog
            // 
            this.grpSQLBackupLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpSQLBackupLog.Controls.Add(this.chkSQLSummary);
            this.grpSQLBackupLog.Controls.Add(this.chkSQLDetails);
            this.grpSQLBackupLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpSQLBackupLog.Location = new System.Drawing.Point(8, 224);
            this.grpSQLBackupLog.Name = "grpSQLBackupLog";
            this.grpSQLBackupLog.Size = new System.Drawing.Size(471, 72);
            this.grpSQLBackupLog.TabIndex = 10;
            this.grpSQLBackupLog.TabStop = false;
            this.grpSQLBackupLog.Text = "SQL Backup Log";
            // 
            // chkSQLSummary
            // 
            this.chkSQLSummary.Checked = true;
            this.chkSQLSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSQLSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSQLSummary.Location = new System.Drawing.Point(21, 48);
            this.chkSQLSummary.Name = "chkSQLSummary";
            this.chkSQLSummary.Size = new System.Drawing.Size(432, 16);
            this.chkSQLSummary.TabIndex = 3;
            this.chkSQLSummary.Text = "Generate summary information for SQL SERVER backup";
            // 
            // chkSQLDetails
            // 
            this.chkSQLDetails.Checked = true;
            this.chkSQLDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSQLDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSQLDetails.Location = new System.Drawing.Point(21, 24);
            this.chkSQLDetails.Name = "chkSQLDetails";
            this.chkSQLDetails.Size = new System.Drawing.Size(432, 16);
            this.chkSQLDetails.TabIndex = 2;
            this.chkSQLDetails.Text = "Generate detailed information for SQL SERVER backup";
            // 
            // grpOracleBackupLog
            // 
            this.grpOracleBackupLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpOracleBackupLog.Controls.Add(this.chkOracleSummary);
            this.grpOracleBackupLog.Controls.Add(this.chkOracleDetails);
            this.grpOracleBackupLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpOracleBackupLog.Location = new System.Drawing.Point(8, 136);
            this.grpOracleBackupLog.Name = "grpOracleBackupLog";
            this.grpOracleBackupLog.Size = new System.Drawing.Size(471, 72);
            this.grpOracleBackupLog.TabIndex = 9;
            this.grpOracleBackupLog.TabStop = false;
            this.grpOracleBackupLog.Text = "Oracle Backup Log";
            // 
            // chkOracleSummary
            // 
            this.chkOracleSummary.Checked = true;
            this.chkOracleSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOracleSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOracleSummary.Location = new System.Drawing.Point(21, 48);
            this.chkOracleSummary.Name = "chkOracleSummary";
            this.chkOracleSummary.Size = new System.Drawing.Size(408, 16);
            this.chkOracleSummary.TabIndex = 3;
            this.chkOracleSummary.Text = "Generate summary information for ORACLE backup";
            // 
            // chkOracleDetails
            // 
            this.chkOracleDetails.Checked = true;
            this.chkOracleDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOracleDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOracleDetails.Location = new System.Drawing.Point(21, 24);
            this.chkOracleDetails.Name = "chkOracleDetails";
            this.chkOracleDetails.Size = new System.Drawing.Size(408, 16);
            this.chkOracleDetails.TabIndex = 2;
            this.chkOracleDetails.Text = "Generate detailed information for ORACLE backup";
            // 
            // grpFileBackupLog
            // 
            this.grpFileBackupLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpFileBackupLog.Controls.Add(this.chkFileSummary);
            this.grpFileBackupLog.Controls.Add(this.chkFileDetails);
            this.grpFileBackupLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpFileBackupLog.Location = new System.Drawing.Point(8, 312);
            this.grpFileBackupLog.Name = "grpFileBackupLog";
            this.grpFileBackupLog.Size = new System.Drawing.Size(472, 72);
            this.grpFileBackupLog.TabIndex = 8;
            this.grpFileBackupLog.TabStop = false;
            this.grpFileBackupLog.Text = "File Backup Log";
            // 
            // chkFileSummary
            // 
            this.chkFileSummary.Checked = true;
            this.chkFileSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFileSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFileSummary.Location = new System.Drawing.Point(21, 48);
            this.chkFileSummary.Name = "chkFileSummary";
            this.chkFileSummary.Size = new System.Drawing.Size(408, 16);
            this.chkFileSummary.TabIndex = 1;
            this.chkFileSummary.Text = "Generate summary information for FILE backup";
            // 
            // chkFileDetails
            // 
            this.chkFileDetails.Checked = true;
            this.chkFileDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFileDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFileDetails.Location = new System.Drawing.Point(21, 24);
            this.chkFileDetails.Name = "chkFileDetails";
            this.chkFileDetails.Size = new System.Drawing.Size(408, 16);
            this.chkFileDetails.TabIndex = 0;
            this.chkFileDetails.Text = "Generate detailed information for FILE backup";
            // 
            // tabSettings
            // 
            this.tabSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSettings.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.ShowAlways;
            this.tabSettings.Location = new System.Drawing.Point(0, 32);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.PositionTop = true;
            this.tabSettings.SelectedIndex = 0;
            this.tabSettings.SelectedTab = this.tbDefaults;
            this.tabSettings.Size = new System.Drawing.Size(504, 434);
            this.tabSettings.Style = Crownwood.Magic.Common.VisualStyle.Plain;
            this.tabSettings.TabIndex = 17;
            this.tabSettings.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
																						   this.tbDefaults,
																						   this.tbLogsSettings,
																						   this.tbMail,
																						   this.tbRegistration});
            // 
            // tbDefaults
            // 
            this.tbDefaults.Controls.Add(this.grpInterfaceOptions);
            this.tbDefaults.Controls.Add(this.grpDefaultDestination);
            this.tbDefaults.Location = new System.Drawing.Point(0, 0);
            this.tbDefaults.Name = "tbDefaults";
            this.tbDefaults.Size = new System.Drawing.Size(493, 399);
            this.tbDefaults.TabIndex = 3;
            this.tbDefaults.Title = "General";
            // 
            // grpInterfaceOptions
            // 
            this.grpInterfaceOptions.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpInterfaceOptions.Controls.Add(this.cbHideMinimized);
            this.grpInterfaceOptions.Controls.Add(this.cbShowInfoMessageBoxes);
            this.grpInterfaceOptions.Controls.Add(this.cbAskTerminate);
            this.grpInterfaceOptions.Controls.Add(this.rbAsk);
            this.grpInterfaceOptions.Controls.Add(this.rbClose);
            this.grpInterfaceOptions.Controls.Add(this.rbMinimize);
            this.grpInterfaceOptions.Controls.Add(this.label5);
            this.grpInterfaceOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpInterfaceOptions.Location = new System.Drawing.Point(8, 160);
            this.grpInterfaceOptions.Name = "grpInterfaceOptions";
            this.grpInterfaceOptions.Size = new System.Drawing.Size(480, 200);
            this.grpInterfaceOptions.TabIndex = 11;
            this.grpInterfaceOptions.TabStop = false;
            this.grpInterfaceOptions.Text = "Interface Options";
            // 
            // cbShowInfoMessageBoxes
            // 
            this.cbShowInfoMessageBoxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbShowInfoMessageBoxes.Location = new System.Drawing.Point(24, 144);
            this.cbShowInfoMessageBoxes.Name = "cbShowInfoMessageBoxes";
            this.cbShowInfoMessageBoxes.Size = new System.Drawing.Size(344, 24);
            this.cbShowInfoMessageBoxes.TabIndex = 12;
            this.cbShowInfoMessageBoxes.Text = "Show messages when starting or stopping execution of backups";
            // 
            // cbAskTerminate
            // 
            this.cbAskTerminate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAskTerminate.Location = new System.Drawing.Point(24, 120);
            this.cbAskTerminate.Name = "cbAskTerminate";
            this.cbAskTerminate.Size = new System.Drawing.Size(448, 24);
            this.cbAskTerminate.TabIndex = 11;
            this.cbAskTerminate.Text = "Ask for confirmation before termination of running backup while closing the prog" +
                "ram";
            // 
            // rbAsk
            // 
            this.rbAsk.Checked = true;
            this.rbAsk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbAsk.Location = new System.Drawing.Point(56, 40);
            this.rbAsk.Name = "rbAsk";
            this.rbAsk.Size = new System.Drawing.Size(248, 24);
            this.rbAsk.TabIndex = 8;
            this.rbAsk.TabStop = true;
            this.rbAsk.Text = "Ask for confirmation before closing program";
            // 
            // rbClose
            // 
            this.rbClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbClose.Location = new System.Drawing.Point(56, 88);
            this.rbClose.Name = "rbClose";
            this.rbClose.Size = new System.Drawing.Size(192, 24);
            this.rbClose.TabIndex = 10;
            this.rbClose.Text = "Close program without prompting";
            // 
            // rbMinimize
            // 
            this.rbMinimize.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbMinimize.Location = new System.Drawing.Point(56, 64);
            this.rbMinimize.Name = "rbMinimize";
            this.rbMinimize.TabIndex = 9;
            this.rbMinimize.Text = "Minimize";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(168, 23);
            this.label5.TabIndex = 7;
            this.label5.Text = "\'Close program\' button behavior";
            // 
            // grpDefaultDestination
            // 
            this.grpDefaultDestination.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpDefaultDestination.Controls.Add(this.lblDestinationDesc);
            this.grpDefaultDestination.Controls.Add(this.txtDefaultDestination);
            this.grpDefaultDestination.Controls.Add(this.btnDestinationFolder);
            this.grpDefaultDestination.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDefaultDestination.Location = new System.Drawing.Point(8, 48);
            this.grpDefaultDestination.Name = "grpDefaultDestination";
            this.grpDefaultDestination.Size = new System.Drawing.Size(480, 88);
            this.grpDefaultDestination.TabIndex = 5;
            this.grpDefaultDestination.TabStop = false;
            this.grpDefaultDestination.Text = "Default Destination Folder";
            // 
            // lblDestinationDesc
            // 
            this.lblDestinationDesc.Location = new System.Drawing.Point(16, 64);
            this.lblDestinationDesc.Name = "lblDestinationDesc";
            this.lblDestinationDesc.Size = new System.Drawing.Size(184, 13);
            this.lblDestinationDesc.TabIndex = 7;
            this.lblDestinationDesc.Text = "Set default destination folder name.";
            this.lblDestinationDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDefaultDestination
            // 
            this.txtDefaultDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.txtDefaultDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.txtDefaultDestination.Location = new System.Drawing.Point(16, 43);
            this.txtDefaultDestination.Name = "txtDefaultDestination";
            this.txtDefaultDestination.Size = new System.Drawing.Size(368, 20);
            this.txtDefaultDestination.TabIndex = 5;
            this.txtDefaultDestination.Text = "";
            // 
            // btnDestinationFolder
            // 
            this.btnDestinationFolder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnDestinationFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDestinationFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDestinationFolder.ImageIndex = 0;
            this.btnDestinationFolder.Location = new System.Drawing.Point(384, 41);
            this.btnDestinationFolder.Name = "btnDestinationFolder";
            this.btnDestinationFolder.Size = new System.Drawing.Size(80, 24);
            this.btnDestinationFolder.TabIndex = 6;
            this.btnDestinationFolder.Text = "Browse ...";
            this.btnDestinationFolder.Click += new System.EventHandler(this.btnDestinationFolder_Click);
            // 
            // tbMail
            // 
            this.tbMail.BackColor = System.Drawing.SystemColors.Control;
            this.tbMail.Controls.Add(this.grpMailSettings);
            this.tbMail.Location = new System.Drawing.Point(0, 0);
            this.tbMail.Name = "tbMail";
            this.tbMail.Selected = false;
            this.tbMail.Size = new System.Drawing.Size(493, 399);
            this.tbMail.TabIndex = 4;
            this.tbMail.Title = "Mail";
            // 
            // grpMailSettings
            // 
            this.grpMailSettings.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.grpMailSettings.Controls.Add(this.button1);
            this.grpMailSettings.Controls.Add(this.txtSMTP);
            this.grpMailSettings.Controls.Add(this.label1);
            this.grpMailSettings.Controls.Add(this.pictureBox3);
            this.grpMailSettings.Controls.Add(this.pictureBox2);
            this.grpMailSettings.Controls.Add(this.label4);
            this.grpMailSettings.Controls.Add(this.txtUserName);
            this.grpMailSettings.Controls.Add(this.label3);
            this.grpMailSettings.Controls.Add(this.label2);
            this.grpMailSettings.Controls.Add(this.lblUserName);
            this.grpMailSettings.Controls.Add(this.txtMail);
            this.grpMailSettings.Controls.Add(this.lblSMTP);
            this.grpMailSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpMailSettings.Location = new System.Drawing.Point(8, 87);
            this.grpMailSettings.Name = "grpMailSettings";
            this.grpMailSettings.Size = new System.Drawing.Size(480, 224);
            this.grpMailSettings.TabIndex = 7;
            this.grpMailSettings.TabStop = false;
            this.grpMailSettings.Text = "E-mail Account";
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button1.Location = new System.Drawing.Point(352, 184);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 24);
            this.button1.TabIndex = 20;
            this.button1.Text = "Test e-mail...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtSMTP
            // 
            this.txtSMTP.Location = new System.Drawing.Point(192, 62);
            this.txtSMTP.Name = "txtSMTP";
            this.txtSMTP.Size = new System.Drawing.Size(248, 21);
            this.txtSMTP.TabIndex = 3;
            this.txtSMTP.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(56, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 40);
            this.label1.TabIndex = 21;
            this.label1.Text = "After filling out the information on this screen,it is recomended to test your a" +
                "ccount by clicking this button -->";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(8, 112);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(50, 50);
            this.pictureBox3.TabIndex = 19;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 40);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(50, 50);
            this.pictureBox2.TabIndex = 18;
            this.pictureBox2.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(56, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 17;
            this.label4.Text = "Your Name";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(168, 144);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(271, 21);
            this.txtUserName.TabIndex = 16;
            this.txtUserName.Text = "";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.label3.Location = new System.Drawing.Point(56, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "User Information";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.label2.Location = new System.Drawing.Point(56, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "Server Information";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(56, 122);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(96, 16);
            this.lblUserName.TabIndex = 13;
            this.lblUserName.Text = "E-mail Address";
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(168, 120);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(271, 21);
            this.txtMail.TabIndex = 12;
            this.txtMail.Text = "";
            // 
            // lblSMTP
            // 
            this.lblSMTP.Location = new System.Drawing.Point(56, 64);
            this.lblSMTP.Name = "lblSMTP";
            this.lblSMTP.Size = new System.Drawing.Size(152, 16);
            this.lblSMTP.TabIndex = 7;
            this.lblSMTP.Text = "Outgoing mail server(SMTP)";
            // 
            // tbRegistration
            // 
            this.tbRegistration.BackColor = System.Drawing.Color.White;
            this.tbRegistration.Controls.Add(this.linkLabel1);
            this.tbRegistration.Controls.Add(this.label6);
            this.tbRegistration.Controls.Add(this.tbRequestCode);
            this.tbRegistration.Controls.Add(this.bRegistrate);
            this.tbRegistration.Controls.Add(this.tbReg5);
            this.tbRegistration.Controls.Add(this.tbReg3);
            this.tbRegistration.Controls.Add(this.tbReg4);
            this.tbRegistration.Controls.Add(this.tbReg2);
            this.tbRegistration.Controls.Add(this.tbReg1);
            this.tbRegistration.Controls.Add(this.pictureBox1);
            this.tbRegistration.Location = new System.Drawing.Point(0, 0);
            this.tbRegistration.Name = "tbRegistration";
            this.tbRegistration.Selected = false;
            this.tbRegistration.Size = new System.Drawing.Size(493, 399);
            this.tbRegistration.TabIndex = 2;
            this.tbRegistration.Title = "Registration";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(312, 384);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(110, 16);
            this.linkLabel1.TabIndex = 9;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.vendor-site.example";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.Location = new System.Drawing.Point(96, 384);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(233, 16);
            this.label6.TabIndex = 8;
            this.label6.Text = "Click on the hyperlink to get registration key ";
            // 
            // tbRequestCode
            // 
            this.tbRequestCode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbRequestCode.Location = new System.Drawing.Point(72, 96);
            this.tbRequestCode.Name = "tbRequestCode";
            this.tbRequestCode.Size = new System.Drawing.Size(360, 21);
            this.tbRequestCode.TabIndex = 7;
            this.tbRequestCode.Text = "";
            // 
            // bRegistrate
            // 
            this.bRegistrate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.bRegistrate.BackColor = System.Drawing.SystemColors.Info;
            this.bRegistrate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bRegistrate.Location = new System.Drawing.Point(72, 352);
            this.bRegistrate.Name = "bRegistrate";
            this.bRegistrate.Size = new System.Drawing.Size(360, 21);
            this.bRegistrate.TabIndex = 5;
            this.bRegistrate.Text = "Register";
            this.bRegistrate.Click += new System.EventHandler(this.bRegistrate_Click);
            // 
            // tbReg5
            // 
            this.tbReg5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbReg5.Location = new System.Drawing.Point(360, 232);
            this.tbReg5.MaxLength = 4;
            this.tbReg5.Name = "tbReg5";
            this.tbReg5.Size = new System.Drawing.Size(72, 21);
            this.tbReg5.TabIndex = 4;
            this.tbReg5.Text = "";
            // 
            // tbReg3
            // 
            this.tbReg3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbReg3.Location = new System.Drawing.Point(216, 232);
            this.tbReg3.Name = "tbReg3";
            this.tbReg3.Size = new System.Drawing.Size(72, 21);
            this.tbReg3.TabIndex = 2;
            this.tbReg3.Text = "";
            this.tbReg3.TextChanged += new System.EventHandler(this.tbRegistrate3_TextChanged);
            // 
            // tbReg4
            // 
            this.tbReg4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbReg4.Location = new System.Drawing.Point(288, 232);
            this.tbReg4.Name = "tbReg4";
            this.tbReg4.Size = new System.Drawing.Size(72, 21);
            this.tbReg4.TabIndex = 3;
            this.tbReg4.Text = "";
            this.tbReg4.TextChanged += new System.EventHandler(this.tbRegistrate4_TextChanged);
            // 
            // tbReg2
            // 
            this.tbReg2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbReg2.Location = new System.Drawing.Point(144, 232);
            this.tbReg2.Name = "tbReg2";
            this.tbReg2.Size = new System.Drawing.Size(72, 21);
            this.tbReg2.TabIndex = 1;
            this.tbReg2.Text = "";
            this.tbReg2.TextChanged += new System.EventHandler(this.tbRegistrate2_TextChanged);
            // 
            // tbReg1
            // 
            this.tbReg1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbReg1.Location = new System.Drawing.Point(72, 232);
            this.tbReg1.Name = "tbReg1";
            this.tbReg1.Size = new System.Drawing.Size(72, 21);
            this.tbReg1.TabIndex = 0;
            this.tbReg1.Text = "";
            this.tbReg1.TextChanged += new System.EventHandler(this.tbRegistrate1_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(464, 424);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // fbdDestination
            // 
            this.fbdDestination.Description = "Browse for destination folder";
            // 
            // cbHideMinimized
            // 
            this.cbHideMinimized.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbHideMinimized.Location = new System.Drawing.Point(24, 168);
            this.cbHideMinimized.Name = "cbHideMinimized";
            this.cbHideMinimized.Size = new System.Drawing.Size(344, 24);
            this.cbHideMinimized.TabIndex = 13;
            this.cbHideMinimized.Text = "Hide when minimized";
            // 
            // frmSettings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(504, 466);
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.pnlSettingsHeader);
            this.Name = "frmSettings";
            this.Text = "frmSettings";
            this.pnlSettingsHeader.ResumeLayout(false);
            this.tbLogsSettings.ResumeLayout(false);
            this.grpLog.ResumeLayout(false);
            this.grpSQLBackupLog.ResumeLayout(false);
            this.grpOracleBackupLog.ResumeLayout(false);
            this.grpFileBackupLog.ResumeLayout(false);
            this.tbDefaults.ResumeLayout(false);
            this.grpInterfaceOptions.ResumeLayout(false);
            this.grpDefaultDestination.ResumeLayout(false);
            this.tbMail.ResumeLayout(false);
            this.grpMailSettings.ResumeLayout(false);
            this.tbRegistration.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion

        /// <summary>
        /// Routes the toolbar click by comparing the button reference; other buttons do nothing.
        /// </summary>
        private void tobSettings_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == btnCheckAll) CheckAllClick();
            else if (e.Button == btnUncheckAll) UncheckAllClick();
        }

        private void CheckAllClick()
        {
            // Setting Log first fires chkLog_CheckedChanged when its value changes, so the detail
            // boxes are enabled before being checked.
            this.Log = true;
            this.FileDetails = true;
            this.FileSummary = true;
            this.OracleDetails = true;
            this.OracleSummary = true;
            this.SQLDetails = true;
            this.SQLSummary = true;
        }

        private void UncheckAllClick()
        {
            // Setting Log to false also disables the six detail boxes through
            // chkLog_CheckedChanged; their Checked values are still cleared.
            this.Log = false;
            this.FileDetails = false;
            this.FileSummary = false;
            this.OracleDetails = false;
            this.OracleSummary = false;
            this.SQLDetails = false;
            this.SQLSummary = false;
        }

        /// <summary>
        /// Keeps the six detail boxes usable only while log generation is on; their checked state
        /// is left as it was.
        /// </summary>
        private void chkLog_CheckedChanged(object sender, EventArgs e)
        {
            if (Log)
            {
                chkFileDetails.Enabled = true;
                chkFileSummary.Enabled = true;
                chkOracleDetails.Enabled = true;
                chkOracleSummary.Enabled = true;
                chkSQLDetails.Enabled = true;
                chkSQLSummary.Enabled = true;
            }
            else
            {
                chkFileDetails.Enabled = false;
                chkFileSummary.Enabled = false;
                chkOracleDetails.Enabled = false;
                chkOracleSummary.Enabled = false;
                chkSQLDetails.Enabled = false;
                chkSQLSummary.Enabled = false;
            }
        }

        /// <summary>
        /// Moves focus to the next key box once exactly four characters are present. A paste longer
        /// than four leaves the length above four, so focus stays put.
        /// </summary>
        private void tbRegistrate1_TextChanged(object sender, EventArgs e)
        {
            if (tbReg1.Text.Length == 4)
            {
                tbReg2.Focus();
                tbReg2.SelectAll();
            }
        }

        private void tbRegistrate2_TextChanged(object sender, EventArgs e)
        {
            if (tbReg2.Text.Length == 4)
            {
                tbReg3.Focus();
                tbReg3.SelectAll();
            }
        }

        private void tbRegistrate3_TextChanged(object sender, EventArgs e)
        {
            if (tbReg3.Text.Length == 4)
            {
                tbReg4.Focus();
                tbReg4.SelectAll();
            }
        }

        /// <summary>
        /// tbReg5 is the only key box with MaxLength 4, and it has no handler because it is the
        /// last part.
        /// </summary>
        private void tbRegistrate4_TextChanged(object sender, EventArgs e)
        {
            if (tbReg4.Text.Length == 4)
            {
                tbReg5.Focus();
                tbReg5.SelectAll();
            }
        }

        /// <summary>
        /// Clearing each box fires its TextChanged with length 0, which never triggers the focus
        /// jump. The IndexOf check keeps a second call from removing a page that is already gone.
        /// </summary>
        private void ClearRegistrationTextBoxesAndhideRegistrationTab()
        {
            tbReg1.Clear();
            tbReg1.Refresh();
            tbReg2.Clear();
            tbReg2.Refresh();
            tbReg3.Clear();
            tbReg3.Refresh();
            tbReg4.Clear();
            tbReg4.Refresh();
            tbReg5.Clear();
            tbReg5.Refresh();
            int iRegistrationTab = tabSettings.TabPages.IndexOf(tbRegistration);
            if (iRegistrationTab != -1)
            {
                tabSettings.TabPages.Remove(tbRegistration);
                tabSettings.Refresh();
            }
        }

        private void bRegistrate_Click(object sender, EventArgs e)
        {
            // Already registered and not a trial: report it and leave the entered key untouched.
            if (ulR.CanRun() && !ulR.IsTrialVersion())
            {
                MessageBox.Show("You have registrate version", "Registrate Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string strRegistration;
            // The parts are joined with no separator, for example
            // "AAAA"+"BBBB"+"CCCC"+"DDDD"+"EEEE" gives a 20-character string; empty boxes simply
            // shorten it.
            strRegistration = tbReg1.Text + tbReg2.Text
                                            + tbReg3.Text + tbReg4.Text + tbReg5.Text;
            if (ulR.RegistrateProduct(strRegistration))
            {
                MessageBox.Show("Successfuly Registration.", "Registration Succeed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Updates the main window's title through its singleton, so that form is created
                // if it does not yet exist.
                frmBackupManage.Singleton.Text = "brataVos Manager";

                ClearRegistrationTextBoxesAndhideRegistrationTab();
            }
            else
            {
                MessageBox.Show("Error in Registration.", "Registration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A request code is generated in every case except a registered, non-trial state, where
        /// the box keeps its current text.
        /// </summary>
        public void OpenRegistrationPage()
        {
            tabSettings.SelectedTab = tbRegistration;

            if (!ulR.CanRun())
            {
                this.SetRequestCode(ulR.GenerateRequestCode());
            }
            else
            {
                if (ulR.IsTrialVersion())
                {
                    this.SetRequestCode(ulR.GenerateRequestCode());
                }
            }
        }

        private void btnDestinationFolder_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the current destination text unchanged.
            if (fbdDestination.ShowDialog() == DialogResult.OK) txtDefaultDestination.Text = fbdDestination.SelectedPath;
        }

        public void SetRequestCode(string pRegCode)
        {
            // Focus is taken before setting text, and Refresh repaints at once rather than waiting
            // for the message loop.
            tbRequestCode.Focus();
            tbRequestCode.Text = pRegCode;
            tbRequestCode.Refresh();
        }

        // Event Handlers
        override public void OnShow()
        {
            // The registration tab is only removed when RefreshSettings is assigned; with no
            // delegate the tab stays regardless of registration state.
            if (RefreshSettings != null)
            {
                RefreshSettings();

                if (ulR.CanRun() && !ulR.IsTrialVersion())
                {
                    int iRegistrationTab = tabSettings.TabPages.IndexOf(tbRegistration);
                    if (iRegistrationTab != -1)
                    {
                        tabSettings.TabPages.Remove(tbRegistration);
                        tabSettings.Refresh();
                    }
                }
            }
        }

        override public void OnHide()
        {
            // Pushes the current control values back out through the delegate each time the form
            // is hidden.
            if (UpdateSettings != null) UpdateSettings();
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            String message = @"www.vendor-site.example/products/registration/underconstruction.html";
            
            // Starts the browser executable with the fixed page address as its argument; a failure
            // to start it is not caught here.
            System.Diagnostics.Process.Start("iexplore.exe", message);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            
            TestMail();
        }
        
        /// <summary>
        /// Sends to the address in DefaultMail, with UserName inserted into the HTML greeting as
        /// typed.
        /// </summary>
        private void TestMail()
        {
            MailMessage msg = new MailMessage();
            msg.From = "info@vendor-site.example";
            msg.To = this.DefaultMail;
            msg.Subject = "brataVo Manager Test Message";
            msg.BodyFormat = System.Web.Mail.MailFormat.Html;
            string body = @"<html>
							<body>								
									<h2>Dear " + this.UserName + @"</h2>
									<p>This is an e-mail message sent automatically by brataVo Managers's while testing the settings for your SMTP account. You configured your mail setting successfully.</p>
							</body>
						</html>";
                      
            msg.Body = body;
           try
           {
               // SmtpServer is a static setting, so this changes the server for every later
               // SmtpMail.Send in the process.
               System.Web.Mail.SmtpMail.SmtpServer = SMTP;
               System.Web.Mail.SmtpMail.Send(msg);
               MessageBox.Show("Please check your e-mail, you need to have received mail \n" +
                             " with subject \"brataVo Manager Test Message\". If you \n" +
                             " have received this mail then your mail settings \n" +
                             " are OK. If you didn't please try again.", "Sending mail status", MessageBoxButtons.OK, MessageBoxIcon.Information);
           }
           catch (System.Web.HttpException ex)
           {
               Console.WriteLine("Error while sending mail " + ex.Message);
               MessageBox.Show(@"An error has occurred while testing mail account, please fill all fields appropriately.", 
                               " Sending mail status", MessageBoxButtons.OK, MessageBoxIcon.Error);  
           }
        }
      
        /// <summary>
        /// Set by the constructor and by the Singleton getter; never cleared, even after the form
        /// is disposed.
        /// </summary>
        private static frmSettings m_Singleton = null;
    }
}
