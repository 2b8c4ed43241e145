/*
 * Shows an error file's name, date and time in a fixed tool-window dialog, with three labels that
 * the Name, Date and Time properties read and write directly. One shared instance is created
 * lazily through Singleton, and the constructor also stores itself there. The Close button sets
 * DialogResult.OK. The View button calls whatever ViewLog delegate the caller has assigned, so
 * callers set the labels and ViewLog before showing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using static brataVo.lorreTro.syraDex.ulLog.Error;

namespace brataVo.talmeRen.syraDex
{
	public class frmError : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bViewError;
		private System.Windows.Forms.GroupBox grpError;
		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblTimeDesc;
		private System.Windows.Forms.Label lblDateDesc;
		private System.Windows.Forms.Label lblNameDesc;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Hides Form.Name: through a frmError reference this reads and writes the name label's
		/// text, not the control name.
		/// </summary>
		public new string Name
		{
			get{ return(lblName.Text); }
			set{ lblName.Text = value; }
		}
		public string Date
		{
			get{ return(lblDate.Text); }
			set{ lblDate.Text = value; }
		}
		public string Time
		{
			get{ return(lblTime.Text); }
			set{ lblTime.Text = value; }
		}
		/// <summary>
		/// The form is created on first read. The constructor already assigns m_Singleton itself,
		/// so the assignment here stores that same instance.
		/// </summary>
		public static frmError Singleton
		{
			get{ if ( m_Singleton == null ) m_Singleton = new frmError();
				 return(m_Singleton);
			}
		}

		public frmError()
		{
			// Every instance records itself as the singleton, so a second construction trips this
			// assertion in debug builds and, in release, replaces the stored instance.
			System.Diagnostics.Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			InitializeComponent();
		}


		protected override void Dispose(bool disposing)
		{
			if ( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmError));
			this.bViewError = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.grpError = new System.Windows.Forms.GroupBox();
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblTimeDesc = new System.Windows.Forms.Label();
			this.lblDateDesc = new System.Windows.Forms.Label();
			this.lblNameDesc = new System.Windows.Forms.Label();
			this.grpError.SuspendLayout();
			this.SuspendLayout();
			// 
			// bViewError
			// 
			this.bViewError.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bViewError.Location = new System.Drawing.Point(240, 144);
			this.bViewError.Name = "bViewError";
			this.bViewError.TabIndex = 3;
			this.bViewError.Text = "View";
			this.bViewError.Click += new System.EventHandler(this.bViewError_Click);
			// 
			// bOK
			// 
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bOK.Location = new System.Drawing.Point(320, 144);
			this.bOK.Name = "bOK";
			this.bOK.TabIndex = 4;
			this.bOK.Text = "Close";
			// 
			// grpError
			// 
			this.grpError.Controls.Add(this.pbImage);
			this.grpError.Controls.Add(this.lblDate);
			this.grpError.Controls.Add(this.lblTime);
			this.grpError.Controls.Add(this.lblName);
			this.grpError.Controls.Add(this.lblTimeDesc);
			this.grpError.Controls.Add(this.lblDateDesc);
			this.grpError.Controls.Add(this.lblNameDesc);
			this.grpError.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpError.Location = new System.Drawing.Point(13, 8);
			this.grpError.Name = "grpError";
			this.grpError.Size = new System.Drawing.Size(384, 128);
			this.grpError.TabIndex = 2;
			this.grpError.TabStop = false;
			this.grpError.Text = "Error file properties";
			// 
			// pbImage
			// 
			this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
			this.pbImage.Location = new System.Drawing.Point(24, 24);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(24, 24);
			this.pbImage.TabIndex = 8;
			this.pbImage.TabStop = false;
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(64, 072);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(264, 24);
			this.lblDate.TabIndex = 3;
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTime
			// 
			this.lblTime.Location = new System.Drawing.Point(64, 096);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(264, 24);
			this.lblTime.TabIndex = 2;
			this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(64, 048);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(264, 24);
			this.lblName.TabIndex = 0;
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTimeDesc
			// 
			this.lblTimeDesc.Location = new System.Drawing.Point(24, 96);
			this.lblTimeDesc.Name = "lblTimeDesc";
			this.lblTimeDesc.Size = new System.Drawing.Size(48, 24);
			this.lblTimeDesc.TabIndex = 7;
			this.lblTimeDesc.Text = "Time : ";
			this.lblTimeDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateDesc
			// 
			this.lblDateDesc.Location = new System.Drawing.Point(24, 072);
			this.lblDateDesc.Name = "lblDateDesc";
			this.lblDateDesc.Size = new System.Drawing.Size(48, 24);
			this.lblDateDesc.TabIndex = 6;
			this.lblDateDesc.Text = "Date : ";
			this.lblDateDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNameDesc
			// 
			this.lblNameDesc.Location = new System.Drawing.Point(24, 048);
			this.lblNameDesc.Name = "lblNameDesc";
			this.lblNameDesc.Size = new System.Drawing.Size(48, 24);
			this.lblNameDesc.TabIndex = 4;
			this.lblNameDesc.Text = "Name : ";
			this.lblNameDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmError
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(410, 176);
			this.Controls.Add(this.bViewError);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.grpError);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "frmError";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error File Properties";
			this.grpError.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private static frmError m_Singleton = null;
		/// <summary>
		/// The callback run by the View button, assigned by the caller and shaped by delViewLog.
		/// </summary>
		public delViewLog ViewLog = null;
		
		private void bViewError_Click(object sender, System.EventArgs e)
		{
			// With no handler set, the View button does nothing.
			if ( ViewLog != null ) ViewLog();
		}
	}
}
