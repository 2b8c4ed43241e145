/*
 * A modal dialog that collects a name and one date and time for a one-off schedule. Callers use
 * the shared Singleton instance, fill or read it through DateAndTime and ScheduleName, then check
 * DialogResult. When OK closes it, the Closing handler checks the name and keeps the dialog open
 * until the name passes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brataVo.talmeRen.syraDex.priteRia
{
	public class frmOnceSchedule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpScheduleOnce;
		private System.Windows.Forms.Label lblOnceDate;
		private System.Windows.Forms.DateTimePicker pdtOnceDate;
		private System.Windows.Forms.Button btnOKOnceSchedule;
		private System.Windows.Forms.Button btnCancelOnceSchedule;
		private System.Windows.Forms.Label lblScheduleName;
		private System.Windows.Forms.TextBox tbScheduleName;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Creates the form on first use. The constructor also stores itself in m_Singleton, so a
		/// form built directly with new becomes the shared instance too.
		/// </summary>
		public static frmOnceSchedule Singleton
		{
			get
			{
				if (m_Singleton == null)
					m_Singleton = new frmOnceSchedule();;

				return m_Singleton;
			}
		}

		public DateTime DateAndTime
		{
			get { return pdtOnceDate.Value; }
			set { pdtOnceDate.Value = value; }
		}

		public string ScheduleName
		{
			get { return tbScheduleName.Text; }
			set { tbScheduleName.Text = value; }
		}

		/// <summary>
		/// A caller-owned flag. An OK close resets it to false, even when validation cancels that
		/// close.
		/// </summary>
		public bool NewCreated
		{
			get { return m_bNewCreated; }
			set { m_bNewCreated = value; }
		}

		private System.ComponentModel.Container components = null;
		private bool m_bNewCreated = false;

		public frmOnceSchedule()
		{
			System.Diagnostics.Debug.Assert (m_Singleton == null);
			m_Singleton = this;

			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			this.grpScheduleOnce = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblOnceDate = new System.Windows.Forms.Label();
			this.pdtOnceDate = new System.Windows.Forms.DateTimePicker();
			this.tbScheduleName = new System.Windows.Forms.TextBox();
			this.lblScheduleName = new System.Windows.Forms.Label();
			this.btnOKOnceSchedule = new System.Windows.Forms.Button();
			this.btnCancelOnceSchedule = new System.Windows.Forms.Button();
			this.grpScheduleOnce.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpScheduleOnce
			// 
			this.grpScheduleOnce.Controls.Add(this.label1);
			this.grpScheduleOnce.Controls.Add(this.lblOnceDate);
			this.grpScheduleOnce.Controls.Add(this.pdtOnceDate);
			this.grpScheduleOnce.Controls.Add(this.tbScheduleName);
			this.grpScheduleOnce.Controls.Add(this.lblScheduleName);
			this.grpScheduleOnce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpScheduleOnce.Location = new System.Drawing.Point(13, 16);
			this.grpScheduleOnce.Name = "grpScheduleOnce";
			this.grpScheduleOnce.Size = new System.Drawing.Size(368, 120);
			this.grpScheduleOnce.TabIndex = 27;
			this.grpScheduleOnce.TabStop = false;
			this.grpScheduleOnce.Text = "Once Schedule";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 30);
			this.label1.TabIndex = 44;
			this.label1.Text = "Beckup is performed only once. You need to set up the date and time and name of t" +
				"his schedule.";
			// 
			// lblOnceDate
			// 
			this.lblOnceDate.Location = new System.Drawing.Point(16, 88);
			this.lblOnceDate.Name = "lblOnceDate";
			this.lblOnceDate.Size = new System.Drawing.Size(72, 16);
			this.lblOnceDate.TabIndex = 21;
			this.lblOnceDate.Text = "Time && Date";
			this.lblOnceDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pdtOnceDate
			// 
			this.pdtOnceDate.CustomFormat = "HH:mm:ss dd/MM/yyyy";
			this.pdtOnceDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pdtOnceDate.Location = new System.Drawing.Point(88, 88);
			this.pdtOnceDate.Name = "pdtOnceDate";
			this.pdtOnceDate.ShowUpDown = true;
			this.pdtOnceDate.Size = new System.Drawing.Size(160, 20);
			this.pdtOnceDate.TabIndex = 1;
			// 
			// tbScheduleName
			// 
			this.tbScheduleName.Location = new System.Drawing.Point(88, 56);
			this.tbScheduleName.Name = "tbScheduleName";
			this.tbScheduleName.Size = new System.Drawing.Size(240, 20);
			this.tbScheduleName.TabIndex = 0;
			this.tbScheduleName.Text = "";
			// 
			// lblScheduleName
			// 
			this.lblScheduleName.Location = new System.Drawing.Point(16, 56);
			this.lblScheduleName.Name = "lblScheduleName";
			this.lblScheduleName.Size = new System.Drawing.Size(72, 16);
			this.lblScheduleName.TabIndex = 43;
			this.lblScheduleName.Text = "Name";
			// 
			// btnOKOnceSchedule
			// 
			this.btnOKOnceSchedule.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOKOnceSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOKOnceSchedule.Location = new System.Drawing.Point(226, 144);
			this.btnOKOnceSchedule.Name = "btnOKOnceSchedule";
			this.btnOKOnceSchedule.TabIndex = 2;
			this.btnOKOnceSchedule.Text = "OK";
			// 
			// btnCancelOnceSchedule
			// 
			this.btnCancelOnceSchedule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelOnceSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancelOnceSchedule.Location = new System.Drawing.Point(306, 144);
			this.btnCancelOnceSchedule.Name = "btnCancelOnceSchedule";
			this.btnCancelOnceSchedule.TabIndex = 3;
			this.btnCancelOnceSchedule.Text = "Cancel";
			// 
			// frmOnceSchedule
			// 
			this.AcceptButton = this.btnOKOnceSchedule;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelOnceSchedule;
			this.ClientSize = new System.Drawing.Size(394, 176);
			this.Controls.Add(this.btnOKOnceSchedule);
			this.Controls.Add(this.btnCancelOnceSchedule);
			this.Controls.Add(this.grpScheduleOnce);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmOnceSchedule";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Once Schedule";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmOnceSchedule_Closing);
			this.Load += new System.EventHandler(this.frmOnceSchedule_Load);
			this.grpScheduleOnce.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Focuses the name box and selects its text, so typing replaces a preset name.
		/// </summary>
		private void frmOnceSchedule_Load(object sender, System.EventArgs e)
		{
			tbScheduleName.Select();
			tbScheduleName.SelectAll();
		}

		private void frmOnceSchedule_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Checks run only for OK; Cancel and the close box skip them. The else-if chain
			// reports only the first rule that fails: over 150 characters, then blank after Trim,
			// then leading or trailing spaces.
			if (DialogResult == DialogResult.OK)
			{
				if (ScheduleName.Length > 150)
				{
					MessageBox.Show("Schedule Name is too long, it should be 150 characters long.", "Very long text!", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);

					e.Cancel = true;
				}
				else if (ScheduleName.Trim().Length == 0)
				{
					MessageBox.Show("Schedule Name cannot be empty.", "Empty field!", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);

					e.Cancel = true;
				}
				else if (WhiteSpace (ScheduleName) == true)
				{
					MessageBox.Show("Schedule Name cannot contain white space before first word and after last word.", "Wrong text!", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);

					e.Cancel = true;
				}
				if (NewCreated == true)
					NewCreated = false;
			}
		}

		/// <summary>
		/// Returns true when trimming changes the length, for example " Daily" gives 6 against 5.
		/// Only the ' ' character is trimmed, so a leading tab returns false.
		/// </summary>
		private bool WhiteSpace (string psText)
		{
			bool rvResult = false;
			const Char charToTrim = ' ';

			Char[] charArray = new char [1];
			charArray[0] = charToTrim;

			int iNameLen, iNameTrimmedLen;

			iNameLen = psText.Length;
			iNameTrimmedLen = psText.TrimStart(charArray).TrimEnd(charArray).Length;

			if (iNameLen != iNameTrimmedLen)
				rvResult = true;

			return rvResult;
		}

		// singleton
		static private frmOnceSchedule m_Singleton = null;
	}
}
