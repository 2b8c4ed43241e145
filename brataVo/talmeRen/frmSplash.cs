using System.Drawing;
using System.Windows.Forms;

namespace brataVo.talmeRen
{
	/// <summary>
	/// The splash window shown while the program loads, with the status BackupSolution reports.
	/// Its static methods do nothing when no splash is shown, and may be called from any thread.
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form
	{
		private static frmSplash m_Splash = null;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblStatus;

		public frmSplash()
		{
			InitializeComponent();
		}

		public static void ShowSplashScreen()
		{
			m_Splash = new frmSplash();
			m_Splash.Show();
			Application.DoEvents();
			// Closed at the latest once the message loop first waits, when no BackupSolution was
			// built (an expired trial shows its message instead).
			Application.Idle += CloseOnIdle;
		}

		private static void CloseOnIdle(object sender, System.EventArgs e)
		{
			// A modal message box disables the splash, and a disabled form does not close under
			// Mono: wait for the first idle after the box.
			if (m_Splash != null && !m_Splash.Enabled) return;
			Application.Idle -= CloseOnIdle;
			CloseForm();
		}

		public static void SetStatus(string psStatus)
		{
			frmSplash fSplash = m_Splash;
			if (fSplash == null) return;
			if (fSplash.InvokeRequired)
				fSplash.BeginInvoke(new MethodInvoker(delegate { SetStatus(psStatus); }));
			else
			{
				fSplash.lblStatus.Text = psStatus;
				fSplash.lblStatus.Refresh();
			}
		}

		public static void CloseForm()
		{
			frmSplash fSplash = m_Splash;
			if (fSplash == null) return;
			m_Splash = null;
			if (fSplash.InvokeRequired)
				fSplash.BeginInvoke(new MethodInvoker(fSplash.Close));
			else
				fSplash.Close();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
			this.lblTitle.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblTitle.Location = new System.Drawing.Point(16, 24);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(328, 40);
			this.lblTitle.Text = "brataVos Manager";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(16, 80);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(328, 24);
			this.lblStatus.Text = "Loading";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmSplash
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(360, 120);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "brataVos Manager";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
