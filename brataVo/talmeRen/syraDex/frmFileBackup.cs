/*
 * A modal dialog that collects the settings for one file backup: a name, source and destination
 * folders, three option flags, a schedule and a file type. The schedule and file type combos are
 * bound to two tables of the dsCombo dataset. Callers fill each combo by clearing it, which adds a
 * -1 placeholder row, and then adding rows. Once the dialog closes with OK, callers read the
 * results through the wrapper properties. Closing with OK runs a chain of checks that can keep the
 * dialog open. The new and edit buttons call delegates supplied by the owner, then rebuild the
 * affected combo and reselect an entry.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics;
using brataVo.talmeRen.lanraNor;
using brataVo.lorreTro.lanraNor;
using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.brataVo;

#endregion

namespace brataVo.talmeRen.syraDex 
{
	public class frmFileBackup : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.FolderBrowserDialog fbdDestination;
		private System.Windows.Forms.FolderBrowserDialog fbdSource;
		private System.Windows.Forms.Button btnSourceFolder;
		private System.Windows.Forms.Button btnDestinationFolder;
		private System.Windows.Forms.TextBox txtSourceFolder;
		private System.Windows.Forms.GroupBox grpSourceFolder;
		private System.Windows.Forms.GroupBox grpDestinationFolder;
		private System.Windows.Forms.TextBox txtDestinationFolder;
		private System.Windows.Forms.Button btnCancelFileBackup;
		private System.Windows.Forms.Button btnOKFileBackup;
		private System.Windows.Forms.TextBox tbNameFileBackup;
		private System.Windows.Forms.Label lNameFileBackup;
		private System.Windows.Forms.CheckBox chkIncremental;
		private System.Windows.Forms.CheckBox chkZip;
		private System.Windows.Forms.CheckBox chkIncludeSub;
		private System.Windows.Forms.GroupBox grpFileBackup;
		private System.Windows.Forms.Label lblDestinationDesc;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpSchedule;
		private System.Windows.Forms.Label lblScheduleDesc;
		private System.Windows.Forms.GroupBox grpFileTypes;
		private System.Windows.Forms.Label lblFileTypesDesc;
		private System.Windows.Forms.ComboBox cmbSchedule;
		private ImageComboBox.ImageComboBox icmbFileTypes;
		/// <summary>
		/// Typed dataset whose SchedulesCombo and FileTypeCombo tables are the data sources of
		/// cmbSchedule and icmbFileTypes, so rows added to these tables become combo items after a
		/// rebind.
		/// </summary>
		private ComboSchema dsCombo;
		private System.Windows.Forms.Button btnNewFileType;
		private System.Windows.Forms.Button btnNewSchedule;
		private System.Windows.Forms.Button btnEditSchedule;
		private System.Windows.Forms.Button btnEditFileType;
		private System.ComponentModel.IContainer components = null;
		private static frmFileBackup m_Singleton = null;
		private DataTable m_dtSchedules = new DataTable();
		private DataTable m_dtFileTypes = new DataTable();
		/// <summary>
		/// Backing field for NewCreated; inside this form it is only ever cleared, in the OK branch
		/// of OnFormClosing.
		/// </summary>
		private bool m_bNewCreated = false;
		//Delegates
		public FileTypeCollection.delFileType NewFileType = null;
		/// <summary>
		/// Invoked right after ClearFileTypes in both file type handlers to refill the combo.
		/// </summary>
		public brataVo.lorreTro.syraDex.brataVo.FileBackup.delFileTypeToCombo FileTypeToCombo = null;
		/// <summary>
		/// Receives the selected schedule ID; the Edit Schedule button does nothing while this is
		/// null.
		/// </summary>
		public brataVo.lorreTro.syraDex.Backup.delEditSchedule EditSchedule = null;
		/// <summary>
		/// Receives the selected file type ID; the Edit File Type button does nothing while this is
		/// null.
		/// </summary>
		public brataVo.lorreTro.syraDex.brataVo.FileBackup.delEditFileTypes EditFileTypes = null;

		/// <summary>
		/// Created on first use; the constructor also registers itself here, so a form built
		/// directly becomes the shared one.
		/// </summary>
		public static frmFileBackup Singleton
		{
			get	
			{
				if (m_Singleton ==  null)
					m_Singleton = new frmFileBackup();
				return m_Singleton;
			}
		}

		/// <summary>
		/// Hides Form.Name, so inside this class Name means the backup name typed by the user, not
		/// the control name.
		/// </summary>
		public string Name
		{
			get	{return tbNameFileBackup.Text;}
			set {tbNameFileBackup.Text = value;}
		}

		/// <summary>
		/// Returns the raw text box contents; leading or trailing spaces are not removed here, and
		/// OnFormClosing rejects them instead.
		/// </summary>
		public string Destination
		{
			get	{return txtDestinationFolder.Text;}
			set {txtDestinationFolder.Text = value;}
		}

		public string Source
		{
			get	{ return txtSourceFolder.Text;}
			set { txtSourceFolder.Text = value;}
		}

		public bool Zip
		{
			get	{return chkZip.Checked;}
			set {chkZip.Checked = value;}
		}

		/// <summary>
		/// chkIncremental is created with Visible = false, so its value can only change through
		/// this property.
		/// </summary>
		public bool Incremental
		{
			get	{return chkIncremental.Checked;}
			set {chkIncremental.Checked = value;}
		}

		public bool IncludeSubfolder
		{
			get	{return chkIncludeSub.Checked;}
			set {chkIncludeSub.Checked = value;}
		}

		/// <summary>
		/// A null selection converts to 0, not -1.
		/// </summary>
		public int BackupScheduleID
		{
			get	{return Convert.ToInt32(cmbSchedule.SelectedValue);}
			set {cmbSchedule.SelectedValue = value;}
		}

		/// <summary>
		/// -1 is the "All file types" placeholder, and a null selection converts to 0.
		/// </summary>
		public int BackupFileTypeID
		{
			get	{return Convert.ToInt32(icmbFileTypes.SelectedValue);}
			set {icmbFileTypes.SelectedValue = value;}
		}
		
		public bool NewCreated
		{
			get	{return m_bNewCreated;}
			set {m_bNewCreated = value;}
		}

		/// <summary>
		/// Only one instance is expected: a second construction trips the assert in debug builds,
		/// and otherwise replaces the instance that Singleton returns.
		/// </summary>
		public frmFileBackup()
		{
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			InitializeComponent();
		}

		/// <summary>
		/// The image index stored in each file type row refers to a position in this list.
		/// </summary>
		public void SetFileTypeImageList(ImageList il)
		{
			this.icmbFileTypes.ImageList = il;		
		}

		/// <summary>
		/// Rebinds after every row, so the combo always reflects the table; callers needing a
		/// specific entry select it afterwards with SetSchedule.
		/// </summary>
		public void AddScedule(string sText, int iValue)
		{
			dsCombo.SchedulesCombo.AddSchedulesComboRow(sText,iValue );
			UpdateSchedulesCombo();
		}	

		/// <summary>
		/// The "No schedule" row with value -1 is always first after a clear; the edit handler
		/// skips -1 so this row never reaches the editor.
		/// </summary>
		public void ClearSchedules()
		{
			dsCombo.SchedulesCombo.Clear();
			dsCombo.SchedulesCombo.AddSchedulesComboRow("No schedule",-1);
			UpdateSchedulesCombo();
		}
		
		/// <summary>
		/// Clearing DataSource before reassigning it forces the combo to rebind and show rows added
		/// since the last binding.
		/// </summary>
		private void UpdateSchedulesCombo()
		{
			cmbSchedule.DataSource = null;
			cmbSchedule.DataSource = dsCombo.SchedulesCombo;
			cmbSchedule.DisplayMember 	= dsCombo.SchedulesCombo.TextColumn.Caption;
			cmbSchedule.ValueMember    	= dsCombo.SchedulesCombo.ValueColumn.Caption;
		}

		/// <summary>
		/// A null argument leaves the selection as it is; any object that is not a Schedule throws
		/// InvalidCastException.
		/// </summary>
		public void SetSchedule(object poObject)
		{
			if (poObject != null)
				cmbSchedule.SelectedValue = ((Schedule)poObject).ID;
			
		}	
		
		public void SetSchedule(int piID)
		{
			cmbSchedule.SelectedValue = piID;			
		}

		/// <summary>
		/// A null argument leaves the current selection unchanged.
		/// </summary>
		public void SetFileType(FileType pFileType)
		{
			if (pFileType != null)
				icmbFileTypes.SelectedValue = pFileType.ID;
			
		}	
		
		public void SetFileType(int piID)
		{
			icmbFileTypes.SelectedValue  = piID;			
		}

		/// <summary>
		/// Works like UpdateSchedulesCombo and also binds ImageIndexMember, so each item draws the
		/// image at its row's index.
		/// </summary>
		private void UpdateFileTypesCombo()
		{
			icmbFileTypes.DataSource = null;
			icmbFileTypes.DataSource		= dsCombo.FileTypeCombo;
			icmbFileTypes.DisplayMember 		= dsCombo.FileTypeCombo.TextColumn.Caption;
			icmbFileTypes.ValueMember     		= dsCombo.FileTypeCombo.ValueColumn.Caption;
            icmbFileTypes.ImageIndexMember 		= dsCombo.FileTypeCombo.ImageIndexColumn.Caption;
		}
		
		/// <summary>
		/// iImageIndex must be a valid position in the list passed to SetFileTypeImageList.
		/// </summary>
		public void  AddFileType(string sText, int iValue, int iImageIndex)
		{
            dsCombo.FileTypeCombo.AddFileTypeComboRow(sText,iValue ,iImageIndex);
			UpdateFileTypesCombo();
		}

		/// <summary>
		/// The placeholder uses value -1 and image index 0, so the image list set through
		/// SetFileTypeImageList needs at least one image.
		/// </summary>
		public void  ClearFileTypes()
		{
			dsCombo.FileTypeCombo.Clear();
            dsCombo.FileTypeCombo.AddFileTypeComboRow("All file types", -1, 0);
			UpdateFileTypesCombo();
		}

		/// <summary>
		/// Cancelling the folder dialog leaves any typed path untouched.
		/// </summary>
		private void btnSourceFolder_Click(object sender, System.EventArgs e)
		{
			if (fbdSource.ShowDialog() == DialogResult.OK)
				txtSourceFolder.Text  = fbdSource.SelectedPath;
		}

		private void btnDestinationFolder_Click(object sender, System.EventArgs e)
		{
			if (fbdDestination.ShowDialog() == DialogResult.OK)
				txtDestinationFolder.Text  = fbdDestination.SelectedPath;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// base.Name is used below because this class's Name property writes to the backup name
		/// text box. DisplayMember and ValueMember set here are replaced by the column captions
		/// whenever a combo is rebound. The dsCombo BeginInit/EndInit pair brackets the binding
		/// setup.
		/// </summary>
		private void InitializeComponent()
		{
			this.fbdDestination = new System.Windows.Forms.FolderBrowserDialog();
			this.fbdSource = new System.Windows.Forms.FolderBrowserDialog();
			this.btnSourceFolder = new System.Windows.Forms.Button();
			this.btnDestinationFolder = new System.Windows.Forms.Button();
			this.txtSourceFolder = new System.Windows.Forms.TextBox();
			this.grpSourceFolder = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkIncludeSub = new System.Windows.Forms.CheckBox();
			this.grpDestinationFolder = new System.Windows.Forms.GroupBox();
			this.lblDestinationDesc = new System.Windows.Forms.Label();
			this.txtDestinationFolder = new System.Windows.Forms.TextBox();
			this.btnCancelFileBackup = new System.Windows.Forms.Button();
			this.btnOKFileBackup = new System.Windows.Forms.Button();
			this.tbNameFileBackup = new System.Windows.Forms.TextBox();
			this.lNameFileBackup = new System.Windows.Forms.Label();
			this.chkIncremental = new System.Windows.Forms.CheckBox();
			this.chkZip = new System.Windows.Forms.CheckBox();
			this.grpFileBackup = new System.Windows.Forms.GroupBox();
			this.grpSchedule = new System.Windows.Forms.GroupBox();
			this.btnEditSchedule = new System.Windows.Forms.Button();
			this.btnNewSchedule = new System.Windows.Forms.Button();
			this.lblScheduleDesc = new System.Windows.Forms.Label();
			this.cmbSchedule = new System.Windows.Forms.ComboBox();
			this.dsCombo = new ComboSchema();
			this.grpFileTypes = new System.Windows.Forms.GroupBox();
			this.btnEditFileType = new System.Windows.Forms.Button();
			this.btnNewFileType = new System.Windows.Forms.Button();
			this.lblFileTypesDesc = new System.Windows.Forms.Label();
			this.icmbFileTypes = new ImageComboBox.ImageComboBox();
			this.grpSourceFolder.SuspendLayout();
			this.grpDestinationFolder.SuspendLayout();
			this.grpFileBackup.SuspendLayout();
			this.grpSchedule.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsCombo)).BeginInit();
			this.grpFileTypes.SuspendLayout();
			this.SuspendLayout();
			// 
			// fbdDestination
			// 
			this.fbdDestination.Description = "Browse for destination folder";
			// 
			// fbdSource
			// 
			this.fbdSource.Description = "Browse for source folder";
			this.fbdSource.ShowNewFolderButton = false;
			// 
			// btnSourceFolder
			// 
			this.btnSourceFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSourceFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSourceFolder.Location = new System.Drawing.Point(456, 14);
			this.btnSourceFolder.Name = "btnSourceFolder";
			this.btnSourceFolder.Size = new System.Drawing.Size(80, 24);
			this.btnSourceFolder.TabIndex = 5;
			this.btnSourceFolder.Text = "Browse ...";
			this.btnSourceFolder.Click += new System.EventHandler(this.btnSourceFolder_Click);
			// 
			// btnDestinationFolder
			// 
			this.btnDestinationFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDestinationFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDestinationFolder.Location = new System.Drawing.Point(456, 14);
			this.btnDestinationFolder.Name = "btnDestinationFolder";
			this.btnDestinationFolder.Size = new System.Drawing.Size(80, 24);
			this.btnDestinationFolder.TabIndex = 9;
			this.btnDestinationFolder.Text = "Browse ...";
			this.btnDestinationFolder.Click += new System.EventHandler(this.btnDestinationFolder_Click);
			// 
			// txtSourceFolder
			// 
			this.txtSourceFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.txtSourceFolder.Location = new System.Drawing.Point(16, 16);
			this.txtSourceFolder.Name = "txtSourceFolder";
			this.txtSourceFolder.Size = new System.Drawing.Size(440, 20);
			this.txtSourceFolder.TabIndex = 4;
			this.txtSourceFolder.Text = "";
			// 
			// grpSourceFolder
			// 
			this.grpSourceFolder.Controls.Add(this.label1);
			this.grpSourceFolder.Controls.Add(this.chkIncludeSub);
			this.grpSourceFolder.Controls.Add(this.txtSourceFolder);
			this.grpSourceFolder.Controls.Add(this.btnSourceFolder);
			this.grpSourceFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.grpSourceFolder.Location = new System.Drawing.Point(8, 72);
			this.grpSourceFolder.Name = "grpSourceFolder";
			this.grpSourceFolder.Size = new System.Drawing.Size(544, 80);
			this.grpSourceFolder.TabIndex = 3;
			this.grpSourceFolder.TabStop = false;
			this.grpSourceFolder.Text = "Source folder";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(472, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Insert source folder name in the text box or click browse to select it from your " +
				"file system.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkIncludeSub
			// 
			this.chkIncludeSub.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkIncludeSub.Location = new System.Drawing.Point(16, 56);
			this.chkIncludeSub.Name = "chkIncludeSub";
			this.chkIncludeSub.Size = new System.Drawing.Size(328, 20);
			this.chkIncludeSub.TabIndex = 6;
			this.chkIncludeSub.Text = "Include subfolders from selected folder";
			// 
			// grpDestinationFolder
			// 
			this.grpDestinationFolder.Controls.Add(this.lblDestinationDesc);
			this.grpDestinationFolder.Controls.Add(this.txtDestinationFolder);
			this.grpDestinationFolder.Controls.Add(this.btnDestinationFolder);
			this.grpDestinationFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.grpDestinationFolder.Location = new System.Drawing.Point(8, 152);
			this.grpDestinationFolder.Name = "grpDestinationFolder";
			this.grpDestinationFolder.Size = new System.Drawing.Size(544, 64);
			this.grpDestinationFolder.TabIndex = 7;
			this.grpDestinationFolder.TabStop = false;
			this.grpDestinationFolder.Text = "Destination folder";
			// 
			// lblDestinationDesc
			// 
			this.lblDestinationDesc.Location = new System.Drawing.Point(16, 40);
			this.lblDestinationDesc.Name = "lblDestinationDesc";
			this.lblDestinationDesc.Size = new System.Drawing.Size(488, 16);
			this.lblDestinationDesc.TabIndex = 7;
			this.lblDestinationDesc.Text = "Insert destination folder name in the text box or click browse to select it from" +
				" your file system.";
			this.lblDestinationDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDestinationFolder
			// 
			this.txtDestinationFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.txtDestinationFolder.Location = new System.Drawing.Point(16, 16);
			this.txtDestinationFolder.Name = "txtDestinationFolder";
			this.txtDestinationFolder.Size = new System.Drawing.Size(440, 20);
			this.txtDestinationFolder.TabIndex = 8;
			this.txtDestinationFolder.Text = "";
			// 
			// btnCancelFileBackup
			// 
			this.btnCancelFileBackup.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelFileBackup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancelFileBackup.Location = new System.Drawing.Point(472, 384);
			this.btnCancelFileBackup.Name = "btnCancelFileBackup";
			this.btnCancelFileBackup.Size = new System.Drawing.Size(75, 24);
			this.btnCancelFileBackup.TabIndex = 17;
			this.btnCancelFileBackup.Text = "Cancel";
			// 
			// btnOKFileBackup
			// 
			this.btnOKFileBackup.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOKFileBackup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOKFileBackup.Location = new System.Drawing.Point(392, 384);
			this.btnOKFileBackup.Name = "btnOKFileBackup";
			this.btnOKFileBackup.Size = new System.Drawing.Size(75, 24);
			this.btnOKFileBackup.TabIndex = 16;
			this.btnOKFileBackup.Text = "OK";
			// 
			// tbNameFileBackup
			// 
			this.tbNameFileBackup.Location = new System.Drawing.Point(96, 16);
			this.tbNameFileBackup.Name = "tbNameFileBackup";
			this.tbNameFileBackup.Size = new System.Drawing.Size(440, 20);
			this.tbNameFileBackup.TabIndex = 1;
			this.tbNameFileBackup.Text = "New File Backup";
			// 
			// lNameFileBackup
			// 
			this.lNameFileBackup.Location = new System.Drawing.Point(16, 16);
			this.lNameFileBackup.Name = "lNameFileBackup";
			this.lNameFileBackup.Size = new System.Drawing.Size(80, 23);
			this.lNameFileBackup.TabIndex = 6;
			this.lNameFileBackup.Text = "Backup name";
			this.lNameFileBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkIncremental
			// 
			this.chkIncremental.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkIncremental.Location = new System.Drawing.Point(448, 40);
			this.chkIncremental.Name = "chkIncremental";
			this.chkIncremental.Size = new System.Drawing.Size(88, 24);
			this.chkIncremental.TabIndex = 13;
			this.chkIncremental.Text = "Incremental compression use when you want to include only changed files";
			this.chkIncremental.Visible = false;
			// 
			// chkZip
			// 
			this.chkZip.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkZip.Location = new System.Drawing.Point(16, 40);
			this.chkZip.Name = "chkZip";
			this.chkZip.Size = new System.Drawing.Size(464, 24);
			this.chkZip.TabIndex = 2;
			this.chkZip.Text = "Compress files from selected folders when backup is executed using ZIP comppressi" +
				"on";
			// 
			// grpFileBackup
			// 
			this.grpFileBackup.Controls.Add(this.chkIncremental);
			this.grpFileBackup.Controls.Add(this.chkZip);
			this.grpFileBackup.Controls.Add(this.tbNameFileBackup);
			this.grpFileBackup.Controls.Add(this.lNameFileBackup);
			this.grpFileBackup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.grpFileBackup.Location = new System.Drawing.Point(8, 0);
			this.grpFileBackup.Name = "grpFileBackup";
			this.grpFileBackup.Size = new System.Drawing.Size(544, 72);
			this.grpFileBackup.TabIndex = 0;
			this.grpFileBackup.TabStop = false;
			this.grpFileBackup.Text = "Backup";
			// 
			// grpSchedule
			// 
			this.grpSchedule.Controls.Add(this.btnEditSchedule);
			this.grpSchedule.Controls.Add(this.btnNewSchedule);
			this.grpSchedule.Controls.Add(this.lblScheduleDesc);
			this.grpSchedule.Controls.Add(this.cmbSchedule);
			this.grpSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.grpSchedule.Location = new System.Drawing.Point(8, 216);
			this.grpSchedule.Name = "grpSchedule";
			this.grpSchedule.Size = new System.Drawing.Size(544, 80);
			this.grpSchedule.TabIndex = 10;
			this.grpSchedule.TabStop = false;
			this.grpSchedule.Text = "Schedule";
			// 
			// btnEditSchedule
			// 
			this.btnEditSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnEditSchedule.Location = new System.Drawing.Point(360, 44);
			this.btnEditSchedule.Name = "btnEditSchedule";
			this.btnEditSchedule.Size = new System.Drawing.Size(80, 24);
			this.btnEditSchedule.TabIndex = 12;
			this.btnEditSchedule.Text = "Edit Schedule";
			this.btnEditSchedule.Click += new System.EventHandler(this.btnEditSchedule_Click);
			// 
			// btnNewSchedule
			// 
			this.btnNewSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNewSchedule.Location = new System.Drawing.Point(448, 44);
			this.btnNewSchedule.Name = "btnNewSchedule";
			this.btnNewSchedule.Size = new System.Drawing.Size(88, 24);
			this.btnNewSchedule.TabIndex = 13;
			this.btnNewSchedule.Text = "New Schedule";
			this.btnNewSchedule.Click += new System.EventHandler(this.btnNewSchedule_Click);
			// 
			// lblScheduleDesc
			// 
			this.lblScheduleDesc.Location = new System.Drawing.Point(16, 48);
			this.lblScheduleDesc.Name = "lblScheduleDesc";
			this.lblScheduleDesc.Size = new System.Drawing.Size(336, 24);
			this.lblScheduleDesc.TabIndex = 8;
			this.lblScheduleDesc.Text = "Select schedule from the list or create new schedule when this backup is going to" +
				" be performed";
			this.lblScheduleDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbSchedule
			// 
			this.cmbSchedule.DataSource = this.dsCombo.SchedulesCombo;
			this.cmbSchedule.DisplayMember = "Text";
			this.cmbSchedule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSchedule.Location = new System.Drawing.Point(16, 16);
			this.cmbSchedule.Name = "cmbSchedule";
			this.cmbSchedule.Size = new System.Drawing.Size(520, 21);
			this.cmbSchedule.TabIndex = 11;
			this.cmbSchedule.ValueMember = "Value";
			// 
			// dsCombo
			// 
			this.dsCombo.DataSetName = "ComboSchema";
			this.dsCombo.Locale = new System.Globalization.CultureInfo("mk-MK");
			// 
			// grpFileTypes
			// 
			this.grpFileTypes.Controls.Add(this.btnEditFileType);
			this.grpFileTypes.Controls.Add(this.btnNewFileType);
			this.grpFileTypes.Controls.Add(this.lblFileTypesDesc);
			this.grpFileTypes.Controls.Add(this.icmbFileTypes);
			this.grpFileTypes.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.grpFileTypes.Location = new System.Drawing.Point(8, 296);
			this.grpFileTypes.Name = "grpFileTypes";
			this.grpFileTypes.Size = new System.Drawing.Size(544, 80);
			this.grpFileTypes.TabIndex = 13;
			this.grpFileTypes.TabStop = false;
			this.grpFileTypes.Text = "File types";
			// 
			// btnEditFileType
			// 
			this.btnEditFileType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnEditFileType.Location = new System.Drawing.Point(360, 46);
			this.btnEditFileType.Name = "btnEditFileType";
			this.btnEditFileType.Size = new System.Drawing.Size(80, 24);
			this.btnEditFileType.TabIndex = 15;
			this.btnEditFileType.Text = "Edit File Type";
			this.btnEditFileType.Click += new System.EventHandler(this.btnEditFileType_Click);
			// 
			// btnNewFileType
			// 
			this.btnNewFileType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNewFileType.Location = new System.Drawing.Point(448, 46);
			this.btnNewFileType.Name = "btnNewFileType";
			this.btnNewFileType.Size = new System.Drawing.Size(88, 24);
			this.btnNewFileType.TabIndex = 16;
			this.btnNewFileType.Text = "New File Type";
			this.btnNewFileType.Click += new System.EventHandler(this.btnNewFileType_Click);
			// 
			// lblFileTypesDesc
			// 
			this.lblFileTypesDesc.Location = new System.Drawing.Point(16, 48);
			this.lblFileTypesDesc.Name = "lblFileTypesDesc";
			this.lblFileTypesDesc.Size = new System.Drawing.Size(336, 24);
			this.lblFileTypesDesc.TabIndex = 8;
			this.lblFileTypesDesc.Text = "Select file types from the list or define new file type to be included in this ba" +
				"ckup";
			this.lblFileTypesDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// icmbFileTypes
			// 
			this.icmbFileTypes.DataSource = this.dsCombo.FileTypeCombo;
			this.icmbFileTypes.DisplayMember = "Text";
			this.icmbFileTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.icmbFileTypes.ImageIndexMember = "ImageIndex";
			this.icmbFileTypes.ImageList = null;
			this.icmbFileTypes.Location = new System.Drawing.Point(16, 16);
			this.icmbFileTypes.Name = "icmbFileTypes";
			this.icmbFileTypes.Size = new System.Drawing.Size(520, 21);
			this.icmbFileTypes.TabIndex = 14;
			this.icmbFileTypes.ValueMember = "Value";
			// 
			// frmFileBackup
			// 
			this.AcceptButton = this.btnOKFileBackup;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelFileBackup;
			this.ClientSize = new System.Drawing.Size(562, 416);
			this.Controls.Add(this.grpFileTypes);
			this.Controls.Add(this.grpSchedule);
			this.Controls.Add(this.grpSourceFolder);
			this.Controls.Add(this.grpFileBackup);
			this.Controls.Add(this.grpDestinationFolder);
			this.Controls.Add(this.btnOKFileBackup);
			this.Controls.Add(this.btnCancelFileBackup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			base.Name = "frmFileBackup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File Backup";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFileBackup_Closing);
			this.Load += new System.EventHandler(this.frmFileBackup_Load);
			this.grpSourceFolder.ResumeLayout(false);
			this.grpDestinationFolder.ResumeLayout(false);
			this.grpFileBackup.ResumeLayout(false);
			this.grpSchedule.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsCombo)).EndInit();
			this.grpFileTypes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmFileBackup_Load(object sender, System.EventArgs e)
		{
			 // Selecting all of the default "New File Backup" lets the user's first keystroke
			 // replace it.
			 tbNameFileBackup.Select();
			 tbNameFileBackup.SelectAll();
		}

		/// <summary>
		/// Forwards to the private OnFormClosing, so the checks run for every close, including the
		/// OK button, the Cancel button and the window's close box.
		/// </summary>
		private void frmFileBackup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OnFormClosing(e);
		}

		/// <summary>
		/// Checks run only when closing with OK; Cancel closes without them. The first failing
		/// check shows its message and sets e.Cancel, which keeps the dialog open.
		/// </summary>
		private void OnFormClosing( CancelEventArgs e )
		{
			// The OK button sets DialogResult before the form closes, so this is how an OK close
			// is told apart from the others.
			if (this.DialogResult == DialogResult.OK) 
			{
					
				// The checks run in a fixed order: name, then source, then destination, and only
				// the first failure is reported. For example, a 151-character name fails here,
				// while a 150-character one passes.
				if (Name.Length > 150)
				{
					MessageBox.Show("File Backup Name is too long, it should be 150 characters long.","Very long text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (Name.Trim().Length == 0)
				{
					MessageBox.Show("File Backup Name cannot be empty.","Empty field!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (WhiteSpace(Name))
				{
					MessageBox.Show("File Backup Name cannot contain white space before first word and after last word.","Wrong text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if ( WrongText(Name) )
				{
					MessageBox.Show("File Backup Name cannot contain any of the following characters : / \\ ? < > \" ; : | * ","Wrong text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}					
				else if (Source.Length > 200)
				{
					MessageBox.Show("Source Folder Name is too long, it should be 150 characters long.","Very long text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (Source.Trim().Length == 0)
				{
					MessageBox.Show("Source Folder Name cannot be empty.","Empty field!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if ( WhiteSpace(Source) )
				{
					MessageBox.Show("Source Folder Name cannot contain white space before first word and after last word.","Wrong text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (!Directory.Exists(Source))
				{
					MessageBox.Show("Source Folder Does Not Exist. Check if source folder name is correct written and there are not empty spaces at the begining and at the end of the Destination Folder Name.","Directory Not Exist!",MessageBoxButtons.OK, MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (Destination.Length > 200)
				{
					MessageBox.Show("Destination Folder Name is too long, it should be 150 characters long.","Very long text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (Destination.Trim().Length == 0)
				{
					MessageBox.Show("Destination Folder Name cannot be empty.","Empty field!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if ( WhiteSpace(Destination) )
				{
					MessageBox.Show("Destination Folder Name cannot contain white space before first word and after last word.","Wrong text!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				else if (!Directory.Exists(Destination))
				{
					MessageBox.Show("Destination Folder Does Not Exist. Check if destination folder name is correct written and there are not empty spaces at the begining and at the end of the Destination Folder Name.","Directory Not Exist!",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);			
					e.Cancel = true;
				}
				
				// This runs whenever OK is pressed, even when a check above cancelled the close.
				if (NewCreated)
					NewCreated = false;

			}				
		}

		/// <summary>
		/// True as soon as any character is in the ForbiddenKey set; for example "a:b" fails on
		/// ':'.
		/// </summary>
		private bool WrongText(string psText)
		{
			bool bWrong = false;

			for (int i = 0;i < psText.Length; i++)
			{
				if (ForbiddenKey(psText[i]) == true)
				{
					bWrong = true; 
					break;
				}

			}

			return bWrong;			
		}		


		/// <summary>
		/// Only the space character counts; tabs and other whitespace are not trimmed. Example: " a
		/// b " is 5 long and 3 after trimming, so it returns true, while "a b" returns false.
		/// </summary>
		private bool WhiteSpace(string psText)
		{
			bool bWhite = false;
			char []whiteSpace;
			int iBeforeTrim,iAfterTrim;

			whiteSpace =new char[]{' '};
					
		    iBeforeTrim = psText.Length;
			// Passing an explicit array limits trimming to the space character; the default Trim
			// would also strip tabs and newlines.
			iAfterTrim = psText.TrimStart(whiteSpace).TrimEnd(whiteSpace).Length ;

			if (iBeforeTrim != iAfterTrim)
				bWhite = true;

			return bWhite;			
		}
		
		/// <summary>
		/// Linear scan over the ten characters listed in the error message shown for WrongText;
		/// returns on the first match.
		/// </summary>
		private bool ForbiddenKey(char psChar)
		{
			bool bForbidden = false;
			char []key;

			key = new char [10]{'/' , '\\', '?' , '<' , '>' , '\"', ';' , ':' , '|', '*' };
			for (int i=0; i < key.Length ; i++)
				if (psChar == key[i])
				{
					bForbidden = true; 
					break;
				}
					
			return bForbidden;
		}

		private void btnNewFileType_Click(object sender, System.EventArgs e)
		{
			if (NewFileType != null)
			{
                // A returned type marked Deleted was discarded by the user, so the combo is left
                // unchanged.
                FileType oFileType = NewFileType();

                if (oFileType.Deleted == false)
                {
                    // The new type is registered with the file types form before this combo is
                    // rebuilt.
                    frmFileTypes.Singleton.AddFileType(oFileType);
                    // The list is cleared before it is refilled so the "All file types"
                    // placeholder stays first and no rows are duplicated.
                    ClearFileTypes();
                    FileTypeToCombo();
                    // Selection goes through Singleton, which is this same form as long as only
                    // one instance has been built.
                    Singleton.SetFileType(oFileType);
                }
			}
		}

		/// <summary>
		/// Only opens the schedules form modally; this handler does not rebuild the schedule combo.
		/// </summary>
		private void btnNewSchedule_Click(object sender, System.EventArgs e)
		{
			frmSchedulesToolbar.Singleton.ShowDialog();
		}

		private void btnEditSchedule_Click(object sender, System.EventArgs e)
		{
			if (EditSchedule != null)
			{
				// The ID is read before ClearSchedules, which rebinds the combo and loses the
				// current selection; SetSchedule restores it after the refill.
				int iScheduleID = (int)cmbSchedule.SelectedValue;

				// -1 is the "No schedule" row added by ClearSchedules.
				if (iScheduleID != -1)
				{
					EditSchedule(iScheduleID);
					ClearSchedules();
					frmSchedulesToolbar.Singleton.ScheduleToFileBkpCombo();
					SetSchedule(iScheduleID);
				}
			}

		}

		private void btnEditFileType_Click(object sender, System.EventArgs e)
		{
			if (EditFileTypes != null)
			{
				// Read before ClearFileTypes for the same reason, so the edited type can be
				// selected again once the list is rebuilt.
				int iEditFileTypeID = (int)icmbFileTypes.SelectedValue;

				// -1 is the "All file types" placeholder, which has no file type to edit.
				if (iEditFileTypeID != -1)
				{
					EditFileTypes(iEditFileTypeID);
					ClearFileTypes();
					FileTypeToCombo();
					Singleton.SetFileType(iEditFileTypeID);
				}
			}
		}




	}
}
