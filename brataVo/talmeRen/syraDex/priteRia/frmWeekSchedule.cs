/*
 * A modal dialog that collects a name, a day of the week and a time of day for a weekly schedule.
 * The day and the time travel together as one TimeSpan through Time. Callers use the shared
 * Singleton instance. The Closing handler applies the same name checks as frmOnceSchedule and
 * keeps the dialog open on OK until the name passes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brataVo.talmeRen.syraDex.priteRia
{
	public class frmWeekSchedule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpWeekly;
		private System.Windows.Forms.ComboBox cmbWeek;
		private System.Windows.Forms.Button btnOKWeekSchedule;
		private System.Windows.Forms.Button btnCancelWeekSchedule;
		private System.Windows.Forms.DateTimePicker dtTime;
		private System.Windows.Forms.Label lblScheduleName;
		private System.Windows.Forms.TextBox tbScheduleName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		public string ScheduleName
		{
			get { return tbScheduleName.Text; }
			set { tbScheduleName.Text = value; }
		}

		public bool NewCreated
		{
			get { return m_bNewCreated; }
			set { m_bNewCreated = value; }
		}

		/// <summary>
		/// Encodes the day as whole days, with Sunday as index 0 and the last day as index 6, then
		/// adds the picker's time of day. For example, Tuesday at 14:30 gives 2.14:30:00. With no
		/// day chosen, SelectedIndex is -1, so the result starts one day negative.
		/// </summary>
		public TimeSpan Time
		{
			get 
			{
				int iDays;
				TimeSpan tDays;

				iDays = cmbWeek.SelectedIndex;
				tDays = TimeSpan.FromDays(iDays);
				tDays = tDays.Add(dtTime.Value.TimeOfDay);

				return tDays;
			}
			// value.Days must be 0 to 6, or setting SelectedIndex throws. The picker is given
			// today plus the whole span, and only its time of day is read back.
			set 
			{
				cmbWeek.SelectedIndex = value.Days;
				dtTime.Value = DateTime.Today.Add(value);
			}
		}

		public static frmWeekSchedule Singleton
		{
			get
			{
				if (m_Singleton == null)
					m_Singleton = new frmWeekSchedule();;

				return m_Singleton;
			}
		}

		private System.ComponentModel.Container components = null;
		private bool m_bNewCreated = false;

		/// <summary>
		/// Registers itself as the shared instance. Debug.Assert flags a second construction in
		/// debug builds.
		/// </summary>
		public frmWeekSchedule()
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
			this.grpWeekly = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbWeek = new System.Windows.Forms.ComboBox();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.tbScheduleName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblScheduleName = new System.Windows.Forms.Label();
			this.btnOKWeekSchedule = new System.Windows.Forms.Button();
			this.btnCancelWeekSchedule = new System.Windows.Forms.Button();
			this.grpWeekly.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpWeekly
			// 
			this.grpWeekly.Controls.Add(this.label3);
			this.grpWeekly.Controls.Add(this.cmbWeek);
			this.grpWeekly.Controls.Add(this.dtTime);
			this.grpWeekly.Controls.Add(this.label1);
			this.grpWeekly.Controls.Add(this.tbScheduleName);
			this.grpWeekly.Controls.Add(this.label2);
			this.grpWeekly.Controls.Add(this.lblScheduleName);
			this.grpWeekly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpWeekly.Location = new System.Drawing.Point(13, 8);
			this.grpWeekly.Name = "grpWeekly";
			this.grpWeekly.Size = new System.Drawing.Size(432, 144);
			this.grpWeekly.TabIndex = 29;
			this.grpWeekly.TabStop = false;
			this.grpWeekly.Text = "Weekly Once Schedule ";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(376, 32);
			this.label3.TabIndex = 48;
			this.label3.Text = "Beckup is performed every selected day from the week at selected time. You need to" +
				" set up the day, time and the name of this schedule.";
			// 
			// cmbWeek
			// 
			this.cmbWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWeek.Items.AddRange(new object[] {
														 "Sunday",
														 "Monday",
														 "Tuesday",
														 "Wednesday",
														 "Thursday",
														 "Friday",
														 "Sathurday"});
			this.cmbWeek.Location = new System.Drawing.Point(104, 88);
			this.cmbWeek.Name = "cmbWeek";
			this.cmbWeek.Size = new System.Drawing.Size(128, 21);
			this.cmbWeek.TabIndex = 1;
			// 
			// dtTime
			// 
			this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtTime.Location = new System.Drawing.Point(104, 112);
			this.dtTime.Name = "dtTime";
			this.dtTime.ShowUpDown = true;
			this.dtTime.Size = new System.Drawing.Size(128, 20);
			this.dtTime.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 46;
			this.label1.Text = "Day of week";
			// 
			// tbScheduleName
			// 
			this.tbScheduleName.Location = new System.Drawing.Point(104, 64);
			this.tbScheduleName.Name = "tbScheduleName";
			this.tbScheduleName.Size = new System.Drawing.Size(280, 20);
			this.tbScheduleName.TabIndex = 0;
			this.tbScheduleName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 24);
			this.label2.TabIndex = 47;
			this.label2.Text = "Time of day";
			// 
			// lblScheduleName
			// 
			this.lblScheduleName.Location = new System.Drawing.Point(24, 64);
			this.lblScheduleName.Name = "lblScheduleName";
			this.lblScheduleName.Size = new System.Drawing.Size(48, 24);
			this.lblScheduleName.TabIndex = 45;
			this.lblScheduleName.Text = "Name";
			// 
			// btnOKWeekSchedule
			// 
			this.btnOKWeekSchedule.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOKWeekSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOKWeekSchedule.Location = new System.Drawing.Point(288, 160);
			this.btnOKWeekSchedule.Name = "btnOKWeekSchedule";
			this.btnOKWeekSchedule.TabIndex = 4;
			this.btnOKWeekSchedule.Text = "OK";
			// 
			// btnCancelWeekSchedule
			// 
			this.btnCancelWeekSchedule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelWeekSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancelWeekSchedule.Location = new System.Drawing.Point(368, 160);
			this.btnCancelWeekSchedule.Name = "btnCancelWeekSchedule";
			this.btnCancelWeekSchedule.TabIndex = 5;
			this.btnCancelWeekSchedule.Text = "Cancel";
			// 
			// frmWeekSchedule
			// 
			this.AcceptButton = this.btnOKWeekSchedule;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelWeekSchedule;
			this.ClientSize = new System.Drawing.Size(458, 192);
			this.Controls.Add(this.btnOKWeekSchedule);
			this.Controls.Add(this.btnCancelWeekSchedule);
			this.Controls.Add(this.grpWeekly);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmWeekSchedule";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Weekly Once Schedule";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWeekSchedule_Closing);
			this.Load += new System.EventHandler(this.frmWeekSchedule_Load);
			this.grpWeekly.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void frmWeekSchedule_Load(object sender, System.EventArgs e)
		{
			tbScheduleName.Select();
			tbScheduleName.SelectAll();
		}

		/// <summary>
		/// Runs only for OK. Only the first failed rule is reported, and NewCreated is cleared even
		/// when the close is cancelled.
		/// </summary>
		private void frmWeekSchedule_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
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
		/// Compares the length before and after trimming ' ' from both ends. Only the space
		/// character counts.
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
		static private frmWeekSchedule m_Singleton = null;
	}
}
