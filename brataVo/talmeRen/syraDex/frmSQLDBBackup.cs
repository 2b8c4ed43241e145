/*
 * Collects the settings for one SQL Server backup in a modal dialog: backup name, login, database,
 * sqlmaint tool path, destination folder, a zip flag and a schedule. The public properties read
 * and write the controls directly, so callers fill the form, show it and read the values back from
 * the same shared instance. Schedules sit in a two-column DataTable bound to the combo, and
 * callers refill it with ClearSchedules followed by AddScedule. When the dialog closes with OK,
 * the Closing handler checks the fields in a fixed order and keeps the dialog open on the first
 * failure. The edit button passes the selected schedule ID to the EditSchedule delegate and then
 * has frmSchedulesToolbar.Singleton refill the list.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using static brataVo.lorreTro.syraDex.Backup;

namespace brataVo.talmeRen.syraDex
{
	public class frmSQLDBBackup : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox tbSQLBackupName;
        private System.Windows.Forms.Label lblSQLBackupName;
        private System.Windows.Forms.Label lblSQLUser;
        private System.Windows.Forms.TextBox tbSQLUser;
        private System.Windows.Forms.Label lblSQLPass;
        private System.Windows.Forms.TextBox tbSQLPass;
        private System.Windows.Forms.Label lblSQLDB;
        private System.Windows.Forms.TextBox tbSQLDB;
        private System.Windows.Forms.Button bOKSQL;
        private System.Windows.Forms.Button bCancelSQL;
        private System.Windows.Forms.TextBox tbDestinationSQL;
		private System.Windows.Forms.FolderBrowserDialog fbDestinationSQL;
		private System.Windows.Forms.GroupBox grpOracleDestination;
		private System.Windows.Forms.Button btnDestinationSQL;
		private System.Windows.Forms.Label lblDestinationSQL;
		private System.Windows.Forms.GroupBox grpSqlmaintTool;
		private System.Windows.Forms.TextBox txtSqlmaintTool;
		private System.Windows.Forms.Button bSqlmaintBrowse;
		private System.Windows.Forms.Label lblSqlmaintDesc;
		private System.Windows.Forms.OpenFileDialog fdSqlmaint;
		private System.Windows.Forms.GroupBox grpSchedule;
		private System.Windows.Forms.ComboBox cmSchedule;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkZip;
		private System.Windows.Forms.Button btnNewSchedule;
		private System.Windows.Forms.Label lblScheduleDesc;
		private System.Windows.Forms.GroupBox grpDBParameters;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the shared instance. The constructor sets it, so whichever form is built first
		/// becomes the one that Singleton returns.
		/// </summary>
		static private frmSQLDBBackup m_Singleton = null;

		/// <summary>
		/// Backs cmSchedule. "Text" is what the combo shows, and the int "Value" column is the
		/// schedule ID that SelectedValue returns.
		/// </summary>
		private DataTable m_dtSchedules = new DataTable();
		private bool m_bBackupNameChanged = true;
		private System.Windows.Forms.Button btnEditEchedule;
		/// <summary>
		/// Callers set this flag through NewCreated, and the Closing handler clears it on each OK
		/// attempt.
		/// </summary>
		private bool m_bNewCreated = false;
		private string m_sPath = "";

		/// <summary>
		/// Creates the form on first access and returns the same instance after that.
		/// </summary>
		public static frmSQLDBBackup Singleton
		{
			get
			{
				if( m_Singleton == null )
					m_Singleton = new frmSQLDBBackup();
				return m_Singleton;
			}
		}
		
		/// <summary>
		/// This hides Form.Name, so every this.Name inside the class reads and writes the
		/// backup-name box; the designer sets the form's own name through base.Name.
		/// </summary>
		public string Name
		{
			get
			{
				return tbSQLBackupName.Text;
			}
			set
			{
				tbSQLBackupName.Text = value;
			}
		}

		public string Username
		{
			get
			{
				return tbSQLUser.Text;
			}
			set
			{
				tbSQLUser.Text = value;
			}
		}

		public string Password
		{
			get
			{
				return tbSQLPass.Text;
			}
			set
			{
				tbSQLPass.Text = value;
			}
		}

		public string Database
		{
			get
			{
				return tbSQLDB.Text;
			}
			set
			{
				tbSQLDB.Text = value;
			}
		}

		public string Destination
		{
			get
			{
				return tbDestinationSQL.Text;
			}
			set
			{
				tbDestinationSQL.Text = value;
			}
		}

		public string BackupTool
		{
			get
			{
				return txtSqlmaintTool.Text;
			}
			set
			{
				txtSqlmaintTool.Text = value;
			}
		}

		public int BackupScheduleID
		{
			get
			{
				// Convert.ToInt32 gives 0 when nothing is selected.
				return Convert.ToInt32( cmSchedule.SelectedValue );
			}
			set
			{
				cmSchedule.SelectedValue = value;
			}
		}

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
			get
			{
				return chkZip.Checked;
			}
			set
			{
				chkZip.Checked = value;
			}
		}

		/// <summary>
		/// Called with the selected schedule ID when the edit button is pressed. While it is null,
		/// the edit button does nothing.
		/// </summary>
		public delEditSchedule EditSchedule = null;

		public string DefaultPath
		{
			get
			{
				return m_sPath;
			}
			set
			{
				m_sPath = value;
			}
		}

        /// <summary>
        /// A second instance trips the assert in debug builds and replaces the singleton in release
        /// builds.
        /// </summary>
        public frmSQLDBBackup()
		{
			Debug.Assert( m_Singleton == null );
			m_Singleton = this;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			DataColumn dcText = new DataColumn( "Text" );
			// The int type makes SelectedValue come back as an int, so it compares directly with
			// the IDs passed to SetSchedule and BackupScheduleID.
			DataColumn dcValue = new DataColumn( "Value", typeof(int) );
			m_dtSchedules.Columns.Add( dcText );
			m_dtSchedules.Columns.Add( dcValue );

			// The combo is bound here once. Later row changes rely on UpdateSchedulesCombo to
			// rebind.
			cmSchedule.DataSource = m_dtSchedules;
			cmSchedule.DisplayMember = "Text";
			cmSchedule.ValueMember = "Value";
		}

		/// <summary>
		/// Every call rebinds the combo, so adding n schedules rebinds it n times.
		/// </summary>
		public void AddScedule( string sText, int iValue )
		{
			m_dtSchedules.Rows.Add( new object[] { sText, iValue } );

			UpdateSchedulesCombo();
		}

		/// <summary>
		/// The -1 row stands for "no schedule", and the edit button skips it. This method does not
		/// rebind the combo.
		/// </summary>
		public void ClearSchedules()
		{
			// Clearing first keeps the "No schedule" row as the only row and the first row, ahead
			// of any later AddScedule rows.
			m_dtSchedules.Rows.Clear();
			// add "empty" row
			m_dtSchedules.Rows.Add( new object[] { "No schedule", -1 } );

		}

		private void UpdateSchedulesCombo()
		{
			// Clearing DataSource forces the combo to re-read the table's rows. The member names
			// are set again after the rebind.
			cmSchedule.DataSource = null;
			cmSchedule.DataSource = m_dtSchedules;
			cmSchedule.DisplayMember = "Text";
			cmSchedule.ValueMember = "Value";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbSQLBackupName = new System.Windows.Forms.TextBox();
			this.lblSQLBackupName = new System.Windows.Forms.Label();
			this.lblSQLUser = new System.Windows.Forms.Label();
			this.tbSQLUser = new System.Windows.Forms.TextBox();
			this.lblSQLPass = new System.Windows.Forms.Label();
			this.tbSQLPass = new System.Windows.Forms.TextBox();
			this.bOKSQL = new System.Windows.Forms.Button();
			this.bCancelSQL = new System.Windows.Forms.Button();
			this.lblSQLDB = new System.Windows.Forms.Label();
			this.tbSQLDB = new System.Windows.Forms.TextBox();
			this.tbDestinationSQL = new System.Windows.Forms.TextBox();
			this.fbDestinationSQL = new System.Windows.Forms.FolderBrowserDialog();
			this.grpOracleDestination = new System.Windows.Forms.GroupBox();
			this.btnDestinationSQL = new System.Windows.Forms.Button();
			this.lblDestinationSQL = new System.Windows.Forms.Label();
			this.grpDBParameters = new System.Windows.Forms.GroupBox();
			this.chkZip = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.grpSqlmaintTool = new System.Windows.Forms.GroupBox();
			this.txtSqlmaintTool = new System.Windows.Forms.TextBox();
			this.bSqlmaintBrowse = new System.Windows.Forms.Button();
			this.lblSqlmaintDesc = new System.Windows.Forms.Label();
			this.fdSqlmaint = new System.Windows.Forms.OpenFileDialog();
			this.grpSchedule = new System.Windows.Forms.GroupBox();
			this.btnEditEchedule = new System.Windows.Forms.Button();
			this.btnNewSchedule = new System.Windows.Forms.Button();
			this.lblScheduleDesc = new System.Windows.Forms.Label();
			this.cmSchedule = new System.Windows.Forms.ComboBox();
			this.grpOracleDestination.SuspendLayout();
			this.grpDBParameters.SuspendLayout();
			this.grpSqlmaintTool.SuspendLayout();
			this.grpSchedule.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbSQLBackupName
			// 
			this.tbSQLBackupName.Location = new System.Drawing.Point(172, 16);
			this.tbSQLBackupName.Name = "tbSQLBackupName";
			this.tbSQLBackupName.Size = new System.Drawing.Size(288, 20);
			this.tbSQLBackupName.TabIndex = 0;
			this.tbSQLBackupName.Text = "SQL Backup Name";
			// 
			// lblSQLBackupName
			// 
			this.lblSQLBackupName.Location = new System.Drawing.Point(16, 16);
			this.lblSQLBackupName.Name = "lblSQLBackupName";
			this.lblSQLBackupName.Size = new System.Drawing.Size(160, 23);
			this.lblSQLBackupName.TabIndex = 1;
			this.lblSQLBackupName.Text = "SQL Server DB backup name *";
			this.lblSQLBackupName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSQLUser
			// 
			this.lblSQLUser.Location = new System.Drawing.Point(16, 40);
			this.lblSQLUser.Name = "lblSQLUser";
			this.lblSQLUser.Size = new System.Drawing.Size(160, 23);
			this.lblSQLUser.TabIndex = 3;
			this.lblSQLUser.Text = "SQL Server DB username";
			this.lblSQLUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSQLUser
			// 
			this.tbSQLUser.Location = new System.Drawing.Point(172, 40);
			this.tbSQLUser.Name = "tbSQLUser";
			this.tbSQLUser.Size = new System.Drawing.Size(288, 20);
			this.tbSQLUser.TabIndex = 1;
			this.tbSQLUser.Text = "SQL Server Username";
			this.tbSQLUser.TextChanged += new System.EventHandler(this.tbUsernameOrDatabaseChanged);
			// 
			// lblSQLPass
			// 
			this.lblSQLPass.Location = new System.Drawing.Point(16, 64);
			this.lblSQLPass.Name = "lblSQLPass";
			this.lblSQLPass.Size = new System.Drawing.Size(160, 23);
			this.lblSQLPass.TabIndex = 5;
			this.lblSQLPass.Text = "SQL Server DB password";
			this.lblSQLPass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSQLPass
			// 
			this.tbSQLPass.Location = new System.Drawing.Point(172, 64);
			this.tbSQLPass.Name = "tbSQLPass";
			this.tbSQLPass.PasswordChar = '*';
			this.tbSQLPass.Size = new System.Drawing.Size(288, 20);
			this.tbSQLPass.TabIndex = 2;
			this.tbSQLPass.Text = "";
			// 
			// bOKSQL
			// 
			this.bOKSQL.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOKSQL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bOKSQL.Location = new System.Drawing.Point(304, 424);
			this.bOKSQL.Name = "bOKSQL";
			this.bOKSQL.Size = new System.Drawing.Size(80, 24);
			this.bOKSQL.TabIndex = 9;
			this.bOKSQL.Text = "O&K";
			// 
			// bCancelSQL
			// 
			this.bCancelSQL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancelSQL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bCancelSQL.Location = new System.Drawing.Point(388, 424);
			this.bCancelSQL.Name = "bCancelSQL";
			this.bCancelSQL.Size = new System.Drawing.Size(80, 24);
			this.bCancelSQL.TabIndex = 10;
			this.bCancelSQL.Text = "C&ancel";
			// 
			// lblSQLDB
			// 
			this.lblSQLDB.Location = new System.Drawing.Point(16, 88);
			this.lblSQLDB.Name = "lblSQLDB";
			this.lblSQLDB.Size = new System.Drawing.Size(160, 23);
			this.lblSQLDB.TabIndex = 9;
			this.lblSQLDB.Text = "SQL Server DB database";
			this.lblSQLDB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSQLDB
			// 
			this.tbSQLDB.Location = new System.Drawing.Point(172, 88);
			this.tbSQLDB.Name = "tbSQLDB";
			this.tbSQLDB.Size = new System.Drawing.Size(288, 20);
			this.tbSQLDB.TabIndex = 3;
			this.tbSQLDB.Text = "SQL Server Database";
			this.tbSQLDB.TextChanged += new System.EventHandler(this.tbUsernameOrDatabaseChanged);
			this.tbSQLBackupName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSQLBackupName_KeyPress);
			// 
			// tbDestinationSQL
			// 
			this.tbDestinationSQL.Location = new System.Drawing.Point(8, 19);
			this.tbDestinationSQL.Name = "tbDestinationSQL";
			this.tbDestinationSQL.Size = new System.Drawing.Size(373, 20);
			this.tbDestinationSQL.TabIndex = 6;
			this.tbDestinationSQL.Text = "Destination for SQL Backup";
			// 
			// grpOracleDestination
			// 
			this.grpOracleDestination.Controls.Add(this.btnDestinationSQL);
			this.grpOracleDestination.Controls.Add(this.lblDestinationSQL);
			this.grpOracleDestination.Controls.Add(this.tbDestinationSQL);
			this.grpOracleDestination.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOracleDestination.Location = new System.Drawing.Point(8, 256);
			this.grpOracleDestination.Name = "grpOracleDestination";
			this.grpOracleDestination.Size = new System.Drawing.Size(472, 80);
			this.grpOracleDestination.TabIndex = 25;
			this.grpOracleDestination.TabStop = false;
			this.grpOracleDestination.Text = "Destination folder";
			// 
			// btnDestinationSQL
			// 
			this.btnDestinationSQL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDestinationSQL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDestinationSQL.ImageIndex = 0;
			this.btnDestinationSQL.Location = new System.Drawing.Point(380, 17);
			this.btnDestinationSQL.Name = "btnDestinationSQL";
			this.btnDestinationSQL.Size = new System.Drawing.Size(80, 24);
			this.btnDestinationSQL.TabIndex = 7;
			this.btnDestinationSQL.Text = "Browse ...";
			this.btnDestinationSQL.Click += new System.EventHandler(this.btnDestinationSQL_Click);
			// 
			// lblDestinationSQL
			// 
			this.lblDestinationSQL.Location = new System.Drawing.Point(8, 48);
			this.lblDestinationSQL.Name = "lblDestinationSQL";
			this.lblDestinationSQL.Size = new System.Drawing.Size(448, 24);
			this.lblDestinationSQL.TabIndex = 7;
			this.lblDestinationSQL.Text = "Insert destination folder name in the text box or click browse to select it from " +
				"your file system, this is the folder where backup file is created";
			this.lblDestinationSQL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpDBParameters
			// 
			this.grpDBParameters.Controls.Add(this.chkZip);
			this.grpDBParameters.Controls.Add(this.tbSQLUser);
			this.grpDBParameters.Controls.Add(this.tbSQLDB);
			this.grpDBParameters.Controls.Add(this.tbSQLBackupName);
			this.grpDBParameters.Controls.Add(this.tbSQLPass);
			this.grpDBParameters.Controls.Add(this.lblSQLBackupName);
			this.grpDBParameters.Controls.Add(this.lblSQLPass);
			this.grpDBParameters.Controls.Add(this.lblSQLDB);
			this.grpDBParameters.Controls.Add(this.lblSQLUser);
			this.grpDBParameters.Controls.Add(this.label2);
			this.grpDBParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDBParameters.Location = new System.Drawing.Point(8, 0);
			this.grpDBParameters.Name = "grpDBParameters";
			this.grpDBParameters.Size = new System.Drawing.Size(472, 176);
			this.grpDBParameters.TabIndex = 23;
			this.grpDBParameters.TabStop = false;
			this.grpDBParameters.Text = "Database parameters";
			// 
			// chkZip
			// 
			this.chkZip.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkZip.Location = new System.Drawing.Point(16, 112);
			this.chkZip.Name = "chkZip";
			this.chkZip.Size = new System.Drawing.Size(448, 24);
			this.chkZip.TabIndex = 28;
			this.chkZip.Text = "Compress file(s) when backup is executed using ZIP comppression";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 136);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(456, 32);
			this.label2.TabIndex = 27;
			this.label2.Text = "* If backup name field is empty then when user name or database name fields are " +
				"entered automatically backup name is ganarated.";
			// 
			// grpSqlmaintTool
			// 
			this.grpSqlmaintTool.Controls.Add(this.txtSqlmaintTool);
			this.grpSqlmaintTool.Controls.Add(this.bSqlmaintBrowse);
			this.grpSqlmaintTool.Controls.Add(this.lblSqlmaintDesc);
			this.grpSqlmaintTool.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSqlmaintTool.Location = new System.Drawing.Point(8, 176);
			this.grpSqlmaintTool.Name = "grpSqlmaintTool";
			this.grpSqlmaintTool.Size = new System.Drawing.Size(472, 80);
			this.grpSqlmaintTool.TabIndex = 24;
			this.grpSqlmaintTool.TabStop = false;
			this.grpSqlmaintTool.Text = "SQL Server sqlmaint tool";
			// 
			// txtSqlmaintTool
			// 
			this.txtSqlmaintTool.Location = new System.Drawing.Point(8, 19);
			this.txtSqlmaintTool.Name = "txtSqlmaintTool";
			this.txtSqlmaintTool.Size = new System.Drawing.Size(373, 20);
			this.txtSqlmaintTool.TabIndex = 4;
			this.txtSqlmaintTool.Text = @"E:\Program Files\Microsoft SQL Server\MSSQL\Binn\sqlmaint.exe";
			// 
			// bSqlmaintBrowse
			// 
			this.bSqlmaintBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bSqlmaintBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bSqlmaintBrowse.ImageIndex = 0;
			this.bSqlmaintBrowse.Location = new System.Drawing.Point(380, 17);
			this.bSqlmaintBrowse.Name = "bSqlmaintBrowse";
			this.bSqlmaintBrowse.Size = new System.Drawing.Size(80, 24);
			this.bSqlmaintBrowse.TabIndex = 5;
			this.bSqlmaintBrowse.Text = "Browse ...";
			this.bSqlmaintBrowse.Click += new System.EventHandler(this.bSqlmaintBrowse_Click);
			// 
			// lblSqlmaintDesc
			// 
			this.lblSqlmaintDesc.Location = new System.Drawing.Point(8, 48);
			this.lblSqlmaintDesc.Name = "lblSqlmaintDesc";
			this.lblSqlmaintDesc.Size = new System.Drawing.Size(456, 24);
			this.lblSqlmaintDesc.TabIndex = 7;
			this.lblSqlmaintDesc.Text = @"Insert SQL Server sqlmaint tool path or click browse to select it from your file system, this tool is usually placed in folder [drive]:\Program Files\Microsoft SQL Server\MSSQL\Binn";
			this.lblSqlmaintDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fdSqlmaint
			// 
			this.fdSqlmaint.FileName = "sqlmaint";
			this.fdSqlmaint.Filter = "Applications|*.exe";
			this.fdSqlmaint.InitialDirectory = @"C:\Program Files\Microsoft SQL Server\MSSQL\Binn";
			// 
			// grpSchedule
			// 
			this.grpSchedule.Controls.Add(this.btnEditEchedule);
			this.grpSchedule.Controls.Add(this.btnNewSchedule);
			this.grpSchedule.Controls.Add(this.lblScheduleDesc);
			this.grpSchedule.Controls.Add(this.cmSchedule);
			this.grpSchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSchedule.Location = new System.Drawing.Point(8, 336);
			this.grpSchedule.Name = "grpSchedule";
			this.grpSchedule.Size = new System.Drawing.Size(472, 80);
			this.grpSchedule.TabIndex = 26;
			this.grpSchedule.TabStop = false;
			this.grpSchedule.Text = "Backup schedule";
			// 
			// btnEditEchedule
			// 
			this.btnEditEchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEditEchedule.Location = new System.Drawing.Point(296, 48);
			this.btnEditEchedule.Name = "btnEditEchedule";
			this.btnEditEchedule.Size = new System.Drawing.Size(80, 24);
			this.btnEditEchedule.TabIndex = 12;
			this.btnEditEchedule.Text = "Edit Schedule";
			this.btnEditEchedule.Click += new System.EventHandler(this.btnEditEchedule_Click);
			// 
			// btnNewSchedule
			// 
			this.btnNewSchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNewSchedule.Location = new System.Drawing.Point(380, 48);
			this.btnNewSchedule.Name = "btnNewSchedule";
			this.btnNewSchedule.Size = new System.Drawing.Size(80, 24);
			this.btnNewSchedule.TabIndex = 13;
			this.btnNewSchedule.Text = "New Schedule";
			this.btnNewSchedule.Click += new System.EventHandler(this.btnNewSchedule_Click);
			// 
			// lblScheduleDesc
			// 
			this.lblScheduleDesc.Location = new System.Drawing.Point(8, 48);
			this.lblScheduleDesc.Name = "lblScheduleDesc";
			this.lblScheduleDesc.Size = new System.Drawing.Size(296, 24);
			this.lblScheduleDesc.TabIndex = 11;
			this.lblScheduleDesc.Text = "Select schedule from the list or create new one when this backup is going to be " +
				"performed";
			this.lblScheduleDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmSchedule
			// 
			this.cmSchedule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmSchedule.Location = new System.Drawing.Point(12, 16);
			this.cmSchedule.Name = "cmSchedule";
			this.cmSchedule.Size = new System.Drawing.Size(448, 21);
			this.cmSchedule.TabIndex = 8;
			// 
			// frmSQLDBBackup
			// 
			this.AcceptButton = this.bOKSQL;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bCancelSQL;
			this.ClientSize = new System.Drawing.Size(490, 456);
			this.Controls.Add(this.grpSchedule);
			this.Controls.Add(this.grpSqlmaintTool);
			this.Controls.Add(this.grpDBParameters);
			this.Controls.Add(this.bCancelSQL);
			this.Controls.Add(this.bOKSQL);
			this.Controls.Add(this.grpOracleDestination);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "frmSQLDBBackup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Database Backup - SQL Server";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSQLDBBackup_Closing);
			this.Load += new System.EventHandler(this.frmSQLDBBackup_Load);
			this.grpOracleDestination.ResumeLayout(false);
			this.grpDBParameters.ResumeLayout(false);
			this.grpSqlmaintTool.ResumeLayout(false);
			this.grpSchedule.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cancelling the folder browser leaves the typed destination unchanged.
		/// </summary>
		private void btnDestinationSQL_Click(object sender, System.EventArgs e)
		{
			if (fbDestinationSQL.ShowDialog() == DialogResult.OK)
				tbDestinationSQL.Text = fbDestinationSQL.SelectedPath;		
		}

		/// <summary>
		/// The chosen file is stored as a full path, which the Closing check later tests with
		/// File.Exists.
		/// </summary>
		private void bSqlmaintBrowse_Click(object sender, System.EventArgs e)
		{
			if (fdSqlmaint.ShowDialog() == DialogResult.OK)
				txtSqlmaintTool.Text = fdSqlmaint.FileName;		
		}

		private void frmSQLDBBackup_Load(object sender, System.EventArgs e)
		{
			// Selecting the default text lets the user's typing replace it.
			tbSQLUser.Select();
			tbSQLUser.SelectAll();
		}

		private void tbSQLBackupName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Typing in the name box marks the name as the user's own, which stops auto-generation
			// unless the box is later emptied.
			m_bBackupNameChanged = true;
		}

		private void tbUsernameOrDatabaseChanged(object sender, System.EventArgs e)
		{
			// The flag starts true, so a name is generated only when the box is empty. After that
			// it stays false until the user types a name or the dialog closes with OK while
			// visible. For example, user "sa" and database "Sales" give
			// "SQL Server backup (sa@Sales)".
			if( !m_bBackupNameChanged || Name == "" )
			{
				Name = "SQL Server backup (" + Username + "@" + Database + ")";
				m_bBackupNameChanged = false;
			}
		}

		/// <summary>
		/// Validation runs only for an OK close. Cancel, Escape or the window's close box skip
		/// every check.
		/// </summary>
		private void frmSQLDBBackup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// The checks run in order and only the first failure is shown; any failure sets
				// e.Cancel, which keeps the dialog open.
				if (Name.Length > 150)
				{
					// The limit is inclusive: a 150-character name passes and a 151-character name
					// is rejected.
					MessageBox.Show("SQL Server Backup Name is too long, it should be 150 characters long.",
						"Very long text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (Name.Trim().Length == 0)
				{
					// Trim removes all white space, so a name of only spaces or tabs is reported
					// here as empty, before the edge-space check.
					MessageBox.Show("SQL Server Backup Name cannot be empty.", "Empty field!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WhiteSpace(this.Name))
				{
					// This is reached only for a non-blank name. For example, " Daily" fails here
					// because of its leading space.
					MessageBox.Show("SQL Server Backup Name cannot contain white space before first word and after last word.", "Wrong text!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WrongText(this.Name))
				{
					// The name is scanned character by character, so "a/b" fails at its second
					// character.
					MessageBox.Show("SQL Server Backup Name cannot contain any of the following characters : / \\ ? < > \" ; : | * ", "Wrong text!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (Username.Trim().Length == 0)
				{
					MessageBox.Show("Username field cannot be empty.", "Empty field!", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WhiteSpace(this.Username))
				{
					MessageBox.Show("Username field cannot contain any white space before and after the username.", "Wrong text!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (Password.Trim().Length == 0)
				{
					// A password made only of white space counts as empty. The field is otherwise
					// not checked for content.
					MessageBox.Show("Password field cannot be empty.", "Empty field!", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WhiteSpace(this.Password))
				{
					MessageBox.Show("Password field cannot contain any white space before and after the password.", "Wrong text!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (Database.Trim().Length == 0)
				{
					MessageBox.Show("Database field cannot be empty.", "Empty field!", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WhiteSpace(this.Database))
				{
					MessageBox.Show("Database field cannot contain any white space before and after the database name.", "Wrong text!",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (!System.IO.File.Exists(this.BackupTool))
				{
                    // File.Exists also returns false for an empty path or a folder path. Only
                    // existence is checked, not the file's name or kind.
                    MessageBox.Show("Could not find apropriate maintenance tool."
                        + "The sqlmaint.exe tool that is placed in [drive]:" 
                        + @"Program Files\Microsoft SQL Server\MSSQL\Binn folder needs to be used ."
                        , "Inapropriate maintenance tool.", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (! System.IO.Directory.Exists(this.Destination))
				{
					// The destination is checked last, so a missing folder is reported only after
					// every other field has passed.
					MessageBox.Show("Destination Folder Does Not Exist. Check if destination folder name is correct written and there are not empty spaces at the begining and at the end of the Destination Folder Name.",
						"Directory Not Exist!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}

				// These resets run even when a check above cancelled the close.
				if( Visible )
					m_bBackupNameChanged = true;
				// The flag is cleared on every OK attempt, even one that a failed check cancelled.
				if( NewCreated )
					NewCreated = false;
			}
		}
		
		/// <summary>
		/// Returns true at the first forbidden character. An empty string returns false.
		/// </summary>
		private bool WrongText(string psText)
		{
			bool boolRet = false;
			for(int i = 0; i < psText.Length; i++)
			{
				if(this.ForbiddenKey(psText[i]))
				{
					boolRet = true;
					break;
				}
			}
			return boolRet;
		}

		/// <summary>
		/// Compares the length before and after trimming spaces at both ends. Any difference means
		/// an edge space, and an empty string returns false.
		/// </summary>
		private bool WhiteSpace(string psText)
		{
			bool boolRet = false;
		
		char[] charsToTrim = {' '};
		int i = psText.Length;
		// Only the space character is trimmed, so tabs pass. For example, "  db " has length 5 but
		// trims to 2, so it counts as white space.
		int j = psText.TrimStart(charsToTrim).TrimEnd(charsToTrim).Length;
		
		if (i != j)
			{
				boolRet = true;
			}

			return boolRet;
		}

		/// <summary>
		/// Does a linear scan over the ten characters in the array and returns as soon as one
		/// matches.
		/// </summary>
		private bool ForbiddenKey(char psChar)
		{
			bool boolRet = false;
			// This is the same set that the name error message lists.
			char[] foKey  = {'/', '\\', '?', '<', '>', '\"', ';', ':', '|', '*' };
			
			for(int i = 0; i < foKey.Length; i++)
			{
				if(psChar == foKey[i])
				{
					boolRet = true;
					break;
				}
			}
			return boolRet;
		}

		private void btnNewSchedule_Click(object sender, System.EventArgs e)
		{
			// This is modal, and the combo is not refreshed here.
			frmSchedulesToolbar.Singleton.ShowDialog();
		}

		public void SetSchedule(object poObject)
		{
			// Ignores null. Any object other than a Schedule fails the cast.
			if( poObject != null )
				cmSchedule.SelectedValue = ((brataVo.lorreTro.syraDex.Schedule)poObject).ID;
		}
		/// <summary>
		/// Has the same effect as the BackupScheduleID setter, for callers that hold only the ID.
		/// </summary>
		public void SetSchedule(int piID)
		{
			cmSchedule.SelectedValue = piID;
		}
		private void btnEditEchedule_Click(object sender, System.EventArgs e)
		{
			if( EditSchedule != null )
			{
				// The list is rebuilt after the edit so that a changed schedule text shows, and
				// then the same ID is selected again.
				int iID = Convert.ToInt32( cmSchedule.SelectedValue );
				// The -1 row is "No schedule". With nothing selected, Convert.ToInt32 gives 0,
				// which still reaches EditSchedule.
				if( iID != -1 )
				{
					// edit schedule
					EditSchedule( iID );

					// update schedules combos
					ClearSchedules();
					// ClearSchedules does not rebind the combo, so the rows refilled here show
					// once an AddScedule call rebinds it. SetSchedule then selects the edited ID
					// again.
					frmSchedulesToolbar.Singleton.ScheduleToSqlBkpCombo();
					// set edited schedule as current
					SetSchedule( iID );
				}
			}
		}
	}
}
