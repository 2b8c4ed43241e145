/*
 * A page that shows a run's backups, progress and transfer counts, used as a lazily created
 * singleton. Outside code drives it through setters and methods, and each change to a control goes
 * through OnUI. OnUI posts the change with BeginInvoke when called off the UI thread, so the
 * caller does not wait and posted updates run in the order they were sent. Button clicks and
 * OnShow are passed on to the delegate fields, which outside code assigns.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using brataVo.lorreTro.syraDex;

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Page that runs the checked backups now. Execute drives it from its worker thread, so every
	/// setter hands its work to the UI thread.
	/// </summary>
	public class frmExecute : brataVo.lorreTro.ComponentForm
	{
		#region Members
		private System.ComponentModel.IContainer components;
		private GLabel lblExecuteDescription;
		private System.Windows.Forms.Panel pnlExecuteDescription;
		private System.Windows.Forms.ListView lvBackups;
		private System.Windows.Forms.Panel pnlProgress;
		private System.Windows.Forms.Button btnExecute;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblCurrentBackup;
		private System.Windows.Forms.Label lblCurrentDetail;
		private System.Windows.Forms.ProgressBar pbBackup;
		private System.Windows.Forms.ProgressBar pbDetail;
		private System.Windows.Forms.Label lblBytes;
		private System.Windows.Forms.Label lblFiles;
		private System.Windows.Forms.Label lblCompress;

		/// <summary>
		/// The backing fields hold the last value set, so the getters return it at once even while
		/// the control update is still queued.
		/// </summary>
		private double m_dBackupProgress = 0;
		private double m_dBackupDetailProgress = 0;
		private string m_sCurrentBackup = "";
		private string m_sCurrentDetail = "";
		private long m_lSourceBytes = 0;
		private long m_lDestBytes = 0;
		private long m_lSourceFiles = 0;
		private long m_lDestFiles = 0;
		#endregion

		#region Singleton
		static private frmExecute m_Singleton = null;
		/// <summary>
		/// The first read creates the page. The constructor also registers itself, so a page built
		/// with new becomes the singleton too, and Debug.Assert flags a second one in debug builds.
		/// </summary>
		static public frmExecute Singleton
		{
			get
			{
				if (m_Singleton == null)
					m_Singleton = new frmExecute();
				return m_Singleton;
			}
		}
		#endregion

		/// <summary>
		/// Any of these left null makes the matching click or show do nothing.
		/// </summary>
		public Execute.delExecuteClick ExecuteClick = null;
		public Execute.delCancelClick CancelClick = null;
		public Execute.OnShowEventHandler Showing = null;

		public frmExecute()
		{
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			InitializeComponent();
			// The columns are added in code after InitializeComponent, with widths in pixels.
			// Items given to AddBackup fill them in order: name, source, destination.
			this.lvBackups.Columns.Add("Name", 120, HorizontalAlignment.Left);
			this.lvBackups.Columns.Add("Source", 180, HorizontalAlignment.Left);
			this.lvBackups.Columns.Add("Destination", 180, HorizontalAlignment.Left);
		}

		/// <summary>Runs the update on the UI thread.</summary>
		private void OnUI(MethodInvoker pmiUpdate)
		{
			// BeginInvoke queues the update and returns, so the worker goes on without waiting for
			// the UI.
			if (InvokeRequired)
				BeginInvoke(pmiUpdate);
			else
				pmiUpdate();
		}

		#region Properties
		public bool ExecuteButtonEnabled
		{
			set { OnUI(delegate { btnExecute.Enabled = value; }); }
		}

		public bool CancelButtonEnabled
		{
			set { OnUI(delegate { btnCancel.Enabled = value; }); }
		}

		/// <summary>The whole run, a fraction from 0 to 1.</summary>
		public double BackupProgress
		{
			get { return m_dBackupProgress; }
			set
			{
				m_dBackupProgress = value;
				// The fraction is clamped to 0..1 and scaled to the bar's default 0–100 range,
				// with truncation. For example, 0.456 gives 45, 1.3 gives 100 and -0.2 gives 0.
				OnUI(delegate { pbBackup.Value = (int)(System.Math.Min(1, System.Math.Max(0, value)) * 100); });
			}
		}

		/// <summary>The current backup, a fraction from 0 to 1.</summary>
		public double BackupDetailProgress
		{
			get { return m_dBackupDetailProgress; }
			set
			{
				m_dBackupDetailProgress = value;
				OnUI(delegate { pbDetail.Value = (int)(System.Math.Min(1, System.Math.Max(0, value)) * 100); });
			}
		}

		public string CurrentBackup
		{
			get { return m_sCurrentBackup; }
			set
			{
				m_sCurrentBackup = value;
				// The field changes at once, but the label changes only when the posted update
				// runs.
				OnUI(delegate { lblCurrentBackup.Text = value; });
			}
		}

		public string CurrentDetail
		{
			get { return m_sCurrentDetail; }
			set
			{
				m_sCurrentDetail = value;
				OnUI(delegate { lblCurrentDetail.Text = value; });
			}
		}

		public long BackupSourceBytesTranfered
		{
			// Each of the four transfer setters redraws both labels from all four fields, so
			// setting all four posts four updates.
			set { m_lSourceBytes = value; ShowTransfer(); }
		}

		public long BackupDestBytesTranfered
		{
			set { m_lDestBytes = value; ShowTransfer(); }
		}

		public long BackupSourceFilesTranfered
		{
			set { m_lSourceFiles = value; ShowTransfer(); }
		}

		public long BackupDestFilesTranfered
		{
			set { m_lDestFiles = value; ShowTransfer(); }
		}

		/// <summary>The share saved by compression, a fraction from 0 to 1.</summary>
		public double Compress
		{
			// Unlike the progress values, this one is not clamped. For example, 0.375 shows
			// "Compression: 37.5 %", with the current culture's decimal separator.
			set { OnUI(delegate { lblCompress.Text = "Compression: " + (value * 100).ToString("0.0") + " %"; }); }
		}
		#endregion

		#region Methods
		private void ShowTransfer()
		{
			// The texts are built on the calling thread from the fields as they are now, so the
			// posted update shows this call's values.
			string sBytes = "Bytes: " + frmBurn.FormatBytes(m_lSourceBytes) + " read, " + frmBurn.FormatBytes(m_lDestBytes) + " written";
			string sFiles = "Files: " + m_lSourceFiles + " read, " + m_lDestFiles + " written";
			OnUI(delegate { lblBytes.Text = sBytes; lblFiles.Text = sFiles; });
		}

		public void ExecuteStart()
		{
			// The list is disabled during the run. The bars become visible here and are not hidden
			// again by ExecuteEnd.
			OnUI(delegate { lvBackups.Enabled = false; pbBackup.Visible = pbDetail.Visible = true; });
		}

		public void ExecuteEnd()
		{
			OnUI(delegate { lvBackups.Enabled = true; });
		}

		public void ClearBackups()
		{
			OnUI(delegate { lvBackups.Items.Clear(); });
		}

		/// <summary>
		/// A ListViewItem can belong to only one ListView, so adding an item already in a list
		/// throws ArgumentException.
		/// </summary>
		public void AddBackup(ListViewItem plviBackup)
		{
			OnUI(delegate { lvBackups.Items.Add(plviBackup); });
		}
		#endregion

		#region Events
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			if (ExecuteClick != null) ExecuteClick();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (CancelClick != null) CancelClick();
		}

		/// <summary>
		/// The base handling runs before the Showing delegate.
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();
			if (Showing != null) Showing();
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
			this.pnlExecuteDescription = new System.Windows.Forms.Panel();
			this.lblExecuteDescription = new Crownwood.Magic.Controls.GLabel(this.components);
			this.lvBackups = new System.Windows.Forms.ListView();
			this.pnlProgress = new System.Windows.Forms.Panel();
			this.btnExecute = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblCurrentBackup = new System.Windows.Forms.Label();
			this.lblCurrentDetail = new System.Windows.Forms.Label();
			this.pbBackup = new System.Windows.Forms.ProgressBar();
			this.pbDetail = new System.Windows.Forms.ProgressBar();
			this.lblBytes = new System.Windows.Forms.Label();
			this.lblFiles = new System.Windows.Forms.Label();
			this.lblCompress = new System.Windows.Forms.Label();
			this.pnlExecuteDescription.SuspendLayout();
			this.pnlProgress.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlExecuteDescription
			// 
			this.pnlExecuteDescription.Controls.Add(this.lblExecuteDescription);
			this.pnlExecuteDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlExecuteDescription.Name = "pnlExecuteDescription";
			this.pnlExecuteDescription.Size = new System.Drawing.Size(504, 32);
			// 
			// lblExecuteDescription
			// 
			this.lblExecuteDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblExecuteDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblExecuteDescription.EndColor = System.Drawing.SystemColors.Control;
			this.lblExecuteDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.lblExecuteDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblExecuteDescription.Name = "lblExecuteDescription";
			this.lblExecuteDescription.Text = "Execute";
			this.lblExecuteDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvBackups
			// 
			this.lvBackups.CheckBoxes = true;
			this.lvBackups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBackups.FullRowSelect = true;
			this.lvBackups.GridLines = true;
			this.lvBackups.Name = "lvBackups";
			this.lvBackups.View = System.Windows.Forms.View.Details;
			// 
			// pnlProgress
			// 
			this.pnlProgress.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnExecute, this.btnCancel, this.lblCurrentBackup, this.pbBackup,
				this.lblCurrentDetail, this.pbDetail, this.lblBytes, this.lblFiles, this.lblCompress});
			this.pnlProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlProgress.Name = "pnlProgress";
			this.pnlProgress.Size = new System.Drawing.Size(504, 176);
			// 
			// btnExecute
			// 
			this.btnExecute.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnExecute.Location = new System.Drawing.Point(8, 8);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(88, 24);
			this.btnExecute.Text = "Execute";
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(104, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblCurrentBackup
			// 
			this.lblCurrentBackup.Location = new System.Drawing.Point(8, 40);
			this.lblCurrentBackup.Name = "lblCurrentBackup";
			this.lblCurrentBackup.Size = new System.Drawing.Size(488, 16);
			// 
			// pbBackup
			// 
			this.pbBackup.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.pbBackup.Location = new System.Drawing.Point(8, 56);
			this.pbBackup.Name = "pbBackup";
			this.pbBackup.Size = new System.Drawing.Size(488, 16);
			// 
			// lblCurrentDetail
			// 
			this.lblCurrentDetail.Location = new System.Drawing.Point(8, 80);
			this.lblCurrentDetail.Name = "lblCurrentDetail";
			this.lblCurrentDetail.Size = new System.Drawing.Size(488, 16);
			// 
			// pbDetail
			// 
			this.pbDetail.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.pbDetail.Location = new System.Drawing.Point(8, 96);
			this.pbDetail.Name = "pbDetail";
			this.pbDetail.Size = new System.Drawing.Size(488, 16);
			// 
			// lblBytes
			// 
			this.lblBytes.Location = new System.Drawing.Point(8, 120);
			this.lblBytes.Name = "lblBytes";
			this.lblBytes.Size = new System.Drawing.Size(488, 16);
			// 
			// lblFiles
			// 
			this.lblFiles.Location = new System.Drawing.Point(8, 136);
			this.lblFiles.Name = "lblFiles";
			this.lblFiles.Size = new System.Drawing.Size(488, 16);
			// 
			// lblCompress
			// 
			this.lblCompress.Location = new System.Drawing.Point(8, 152);
			this.lblCompress.Name = "lblCompress";
			this.lblCompress.Size = new System.Drawing.Size(488, 16);
			// 
			// frmExecute
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 466);
			this.Controls.Add(this.lvBackups);
			this.Controls.Add(this.pnlProgress);
			this.Controls.Add(this.pnlExecuteDescription);
			this.Name = "frmExecute";
			this.Text = "frmExecute";
			this.pnlExecuteDescription.ResumeLayout(false);
			this.pnlProgress.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
