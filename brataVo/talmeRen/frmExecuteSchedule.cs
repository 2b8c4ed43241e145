/*
 * Small tool window showing scheduled-backup progress: two progress bars take fractions from 0 to
 * 1 and a label names the current backup. Each time it becomes visible it moves to the lower right
 * of the primary screen. One instance is kept through Singleton and rebuilt once it has been
 * disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brataVo.talmeRen
{
	public class frmExecuteSchedule : System.Windows.Forms.Form
	{
    private static frmExecuteSchedule m_Singleton = null;

    public static frmExecuteSchedule Singleton
    {
      get
      {
        // Closing the window disposes it, so a disposed instance is replaced by a new one.
        if (m_Singleton == null || m_Singleton.IsDisposed)
          m_Singleton = new frmExecuteSchedule();
        return m_Singleton;
      }
    }

    /// <summary>
    /// The fraction is scaled by 100 onto the bar's default 0-100 range: 0.375 gives
    /// Convert.ToInt32(37.5) = 38, read back as 0.38. Values outside 0 to 1 fall outside that range
    /// and the bar rejects them.
    /// </summary>
    public double BackupProgress
    {
      set
      {
        pbBackups.Value = Convert.ToInt32 (value * 100);
      }
      get
      {
        return((double)pbBackups.Value / 100);
      }
    }

    public double BackupDetailProgress
    {
      set
      {
        pbFiles.Value = Convert.ToInt32 (value * 100);
      }
      get
      {
        return((double)pbFiles.Value / 100);
      }
    }

    public string CurrentBackup
    {
      set
      {
        lBackup.Text = value;
      }
      get
      {
        return( lBackup.Text);
      }
    }

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ProgressBar pbBackups;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lBackup;
		private System.Windows.Forms.ProgressBar pbFiles;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmExecuteSchedule()
		{
      System.Diagnostics.Debug.Assert(m_Singleton == null);
      // Self-registration makes the form built in frmBackupManage's Load the one Singleton hands
      // out.
      m_Singleton = this;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.pbBackups = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lBackup = new System.Windows.Forms.Label();
			this.pbFiles = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// pbBackups
			// 
			this.pbBackups.Location = new System.Drawing.Point(8, 72);
			this.pbBackups.Name = "pbBackups";
			this.pbBackups.Size = new System.Drawing.Size(216, 16);
			this.pbBackups.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Current backup progress:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Overall backup progress:";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Executing backup:";
			// 
			// lBackup
			// 
			this.lBackup.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lBackup.Location = new System.Drawing.Point(112, 8);
			this.lBackup.Name = "lBackup";
			this.lBackup.Size = new System.Drawing.Size(104, 14);
			this.lBackup.TabIndex = 4;
			// 
			// pbFiles
			// 
			this.pbFiles.Location = new System.Drawing.Point(8, 40);
			this.pbFiles.Name = "pbFiles";
			this.pbFiles.Size = new System.Drawing.Size(216, 16);
			this.pbFiles.TabIndex = 5;
			// 
			// frmExecuteSchedule
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(234, 96);
			this.Controls.Add(this.pbFiles);
			this.Controls.Add(this.pbBackups);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lBackup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExecuteSchedule";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Executing backup";
			this.VisibleChanged += new System.EventHandler(this.frmExecuteSchedule_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmExecuteSchedule_VisibleChanged(object sender, System.EventArgs e)
		{
			// Places the window 5 pixels in from the right edge and 65 above the bottom; on a
			// 1920x1080 screen a 240x120 window lands at (1675, 895).
			if (this.Visible)
				this.Location = new Point (
					Screen.PrimaryScreen.Bounds.Right - this.Size.Width - 5, 
					Screen.PrimaryScreen.Bounds.Bottom - this.Size.Height - 65); 
		}
	}
}
