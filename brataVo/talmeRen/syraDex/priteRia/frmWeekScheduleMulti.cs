/*
 * Dialog for editing a weekly backup schedule: a name, a time of day and a set of weekdays. Each
 * property reads or writes its control directly. Callers reach one shared instance through
 * Singleton, fill in the properties, show the form, then read the properties back. Closing with OK
 * checks the name and cancels the close if a check fails. Closing any other way skips the checks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace brataVo.talmeRen.syraDex.priteRia
{
	public class frmWeekScheduleMulti : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOKWeekSchedule;
		private System.Windows.Forms.Button btnCancelWeekSchedule;
		private System.Windows.Forms.GroupBox grpWeekly;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dtTime;
		private System.Windows.Forms.TextBox tbScheduleName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblScheduleName;
		private System.Windows.Forms.GroupBox grpWeekDays;
		private System.Windows.Forms.CheckBox chkMonday;
		private System.Windows.Forms.CheckBox chkSunday;
		private System.Windows.Forms.CheckBox chkTuesday;
		private System.Windows.Forms.CheckBox chkThursday;
		private System.Windows.Forms.CheckBox chkWednesday;
		private System.Windows.Forms.CheckBox chkSathurday;
		private System.Windows.Forms.CheckBox chkFriday;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Backing field for Singleton; the constructor also assigns it, so a directly constructed
		/// form becomes the shared instance.
		/// </summary>
		private static frmWeekScheduleMulti m_Singleton = null;

		private System.ComponentModel.Container components = null;

		bool m_bNewCreated = false;

		public static frmWeekScheduleMulti Singleton
		{
			get
			{
				// Created on the first read; every later read returns that same form.
				if(m_Singleton == null)
					m_Singleton = new frmWeekScheduleMulti();

				return m_Singleton;
			}
		}

		public string ScheduleName
		{
			get{ return this.tbScheduleName.Text;}
			set{ this.tbScheduleName.Text = value;}
		}

		public bool Sunday
		{
			get{ return this.chkSunday.Checked;}
			set{ this.chkSunday.Checked = value;}
		}

		public bool Monday
		{
			get{ return this.chkMonday.Checked;}
			set{ this.chkMonday.Checked = value;}
		}

		public bool Tuesday
		{
			get{ return this.chkTuesday.Checked;}
			set{ this.chkTuesday.Checked = value;}
		}

		public bool Wednesday
		{
			get{ return this.chkWednesday.Checked;}
			set{ this.chkWednesday.Checked = value;}
		}

		public bool Thursday
		{
			get{ return this.chkThursday.Checked;}
			set{ this.chkThursday.Checked = value;}
		}

		public bool Friday
		{
			get{ return this.chkFriday.Checked;}
			set{ this.chkFriday.Checked = value;}
		}

		public bool Saturday
		{
			get{ return this.chkSathurday.Checked;}
			set{ this.chkSathurday.Checked = value;}
		}

		public bool NewCreated
		{
			set{m_bNewCreated = value;}
			get{return m_bNewCreated;}
		}

		public TimeSpan Time
		{
			get
			{
				// Only the picker's time of day is kept and its date is dropped, so a picker at
				// 14:30 on any date yields 14:30:00.
				TimeSpan result = TimeSpan.FromDays(0);
				result = result.Add(this.dtTime.Value.TimeOfDay);
				return result;
			}
			// Adds the span to today's date. A span of a day or more lands on a later date, and
			// the getter then returns only the remainder: 1.02:00 becomes tomorrow at 02:00, which
			// reads back as 02:00.
			set{this.dtTime.Value = DateTime.Today.Add(value);}
		}

		public frmWeekScheduleMulti()
		{
			// Debug builds assert that only one instance is ever constructed.
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.btnOKWeekSchedule = new System.Windows.Forms.Button();
			this.btnCancelWeekSchedule = new System.Windows.Forms.Button();
			this.grpWeekly = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.tbScheduleName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblScheduleName = new System.Windows.Forms.Label();
			this.grpWeekDays = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkFriday = new System.Windows.Forms.CheckBox();
			this.chkSathurday = new System.Windows.Forms.CheckBox();
			this.chkWednesday = new System.Windows.Forms.CheckBox();
			this.chkThursday = new System.Windows.Forms.CheckBox();
			this.chkTuesday = new System.Windows.Forms.CheckBox();
			this.chkSunday = new System.Windows.Forms.CheckBox();
			this.chkMonday = new System.Windows.Forms.CheckBox();
			this.grpWeekly.SuspendLayout();
			this.grpWeekDays.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOKWeekSchedule
			// 
			this.btnOKWeekSchedule.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOKWeekSchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOKWeekSchedule.Location = new System.Drawing.Point(288, 288);
			this.btnOKWeekSchedule.Name = "btnOKWeekSchedule";
			this.btnOKWeekSchedule.TabIndex = 9;
			this.btnOKWeekSchedule.Text = "OK";
			// 
			// btnCancelWeekSchedule
			// 
			this.btnCancelWeekSchedule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelWeekSchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancelWeekSchedule.Location = new System.Drawing.Point(373, 288);
			this.btnCancelWeekSchedule.Name = "btnCancelWeekSchedule";
			this.btnCancelWeekSchedule.TabIndex = 10;
			this.btnCancelWeekSchedule.Text = "Cancel";
			// 
			// grpWeekly
			// 
			this.grpWeekly.Controls.Add(this.label3);
			this.grpWeekly.Controls.Add(this.dtTime);
			this.grpWeekly.Controls.Add(this.tbScheduleName);
			this.grpWeekly.Controls.Add(this.label2);
			this.grpWeekly.Controls.Add(this.lblScheduleName);
			this.grpWeekly.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpWeekly.Location = new System.Drawing.Point(16, 8);
			this.grpWeekly.Name = "grpWeekly";
			this.grpWeekly.Size = new System.Drawing.Size(432, 104);
			this.grpWeekly.TabIndex = 32;
			this.grpWeekly.TabStop = false;
			this.grpWeekly.Text = "Weekly Multiday Schedule";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(400, 32);
			this.label3.TabIndex = 48;
			this.label3.Text = "Backup is performed for all selected days from the week at selected time. You nee" +
				"d to check days from the week and set up time and name of this schedule.";
			// 
			// dtTime
			// 
			this.dtTime.Format = DateTimePickerFormat.Time;
			this.dtTime.Location = new System.Drawing.Point(104, 72);
			this.dtTime.Name = "dtTime";
			this.dtTime.ShowUpDown = true;
			this.dtTime.Size = new System.Drawing.Size(128, 20);
			this.dtTime.TabIndex = 1;
			// 
			// tbScheduleName
			// 
			this.tbScheduleName.Location = new System.Drawing.Point(104, 48);
			this.tbScheduleName.Name = "tbScheduleName";
			this.tbScheduleName.Size = new System.Drawing.Size(280, 20);
			this.tbScheduleName.TabIndex = 0;
			this.tbScheduleName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 24);
			this.label2.TabIndex = 47;
			this.label2.Text = "Time of day";
			// 
			// lblScheduleName
			// 
			this.lblScheduleName.Location = new System.Drawing.Point(24, 48);
			this.lblScheduleName.Name = "lblScheduleName";
			this.lblScheduleName.Size = new System.Drawing.Size(48, 24);
			this.lblScheduleName.TabIndex = 45;
			this.lblScheduleName.Text = "Name";
			// 
			// grpWeekDays
			// 
			this.grpWeekDays.Controls.Add(this.label1);
			this.grpWeekDays.Controls.Add(this.chkFriday);
			this.grpWeekDays.Controls.Add(this.chkSathurday);
			this.grpWeekDays.Controls.Add(this.chkWednesday);
			this.grpWeekDays.Controls.Add(this.chkThursday);
			this.grpWeekDays.Controls.Add(this.chkTuesday);
			this.grpWeekDays.Controls.Add(this.chkSunday);
			this.grpWeekDays.Controls.Add(this.chkMonday);
			this.grpWeekDays.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpWeekDays.Location = new System.Drawing.Point(16, 120);
			this.grpWeekDays.Name = "grpWeekDays";
			this.grpWeekDays.Size = new System.Drawing.Size(432, 160);
			this.grpWeekDays.TabIndex = 49;
			this.grpWeekDays.TabStop = false;
			this.grpWeekDays.Text = "Week Days";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(288, 16);
			this.label1.TabIndex = 49;
			this.label1.Text = "Check the days when backup is going to be performed.";
			// 
			// chkFriday
			// 
			this.chkFriday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkFriday.Location = new System.Drawing.Point(24, 104);
			this.chkFriday.Name = "chkFriday";
			this.chkFriday.Size = new System.Drawing.Size(88, 16);
			this.chkFriday.TabIndex = 6;
			this.chkFriday.Text = "Friday";
			// 
			// chkSathurday
			// 
			this.chkSathurday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSathurday.Location = new System.Drawing.Point(136, 40);
			this.chkSathurday.Name = "chkSathurday";
			this.chkSathurday.Size = new System.Drawing.Size(88, 16);
			this.chkSathurday.TabIndex = 7;
			this.chkSathurday.Text = "Sathurday";
			// 
			// chkWednesday
			// 
			this.chkWednesday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkWednesday.Location = new System.Drawing.Point(24, 72);
			this.chkWednesday.Name = "chkWednesday";
			this.chkWednesday.Size = new System.Drawing.Size(88, 16);
			this.chkWednesday.TabIndex = 4;
			this.chkWednesday.Text = "Wednesday";
			// 
			// chkThursday
			// 
			this.chkThursday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkThursday.Location = new System.Drawing.Point(24, 88);
			this.chkThursday.Name = "chkThursday";
			this.chkThursday.Size = new System.Drawing.Size(88, 16);
			this.chkThursday.TabIndex = 5;
			this.chkThursday.Text = "Thursday";
			// 
			// chkTuesday
			// 
			this.chkTuesday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkTuesday.Location = new System.Drawing.Point(24, 56);
			this.chkTuesday.Name = "chkTuesday";
			this.chkTuesday.Size = new System.Drawing.Size(88, 16);
			this.chkTuesday.TabIndex = 3;
			this.chkTuesday.Text = "Tuesday";
			// 
			// chkSunday
			// 
			this.chkSunday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSunday.Location = new System.Drawing.Point(136, 56);
			this.chkSunday.Name = "chkSunday";
			this.chkSunday.Size = new System.Drawing.Size(88, 16);
			this.chkSunday.TabIndex = 8;
			this.chkSunday.Text = "Sunday";
			// 
			// chkMonday
			// 
			this.chkMonday.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkMonday.Location = new System.Drawing.Point(24, 40);
			this.chkMonday.Name = "chkMonday";
			this.chkMonday.Size = new System.Drawing.Size(88, 16);
			this.chkMonday.TabIndex = 2;
			this.chkMonday.Text = "Monday";
			// 
			// frmWeekScheduleMulti
			// 
			this.AcceptButton = this.btnOKWeekSchedule;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelWeekSchedule;
			this.ClientSize = new System.Drawing.Size(458, 320);
			this.Controls.Add(this.btnOKWeekSchedule);
			this.Controls.Add(this.btnCancelWeekSchedule);
			this.Controls.Add(this.grpWeekly);
			this.Controls.Add(this.grpWeekDays);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmWeekScheduleMulti";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Weekly Multidays Schedule";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWeekScheduleMulti_Closing);
			this.Load += new System.EventHandler(this.frmWeekScheduleMulti_Load);
			this.grpWeekly.ResumeLayout(false);
			this.grpWeekDays.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void frmWeekScheduleMulti_Load(object sender, System.EventArgs e)
		{
			// Focuses the name and selects its text so that typing replaces it.
			this.tbScheduleName.Select();
			this.tbScheduleName.SelectAll();
		}

		private void frmWeekScheduleMulti_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// The checks run in order and only the first failure is reported: more than 150
				// characters, then blank after trimming, then leading or trailing spaces. Setting
				// e.Cancel keeps the dialog open.
				if(this.ScheduleName.Length > 150)
				{
					MessageBox.Show("Schedule Name is too long, it should be 150 characters long.",
						"Very long text!",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.ScheduleName.Trim().Length == 0)
				{
					MessageBox.Show("Schedule Name cannot be empty.",
						"Empty field!",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (this.WhiteSpace(this.ScheduleName))
				{
					MessageBox.Show("Schedule Name cannot contain white space before first word and after last word.",
						"Wrong text!",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					e.Cancel = true;
				}
				// Runs whenever OK was pressed, even if a check above cancelled the close.
				if(this.NewCreated)
					this.NewCreated = false;
			}
		}

		/// <summary>
		/// Returns true when the text starts or ends with a space. Only ' ' is trimmed, so tabs at
		/// either end pass. For example, " a" has length 2 and trims to 1, so the result is true.
		/// </summary>
		private bool WhiteSpace(string psText)
		{
			bool lrResult = false;
			char[] lachSpace = new char[] { ' ' };
			int liInitLenght, liTrimLenght;

			liInitLenght = psText.Length;
			liTrimLenght = psText.TrimStart(lachSpace).TrimEnd(lachSpace).Length;
			if(liInitLenght != liTrimLenght)
				lrResult = true;

			return lrResult;
		}

	}
}
