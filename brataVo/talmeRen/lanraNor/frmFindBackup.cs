/*
 * A search page used as a lazily created singleton. Find passes the picked date as eight digits
 * (year, month and day), the search text and the search mode to onFindBackup. Clicking a selected
 * CD calls onCDViewClick. The result controls are public so that outside code can fill them.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using brataVo.lorreTro.syraDex;

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Page that searches the CD bank for a backup by its date and a file name or a user, lists
	/// the CDs holding it and shows a CD's folder structure.
	/// </summary>
	public class frmFindBackup : brataVo.lorreTro.ComponentForm
	{
		#region Members
		private System.ComponentModel.IContainer components;
		private GLabel lblFindBackupDescription;
		private System.Windows.Forms.Panel pnlFindBackupDescription;
		private System.Windows.Forms.Panel pnlSearch;
		private System.Windows.Forms.DateTimePicker dtpBackupDate;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.RadioButton rbFileName;
		private System.Windows.Forms.RadioButton rbUser;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.ImageList m_ilCds;
		public System.Windows.Forms.ListView lwCdsLIst;
		public System.Windows.Forms.TreeView tvCdStructure;
		public System.Windows.Forms.Label lFindBackupResult;
		public System.Windows.Forms.PictureBox pbFindBackupFalse;
		public System.Windows.Forms.PictureBox pbFindBackupTrue;

		/// <summary>True to search by file name, false by user or database.</summary>
		public bool m_SearchByFileName = true;
		#endregion

		#region Singleton
		static private frmFindBackup m_Singleton = null;
		static public frmFindBackup Singleton
		{
			get
			{
				if (m_Singleton == null)
					m_Singleton = new frmFindBackup();
				return m_Singleton;
			}
		}
		#endregion

		public FindBackup.delOnFindBackup onFindBackup = null;
		public FindBackup.delOnCdViewClick onCDViewClick = null;

		public frmFindBackup()
		{
			// As in the other pages, the constructor makes itself the singleton, and Debug.Assert
			// flags a second instance in debug builds.
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			InitializeComponent();
			// Blank placeholder pictures for the CD icon and the two result marks.
			m_ilCds.Images.Add(new Bitmap(16, 16));
			pbFindBackupFalse.Image = new Bitmap(24, 24);
			pbFindBackupTrue.Image = new Bitmap(24, 24);
		}

		#region Events
		private void rbSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons share this handler, and it fires for each one whose state
			// changes. Reading rbFileName gives the same result whichever one fired.
			m_SearchByFileName = rbFileName.Checked;
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			// Only the date part of the picker is sent. The search text is passed as typed, even
			// when it is empty.
			if (onFindBackup != null)
				onFindBackup(dtpBackupDate.Value.ToString("yyyyMMdd"), txtSearch.Text, m_SearchByFileName);
		}

		private void lwCdsLIst_Click(object sender, System.EventArgs e)
		{
			// Clicks that leave nothing selected are ignored. MultiSelect is false, so at most one
			// CD is selected.
			if (lwCdsLIst.SelectedItems.Count > 0 && onCDViewClick != null)
				onCDViewClick();
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new ImportBackup editor.
			new ImportBackup().ShowEditor();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlFindBackupDescription = new System.Windows.Forms.Panel();
			this.lblFindBackupDescription = new Crownwood.Magic.Controls.GLabel(this.components);
			this.pnlSearch = new System.Windows.Forms.Panel();
			this.dtpBackupDate = new System.Windows.Forms.DateTimePicker();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.rbFileName = new System.Windows.Forms.RadioButton();
			this.rbUser = new System.Windows.Forms.RadioButton();
			this.btnFind = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.pbFindBackupFalse = new System.Windows.Forms.PictureBox();
			this.pbFindBackupTrue = new System.Windows.Forms.PictureBox();
			this.lFindBackupResult = new System.Windows.Forms.Label();
			this.m_ilCds = new System.Windows.Forms.ImageList(this.components);
			this.lwCdsLIst = new System.Windows.Forms.ListView();
			this.tvCdStructure = new System.Windows.Forms.TreeView();
			this.pnlFindBackupDescription.SuspendLayout();
			this.pnlSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlFindBackupDescription
			// 
			this.pnlFindBackupDescription.Controls.Add(this.lblFindBackupDescription);
			this.pnlFindBackupDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFindBackupDescription.Name = "pnlFindBackupDescription";
			this.pnlFindBackupDescription.Size = new System.Drawing.Size(504, 32);
			// 
			// lblFindBackupDescription
			// 
			this.lblFindBackupDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblFindBackupDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblFindBackupDescription.EndColor = System.Drawing.SystemColors.Control;
			this.lblFindBackupDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.lblFindBackupDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblFindBackupDescription.Name = "lblFindBackupDescription";
			this.lblFindBackupDescription.Text = "Find Backup";
			this.lblFindBackupDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlSearch
			// 
			this.pnlSearch.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.dtpBackupDate, this.txtSearch, this.rbFileName, this.rbUser, this.btnFind,
				this.btnImport, this.pbFindBackupFalse, this.pbFindBackupTrue, this.lFindBackupResult});
			this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSearch.Name = "pnlSearch";
			this.pnlSearch.Size = new System.Drawing.Size(504, 112);
			// 
			// dtpBackupDate
			// 
			this.dtpBackupDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpBackupDate.Location = new System.Drawing.Point(8, 8);
			this.dtpBackupDate.Name = "dtpBackupDate";
			this.dtpBackupDate.Size = new System.Drawing.Size(112, 20);
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(128, 8);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(224, 20);
			// 
			// rbFileName
			// 
			this.rbFileName.Checked = true;
			this.rbFileName.Location = new System.Drawing.Point(128, 32);
			this.rbFileName.Name = "rbFileName";
			this.rbFileName.Size = new System.Drawing.Size(104, 24);
			this.rbFileName.Text = "By file name";
			this.rbFileName.CheckedChanged += new System.EventHandler(this.rbSearch_CheckedChanged);
			// 
			// rbUser
			// 
			this.rbUser.Location = new System.Drawing.Point(232, 32);
			this.rbUser.Name = "rbUser";
			this.rbUser.Size = new System.Drawing.Size(136, 24);
			this.rbUser.Text = "By user or database";
			this.rbUser.CheckedChanged += new System.EventHandler(this.rbSearch_CheckedChanged);
			// 
			// btnFind
			// 
			this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnFind.Location = new System.Drawing.Point(368, 6);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(72, 24);
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// btnImport
			// 
			this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnImport.Location = new System.Drawing.Point(368, 34);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(72, 24);
			this.btnImport.Text = "Import";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// pbFindBackupFalse
			// 
			this.pbFindBackupFalse.Location = new System.Drawing.Point(8, 72);
			this.pbFindBackupFalse.Name = "pbFindBackupFalse";
			this.pbFindBackupFalse.Size = new System.Drawing.Size(24, 24);
			this.pbFindBackupFalse.Visible = false;
			// 
			// pbFindBackupTrue
			// 
			this.pbFindBackupTrue.Location = new System.Drawing.Point(8, 72);
			this.pbFindBackupTrue.Name = "pbFindBackupTrue";
			this.pbFindBackupTrue.Size = new System.Drawing.Size(24, 24);
			this.pbFindBackupTrue.Visible = false;
			// 
			// lFindBackupResult
			// 
			this.lFindBackupResult.Location = new System.Drawing.Point(40, 72);
			this.lFindBackupResult.Name = "lFindBackupResult";
			this.lFindBackupResult.Size = new System.Drawing.Size(456, 24);
			this.lFindBackupResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lFindBackupResult.Visible = false;
			// 
			// lwCdsLIst
			// 
			this.lwCdsLIst.Dock = System.Windows.Forms.DockStyle.Left;
			this.lwCdsLIst.MultiSelect = false;
			this.lwCdsLIst.Name = "lwCdsLIst";
			this.lwCdsLIst.Size = new System.Drawing.Size(144, 322);
			this.lwCdsLIst.SmallImageList = this.m_ilCds;
			this.lwCdsLIst.View = System.Windows.Forms.View.List;
			this.lwCdsLIst.Click += new System.EventHandler(this.lwCdsLIst_Click);
			// 
			// tvCdStructure
			// 
			this.tvCdStructure.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvCdStructure.Name = "tvCdStructure";
			// 
			// frmFindBackup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 466);
			this.Controls.Add(this.tvCdStructure);
			this.Controls.Add(this.lwCdsLIst);
			this.Controls.Add(this.pnlSearch);
			this.Controls.Add(this.pnlFindBackupDescription);
			this.Name = "frmFindBackup";
			this.Text = "frmFindBackup";
			this.pnlFindBackupDescription.ResumeLayout(false);
			this.pnlSearch.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
