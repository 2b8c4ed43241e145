/*
 * A modal Windows Forms dialog that gathers the settings for an Oracle EXP backup: backup name,
 * username, password, server, tool path, destination folder, zip flag and schedule. Callers read
 * and write each setting through properties that map straight onto controls. The schedule combo is
 * bound to an in-memory table that callers fill with ClearSchedules and then AddScedule. While the
 * name has not been typed by the user, it is rebuilt from the username and server. Pressing OK
 * runs ordered checks in Closing, and the first failing check cancels the close.
 */
namespace brataVo.talmeRen.syraDex
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
    using brataVo.lorreTro.syraDex;


	/// <summary>
	/// Dialog for the new and the existing Oracle Database Backup
	/// </summary>
	public class frmOracleDBBackup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Label lblOracleBackupName;
		private System.Windows.Forms.Label lblOraclePass;
		private System.Windows.Forms.TextBox tbOraclePass;
		private System.Windows.Forms.TextBox tbOracleUser;
		private System.Windows.Forms.TextBox tbOracleBackupName;
		private System.Windows.Forms.Label lblOracleUser;
		private System.Windows.Forms.Label lblOracleServer;
		private System.Windows.Forms.TextBox tbOracleServer;
		private System.Windows.Forms.Button btnDestinationOracle;
		private System.Windows.Forms.TextBox tbDestinationOracle;
		private System.Windows.Forms.FolderBrowserDialog fbDestinationOracle;
		private System.Windows.Forms.GroupBox grpOracleDestination;
		private System.Windows.Forms.Label lblDestinationOracle;
		private System.Windows.Forms.GroupBox grpOracleParameters;
		private System.Windows.Forms.GroupBox grpExpTool;
		private System.Windows.Forms.TextBox txtExpTool;
		private System.Windows.Forms.Button bExpBrowse;
		private System.Windows.Forms.Label lblExpToolDesc;
		private System.Windows.Forms.OpenFileDialog fdExp;
		private System.Windows.Forms.GroupBox grpSchedule;
		private System.Windows.Forms.ComboBox cmSchedule;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkZip;
		private System.Windows.Forms.Button btnNewSchedule;
		private System.Windows.Forms.Label lblScheduleDesc;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnEditSchedule;

		/// <summary>
		/// Creates the form on first access when none exists yet. The constructor also stores
		/// itself, so whichever comes first, Singleton or new, becomes the shared instance.
		/// </summary>
		public static frmOracleDBBackup Singleton
		{
			get
			{
				if (m_Singleton == null)
					m_Singleton = new frmOracleDBBackup();
				return m_Singleton;
			}
		}
		/// <summary>
		/// The constructor stores itself as the single instance, so Singleton returns this form
		/// even when it was created with new.
		/// </summary>
		public frmOracleDBBackup()
		{
			// The assertion runs only in debug builds. In a release build a second construction
			// replaces the stored instance without warning.
			System.Diagnostics.Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			// InitializeComponent must run before the lines below, because it creates cmSchedule.
			InitializeComponent();

			// These column names must match the DisplayMember and ValueMember strings used in
			// UpdateSchedulesCombo.
			DataColumn oText = new DataColumn("Text");
			DataColumn oValue = new DataColumn("Value", typeof(int));
			m_dtSchedules.Columns.Add( oText );
			m_dtSchedules.Columns.Add( oValue );
			cmSchedule.DataSource = m_dtSchedules;
			cmSchedule.DisplayMember = "Text";
			cmSchedule.ValueMember = "Value";
		}
		/// <summary>
		/// This hides the inherited control Name, so inside this class Name means the backup name
		/// text. InitializeComponent sets the form's own control name through base.Name instead.
		/// </summary>
		public string Name
		{
			get { return tbOracleBackupName.Text; }
			set { tbOracleBackupName.Text = value; }
		}
		public string Username
		{
			get { return tbOracleUser.Text; }
			set { tbOracleUser.Text = value; }
		}
		public string Password
		{
			get { return tbOraclePass.Text; }
			set { tbOraclePass.Text = value; }
		}
		public string Database
		{
			get { return tbOracleServer.Text; }
			set { tbOracleServer.Text = value; }
		}
		public string Destination
		{
			get { return tbDestinationOracle.Text; }
			set { tbDestinationOracle.Text = value; }
		}
		public string BackupTool
		{
			get { return this.txtExpTool.Text; }
			set { this.txtExpTool.Text = value; }
		}
		public int BackupScheduleID
		{
			// Convert.ToInt32 turns a null SelectedValue into 0, and -1 means no schedule.
			get { return Convert.ToInt32( cmSchedule.SelectedValue );}
			set{ cmSchedule.SelectedValue = value;}
		}
		/// <summary>
		/// The form itself only clears this flag, in the OK branch of Closing. Setting it to true
		/// is up to the caller.
		/// </summary>
		public bool NewCreated
		{
			get
			{
				return m_bNewCreated;
			}
			set
			{
				m_bNewCreated = value;
			}
		}
		
		public bool Zip
		{
			get{ return chkZip.Checked; }
			set{ chkZip.Checked = value;}

		}
		public string DefaultPath
		{
			get{return m_sPath;}
			set{m_sPath = value;}
		}
        private System.ComponentModel.IContainer components = null;

		#region Schedule funcitonality
		/// <summary>
		/// Holds Text and Value rows. The object arrays in AddScedule and ClearSchedules must list
		/// text first and the int value second to match the column order.
		/// </summary>
		private DataTable m_dtSchedules = new DataTable();
		/// <summary>
		/// True means the name belongs to the user and is not regenerated. It starts true, so the
		/// designer's default name is kept until the name box is emptied. After that, generated
		/// names keep the flag false.
		/// </summary>
		protected bool		m_bBackupNameChanged = true;
		private bool m_bNewCreated = false;
		private string m_sPath = "";
		/// <summary>
		/// For example, ClearSchedules followed by AddScedule("Daily", 3) leaves the rows {"No
		/// schedule", -1} and {"Daily", 3}, and the rebind makes the new row visible in the combo.
		/// </summary>
		public void AddScedule( string sText, int iValue )
		{
			m_dtSchedules.Rows.Add( new object[] { sText, iValue } );
			UpdateSchedulesCombo();
		}		
		/// <summary>
		/// Rows.Clear always leaves the "No schedule" row with value -1. Unlike AddScedule, this
		/// does not rebind the combo.
		/// </summary>
		public void ClearSchedules()
		{
			m_dtSchedules.Rows.Clear();
			m_dtSchedules.Rows.Add( new object[] { "No schedule", -1 } );
		}
		private void UpdateSchedulesCombo()
		{
			// Clearing DataSource first makes the combo re-read the table. Assigning the same
			// table again would not rebind it.
			this.cmSchedule.DataSource = null;
			this.cmSchedule.DataSource = m_dtSchedules;
			cmSchedule.DisplayMember = "Text";
			cmSchedule.ValueMember = "Value";
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
			this.bCancel = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.lblOraclePass = new System.Windows.Forms.Label();
			this.tbOraclePass = new System.Windows.Forms.TextBox();
			this.tbOracleUser = new System.Windows.Forms.TextBox();
			this.tbOracleBackupName = new System.Windows.Forms.TextBox();
			this.lblOracleUser = new System.Windows.Forms.Label();
			this.lblOracleBackupName = new System.Windows.Forms.Label();
			this.lblOracleServer = new System.Windows.Forms.Label();
			this.tbOracleServer = new System.Windows.Forms.TextBox();
			this.btnDestinationOracle = new System.Windows.Forms.Button();
			this.tbDestinationOracle = new System.Windows.Forms.TextBox();
			this.fbDestinationOracle = new System.Windows.Forms.FolderBrowserDialog();
			this.grpOracleParameters = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chkZip = new System.Windows.Forms.CheckBox();
			this.grpOracleDestination = new System.Windows.Forms.GroupBox();
			this.lblDestinationOracle = new System.Windows.Forms.Label();
			this.grpExpTool = new System.Windows.Forms.GroupBox();
			this.txtExpTool = new System.Windows.Forms.TextBox();
			this.bExpBrowse = new System.Windows.Forms.Button();
			this.lblExpToolDesc = new System.Windows.Forms.Label();
			this.fdExp = new System.Windows.Forms.OpenFileDialog();
			this.grpSchedule = new System.Windows.Forms.GroupBox();
			this.btnEditSchedule = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnNewSchedule = new System.Windows.Forms.Button();
			this.cmSchedule = new System.Windows.Forms.ComboBox();
			this.lblScheduleDesc = new System.Windows.Forms.Label();
			this.grpOracleParameters.SuspendLayout();
			this.grpOracleDestination.SuspendLayout();
			this.grpExpTool.SuspendLayout();
			this.grpSchedule.SuspendLayout();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bCancel.Location = new System.Drawing.Point(388, 424);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(80, 24);
			this.bCancel.TabIndex = 10;
			this.bCancel.Text = "C&ancel";
			// 
			// bOK
			// 
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bOK.Location = new System.Drawing.Point(304, 424);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(80, 24);
			this.bOK.TabIndex = 9;
			this.bOK.Text = "O&K";
			// 
			// lblOraclePass
			// 
			this.lblOraclePass.Location = new System.Drawing.Point(16, 64);
			this.lblOraclePass.Name = "lblOraclePass";
			this.lblOraclePass.Size = new System.Drawing.Size(168, 23);
			this.lblOraclePass.TabIndex = 13;
			this.lblOraclePass.Text = "Oracle Data Base password";
			this.lblOraclePass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbOraclePass
			// 
			this.tbOraclePass.Location = new System.Drawing.Point(188, 64);
			this.tbOraclePass.Name = "tbOraclePass";
			this.tbOraclePass.PasswordChar = '*';
			this.tbOraclePass.Size = new System.Drawing.Size(272, 20);
			this.tbOraclePass.TabIndex = 2;
			this.tbOraclePass.Text = "";
			// 
			// tbOracleUser
			// 
			this.tbOracleUser.Location = new System.Drawing.Point(188, 40);
			this.tbOracleUser.Name = "tbOracleUser";
			this.tbOracleUser.Size = new System.Drawing.Size(272, 20);
			this.tbOracleUser.TabIndex = 1;
			this.tbOracleUser.Text = "New Oracle Backup";
			this.tbOracleUser.TextChanged += new System.EventHandler(this.tbUserOrDataBaseTextChanged);
			// 
			// tbOracleBackupName
			// 
			this.tbOracleBackupName.Location = new System.Drawing.Point(188, 16);
			this.tbOracleBackupName.Name = "tbOracleBackupName";
			this.tbOracleBackupName.Size = new System.Drawing.Size(272, 20);
			this.tbOracleBackupName.TabIndex = 0;
			this.tbOracleBackupName.Text = "New Oracle Backup";
			this.tbOracleBackupName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbOracleBackupName_KeyPress);
			// 
			// lblOracleUser
			// 
			this.lblOracleUser.Location = new System.Drawing.Point(16, 40);
			this.lblOracleUser.Name = "lblOracleUser";
			this.lblOracleUser.Size = new System.Drawing.Size(168, 23);
			this.lblOracleUser.TabIndex = 11;
			this.lblOracleUser.Text = "Oracle Data Base username";
			this.lblOracleUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblOracleBackupName
			// 
			this.lblOracleBackupName.Location = new System.Drawing.Point(16, 16);
			this.lblOracleBackupName.Name = "lblOracleBackupName";
			this.lblOracleBackupName.Size = new System.Drawing.Size(176, 23);
			this.lblOracleBackupName.TabIndex = 9;
			this.lblOracleBackupName.Text = "Oracle Data Base backup name *";
			this.lblOracleBackupName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblOracleServer
			// 
			this.lblOracleServer.Location = new System.Drawing.Point(16, 88);
			this.lblOracleServer.Name = "lblOracleServer";
			this.lblOracleServer.Size = new System.Drawing.Size(168, 23);
			this.lblOracleServer.TabIndex = 17;
			this.lblOracleServer.Text = "Oracle Data Base server name";
			this.lblOracleServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbOracleServer
			// 
			this.tbOracleServer.Location = new System.Drawing.Point(188, 88);
			this.tbOracleServer.Name = "tbOracleServer";
			this.tbOracleServer.Size = new System.Drawing.Size(272, 20);
			this.tbOracleServer.TabIndex = 3;
			this.tbOracleServer.Text = "New Oracle Backup";
			this.tbOracleServer.TextChanged += new System.EventHandler(this.tbUserOrDataBaseTextChanged);
			// 
			// btnDestinationOracle
			// 
			this.btnDestinationOracle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDestinationOracle.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnDestinationOracle.ImageIndex = 0;
			this.btnDestinationOracle.Location = new System.Drawing.Point(380, 17);
			this.btnDestinationOracle.Name = "btnDestinationOracle";
			this.btnDestinationOracle.Size = new System.Drawing.Size(80, 24);
			this.btnDestinationOracle.TabIndex = 7;
			this.btnDestinationOracle.Text = "Browse ...";
			this.btnDestinationOracle.Click += new System.EventHandler(this.btnDestinationOracle_Click);
			// 
			// tbDestinationOracle
			// 
			this.tbDestinationOracle.Location = new System.Drawing.Point(8, 19);
			this.tbDestinationOracle.Name = "tbDestinationOracle";
			this.tbDestinationOracle.Size = new System.Drawing.Size(373, 20);
			this.tbDestinationOracle.TabIndex = 6;
			this.tbDestinationOracle.Text = "Destination for Oracle Backup";
			// 
			// grpOracleParameters
			// 
			this.grpOracleParameters.Controls.Add(this.label2);
			this.grpOracleParameters.Controls.Add(this.tbOracleBackupName);
			this.grpOracleParameters.Controls.Add(this.tbOracleUser);
			this.grpOracleParameters.Controls.Add(this.tbOraclePass);
			this.grpOracleParameters.Controls.Add(this.lblOraclePass);
			this.grpOracleParameters.Controls.Add(this.lblOracleServer);
			this.grpOracleParameters.Controls.Add(this.tbOracleServer);
			this.grpOracleParameters.Controls.Add(this.lblOracleUser);
			this.grpOracleParameters.Controls.Add(this.lblOracleBackupName);
			this.grpOracleParameters.Controls.Add(this.chkZip);
			this.grpOracleParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpOracleParameters.Location = new System.Drawing.Point(8, 0);
			this.grpOracleParameters.Name = "grpOracleParameters";
			this.grpOracleParameters.Size = new System.Drawing.Size(472, 176);
			this.grpOracleParameters.TabIndex = 21;
			this.grpOracleParameters.TabStop = false;
			this.grpOracleParameters.Text = "Database parameters";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 136);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(440, 32);
			this.label2.TabIndex = 19;
			this.label2.Text = "* If backup name field is empty then when user name or server name fields are ent" +
				"ered automatically backup name is ganarated.";
			// 
			// chkZip
			// 
			this.chkZip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkZip.Location = new System.Drawing.Point(16, 112);
			this.chkZip.Name = "chkZip";
			this.chkZip.Size = new System.Drawing.Size(448, 24);
			this.chkZip.TabIndex = 20;
			this.chkZip.Text = "Compress file(s) when backup is executed using ZIP comppression";
			// 
			// grpOracleDestination
			// 
			this.grpOracleDestination.Controls.Add(this.tbDestinationOracle);
			this.grpOracleDestination.Controls.Add(this.btnDestinationOracle);
			this.grpOracleDestination.Controls.Add(this.lblDestinationOracle);
			this.grpOracleDestination.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpOracleDestination.Location = new System.Drawing.Point(8, 256);
			this.grpOracleDestination.Name = "grpOracleDestination";
			this.grpOracleDestination.Size = new System.Drawing.Size(472, 80);
			this.grpOracleDestination.TabIndex = 23;
			this.grpOracleDestination.TabStop = false;
			this.grpOracleDestination.Text = "Destination folder";
			// 
			// lblDestinationOracle
			// 
			this.lblDestinationOracle.Location = new System.Drawing.Point(8, 48);
			this.lblDestinationOracle.Name = "lblDestinationOracle";
			this.lblDestinationOracle.Size = new System.Drawing.Size(432, 24);
			this.lblDestinationOracle.TabIndex = 7;
			this.lblDestinationOracle.Text = "Insert destination folder name in the text box or click browse to select it from" +
				" your file system, this is the folder where dump file is created";
			this.lblDestinationOracle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpExpTool
			// 
			this.grpExpTool.Controls.Add(this.txtExpTool);
			this.grpExpTool.Controls.Add(this.bExpBrowse);
			this.grpExpTool.Controls.Add(this.lblExpToolDesc);
			this.grpExpTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpExpTool.Location = new System.Drawing.Point(8, 176);
			this.grpExpTool.Name = "grpExpTool";
			this.grpExpTool.Size = new System.Drawing.Size(472, 80);
			this.grpExpTool.TabIndex = 22;
			this.grpExpTool.TabStop = false;
			this.grpExpTool.Text = "Oracle EXP tool";
			// 
			// txtExpTool
			// 
			this.txtExpTool.Location = new System.Drawing.Point(8, 19);
			this.txtExpTool.Name = "txtExpTool";
			this.txtExpTool.Size = new System.Drawing.Size(373, 20);
			this.txtExpTool.TabIndex = 4;
			this.txtExpTool.Text = @"E:\oracle\ora92\bin\EXP.EXE";
			// 
			// bExpBrowse
			// 
			this.bExpBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bExpBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bExpBrowse.ImageIndex = 0;
			this.bExpBrowse.Location = new System.Drawing.Point(380, 17);
			this.bExpBrowse.Name = "bExpBrowse";
			this.bExpBrowse.Size = new System.Drawing.Size(80, 24);
			this.bExpBrowse.TabIndex = 5;
			this.bExpBrowse.Text = "Browse ...";
			this.bExpBrowse.Click += new System.EventHandler(this.bExpBrowse_Click);
			// 
			// lblExpToolDesc
			// 
			this.lblExpToolDesc.Location = new System.Drawing.Point(8, 48);
			this.lblExpToolDesc.Name = "lblExpToolDesc";
			this.lblExpToolDesc.Size = new System.Drawing.Size(456, 24);
			this.lblExpToolDesc.TabIndex = 7;
			this.lblExpToolDesc.Text = "Insert ORACLE EXP.EXE tool path or click browse to select it from your file syste" +
				"m, this tool is usually placed in this folder [drive]:\\oracle\\ora92\\bin";
			this.lblExpToolDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fdExp
			// 
			this.fdExp.FileName = "EXP";
			this.fdExp.Filter = "Applications|*.exe";
			this.fdExp.InitialDirectory = "e:\\oracle\\ora92\\bin";
			// 
			// grpSchedule
			// 
			this.grpSchedule.Controls.Add(this.btnEditSchedule);
			this.grpSchedule.Controls.Add(this.label1);
			this.grpSchedule.Controls.Add(this.btnNewSchedule);
			this.grpSchedule.Controls.Add(this.cmSchedule);
			this.grpSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpSchedule.Location = new System.Drawing.Point(8, 336);
			this.grpSchedule.Name = "grpSchedule";
			this.grpSchedule.Size = new System.Drawing.Size(472, 80);
			this.grpSchedule.TabIndex = 24;
			this.grpSchedule.TabStop = false;
			this.grpSchedule.Text = "Backup schedule";
			// 
			// btnEditSchedule
			// 
			this.btnEditSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEditSchedule.Location = new System.Drawing.Point(296, 48);
			this.btnEditSchedule.Name = "btnEditSchedule";
			this.btnEditSchedule.Size = new System.Drawing.Size(80, 24);
			this.btnEditSchedule.TabIndex = 14;
			this.btnEditSchedule.Text = "Edit Schedule";
			this.btnEditSchedule.Click += new System.EventHandler(this.btnEditSchedule_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 24);
			this.label1.TabIndex = 15;
			this.label1.Text = "Select schedule from the list or create new one when this backup is going to be " +
				"performed";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnNewSchedule
			// 
			this.btnNewSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNewSchedule.Location = new System.Drawing.Point(380, 48);
			this.btnNewSchedule.Name = "btnNewSchedule";
			this.btnNewSchedule.Size = new System.Drawing.Size(80, 24);
			this.btnNewSchedule.TabIndex = 16;
			this.btnNewSchedule.Text = "New Schedule";
			this.btnNewSchedule.Click += new System.EventHandler(this.btnNewSchedule_Click);
			// 
			// cmSchedule
			// 
			this.cmSchedule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmSchedule.Location = new System.Drawing.Point(12, 16);
			this.cmSchedule.Name = "cmSchedule";
			this.cmSchedule.Size = new System.Drawing.Size(448, 21);
			this.cmSchedule.TabIndex = 8;
			// 
			// lblScheduleDesc
			// 
			this.lblScheduleDesc.Location = new System.Drawing.Point(0, 0);
			this.lblScheduleDesc.Name = "lblScheduleDesc";
			this.lblScheduleDesc.TabIndex = 0;
			// 
			// frmOracleDBBackup
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(490, 456);
			this.Controls.Add(this.grpSchedule);
			this.Controls.Add(this.grpExpTool);
			this.Controls.Add(this.grpOracleDestination);
			this.Controls.Add(this.grpOracleParameters);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "frmOracleDBBackup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Backup - ORACLE";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmOracleDBBackup_Closing);
			this.Load += new System.EventHandler(this.frmOracleDBBackup_Load);
			this.grpOracleParameters.ResumeLayout(false);
			this.grpOracleDestination.ResumeLayout(false);
			this.grpExpTool.ResumeLayout(false);
			this.grpSchedule.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers
		/// <summary>
		/// If the folder dialog is cancelled, the current destination text stays as it was.
		/// </summary>
		private void btnDestinationOracle_Click(object sender, System.EventArgs e)
		{
			if( fbDestinationOracle.ShowDialog() == DialogResult.OK )
				tbDestinationOracle.Text = fbDestinationOracle.SelectedPath;
		}

		/// <summary>
		/// The file dialog filters to .exe files. Cancelling keeps the current tool path.
		/// </summary>
		private void bExpBrowse_Click(object sender, System.EventArgs e)
		{
			if( fdExp.ShowDialog() == DialogResult.OK )
				this.txtExpTool.Text = fdExp.FileName;
		}
		/// <summary>
		/// Only keyboard input reaches this handler. A name set through the Name property does not
		/// raise KeyPress, so a generated name stays marked as generated.
		/// </summary>
		private void tbOracleBackupName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Typing in the name box marks the name as the user's own, which stops auto-generation
			// unless the box is later emptied.
			m_bBackupNameChanged = true;	
		}

		private void frmOracleDBBackup_Load(object sender, System.EventArgs e)
		{
			// The username box gets focus with its text selected, so typing replaces the default
			// text.
			tbOracleUser.Select();
			tbOracleUser.SelectAll();
		}

		/// <summary>
		/// Both the username and server boxes share this handler. For example, user "admin" and
		/// server "db1" give "Oracle backup (admin@db1)". Each keystroke in either box rebuilds the
		/// name.
		/// </summary>
		private void tbUserOrDataBaseTextChanged(object sender, System.EventArgs e)
		{
			// The empty test is exact, so a name made only of spaces is not replaced.
			if( m_bBackupNameChanged == false || Name == "" )
			{
				Name = "Oracle backup (" + Username + "@" + Database + ")";
				m_bBackupNameChanged = false;
			}	
		}

		private void frmOracleDBBackup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Checks run only when closing with OK, and in this order. The first failing check
			// shows its message and cancels the close, and the remaining checks are skipped.
			// Cancel closes without any check.
			if (this.DialogResult == DialogResult.OK)
			{
				// This tests the untrimmed length, so 151 spaces are reported as too long rather
				// than empty.
				if (this.Name.Length > 150)
				{
					MessageBox.Show("Oracle Backup Name is too long, it should be 150 characters long.", "Very long text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if (this.Name.Trim().Length == 0)
				{
					MessageBox.Show("Oracle Backup Name cannot be empty.", "Empty field!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if( WhiteSpace( Name ) == true )
				{
					MessageBox.Show("Oracle Backup Name cannot contain white space before first word and after last word.", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else 
					if( WrongText(Name) == true )
				{
					MessageBox.Show("Oracle Backup Name cannot contain any of the following characters : / \\ ? < > \" ; : | * ", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if( WhiteSpace( Username ) == true )
				{
					// A username of only spaces, such as two spaces, is reported here rather than
					// at the empty check. WhiteSpace sees its length change from 2 to 0.
					MessageBox.Show("Username field cannot contain any white space before and after the username.", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else 
					if( Username.Trim().Length == 0 )
				{
					MessageBox.Show("Username field cannot be empty.", "Empty field!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if( WhiteSpace( Password ) == true )
				{
					MessageBox.Show("Password field cannot contain any white space before and after the password.", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else 
					if( Password.Trim().Length == 0 )
				{
					MessageBox.Show("Password field cannot be empty.", "Empty field!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if( WhiteSpace( Database ) == true )
				{
					MessageBox.Show("Database field cannot contain any white space before and after the database name.", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else 
					if( Database.Trim().Length == 0 )
				{
					MessageBox.Show("Database field cannot be empty.", "Empty field!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if( File.Exists( BackupTool ) == false )
				{
					MessageBox.Show("Could not find apropriate maintenance tool.The sqlmaint.exe tool that is placed in [drive]:Program Files\\Microsoft SQL Server\\MSSQL\\Binn folder needs to be used.", "Inapropriate maintenance tool.", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else
					if( Directory.Exists( Destination ) == false )
				{
					MessageBox.Show					(
						"Destination Folder Does Not Exist. Check if destination folder name is correct written and there are not empty spaces at the begining and at the end of the Destination Folder Name.", 
						"Directory Not Exist!", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error					);

					e.Cancel = true;
				}
				// This runs whether or not a check above cancelled the close. It marks the name as
				// user-owned, so user or server edits will not overwrite it.
				if (this.Visible == true) m_bBackupNameChanged = true;
				// This flag is cleared on every OK attempt, including one that a failed check
				// above cancelled.
				if (NewCreated == true) NewCreated = false;
			}
		}

		/// <summary>
		/// Scans from the start and stops at the first forbidden character. For example, "a:b"
		/// returns true at index 1, and an empty string returns false.
		/// </summary>
		private bool WrongText(string psText)
		{
			bool bRetVal = false;
			for( int iCtr = 0; iCtr < psText.Length; iCtr++ )
				if( ForbiddenKey( psText[ iCtr ] ) == true )
				{
					bRetVal = true;
					break;
				}
			return bRetVal;
		}
		/// <summary>
		/// Only the space character counts here, not tabs. For example, "  a " is 4 long and trims
		/// to 1, so it returns true. An empty string returns false, which is why each field also
		/// has its own empty check.
		/// </summary>
		private bool WhiteSpace(string psText)
		{
			bool bRetVal = false;
			char[] trimArray = {' '};
			int iOriginalLength, iTrimedLength;

			iOriginalLength = psText.Length; 
			iTrimedLength = psText.TrimStart(trimArray).TrimEnd(trimArray).Length; 

			if (iOriginalLength != iTrimedLength) bRetVal = true; 

			return bRetVal;
		}
		
		/// <summary>
		/// Linear search through the ten forbidden characters. Returns true on the first match.
		/// </summary>
		private bool ForbiddenKey(char psChar)
		{
			bool bRetVal = false;
			// These characters must stay in step with the list shown in the error message.
			char[] cArr = {'/', '\\', '?', '<', '>', '"', ';', ':', '|', '*'};
			for( int iCtr = 0; iCtr < cArr.Length; iCtr++ )
				if( psChar == cArr[ iCtr ] )
				{
					bRetVal = true;
					break;
				}
			return bRetVal;
		}

		#endregion
		#region Schedule handling
		/// <summary>
		/// Shared by every caller of Singleton. It is set only by the constructor and by the lazy
		/// getter.
		/// </summary>
		private static frmOracleDBBackup m_Singleton = null;
      		/// <summary>
      		/// Opens the schedules toolbar form modally. Nothing here reloads this dialog's
      		/// schedule list after ShowDialog returns.
      		/// </summary>
      		private void btnNewSchedule_Click(object sender, System.EventArgs e)
		{
			frmSchedulesToolbar.Singleton.ShowDialog();
		}
		public void SetSchedule( object poObject )
		{
			if (poObject != null)
			{
				// A non-null argument must be a Schedule, or the cast throws. A null argument
				// leaves the selection unchanged.
				cmSchedule.SelectedValue = ((Schedule) poObject).ID;
			}
		}
		/// <summary>
		/// For example, SetSchedule(-1) selects the "No schedule" row, which exists after
		/// ClearSchedules has run.
		/// </summary>
		public void SetSchedule( int piID )
		{
			cmSchedule.SelectedValue = piID;
		}
        /// <summary>
        /// Assigned by the caller and invoked with the selected schedule ID. While it is null, the
        /// Edit Schedule button does nothing.
        /// </summary>
        public brataVo.lorreTro.syraDex.Backup.delEditSchedule EditSchedule = null;
        private void btnEditSchedule_Click(object sender, System.EventArgs e)
		{
			if (EditSchedule != null)
			{
				// The ID is kept here because ClearSchedules drops the current selection, and
				// SetSchedule reselects it afterwards.
				int liID = Convert.ToInt32( cmSchedule.SelectedValue );
				// A value of -1 is the "No schedule" placeholder, so there is nothing to edit.
				if (liID != -1)
				{
					// The edit runs first. ClearSchedules runs before the toolbar call, and
					// SetSchedule runs after it, so the saved ID is selected against whatever rows
					// the table holds once that call returns.
					EditSchedule( liID );
					ClearSchedules();
					frmSchedulesToolbar.Singleton.ScheduleToOracleBkpCombo();
					SetSchedule(liID);
				}
			}
		}
		#endregion


    }
}
