/*
 * A modal dialog that collects the name and time of day for a daily schedule. Callers reach one
 * shared instance through Singleton, set Time and ScheduleName, show the form, then read the
 * properties back. When the user closes it with OK, the Closing handler checks the name and
 * cancels the close if the name is invalid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;


namespace brataVo.talmeRen.syraDex.priteRia
{
	/// <summary>
	/// Summary description for frmDaySchedule.
	/// </summary>
	public class frmDaySchedule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpDaily;
		private System.Windows.Forms.Label lblDailyTime;
		private System.Windows.Forms.DateTimePicker dtDailyTime;
		private System.Windows.Forms.Button btnOKDaySchedule;
		private System.Windows.Forms.Button btnCancelDaySchedule;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbDailySchedule;
		private System.Windows.Forms.Label lblScheduleName;

        #region Singleton stuff
        // singleton pattern...
        private static frmDaySchedule m_Singleton = null;
        public static frmDaySchedule Singleton
        {
            get
            {
                // The instance is created lazily on first access and then reused across every
                // later showing.
                if (m_Singleton == null)
                    m_Singleton = new frmDaySchedule();
				return m_Singleton;
            }
        }
		#endregion Singleton stuff

        #region properties
        /// <summary>
        /// Only the time-of-day part of the picker is used. Setting 08:30 stores today at 08:30,
        /// and the getter returns 08:30:00.
        /// </summary>
        public TimeSpan Time
		{
			get
			{
                return dtDailyTime.Value.TimeOfDay;
			}
			set
			{
                dtDailyTime.Value = System.DateTime.Today.Add(value);
			}
		}

		public string ScheduleName
		{
			get
			{
				return tbDailySchedule.Text;
			}
			set
			{
				tbDailySchedule.Text = value;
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

        private bool m_bNewCreated = false;
        #endregion properties

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmDaySchedule()
		{
			// The constructor registers itself as the singleton, so in debug builds a second
			// direct construction fails this assert.
			Debug.Assert(m_Singleton == null);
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
				if(components != null)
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
			this.grpDaily = new System.Windows.Forms.GroupBox();
			this.lblDailyTime = new System.Windows.Forms.Label();
			this.dtDailyTime = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.tbDailySchedule = new System.Windows.Forms.TextBox();
			this.lblScheduleName = new System.Windows.Forms.Label();
			this.btnOKDaySchedule = new System.Windows.Forms.Button();
			this.btnCancelDaySchedule = new System.Windows.Forms.Button();
			this.grpDaily.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDaily
			// 
			this.grpDaily.Controls.Add(this.lblDailyTime);
			this.grpDaily.Controls.Add(this.dtDailyTime);
			this.grpDaily.Controls.Add(this.label1);
			this.grpDaily.Controls.Add(this.tbDailySchedule);
			this.grpDaily.Controls.Add(this.lblScheduleName);
			this.grpDaily.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDaily.Location = new System.Drawing.Point(17, 8);
			this.grpDaily.Name = "grpDaily";
			this.grpDaily.Size = new System.Drawing.Size(456, 120);
			this.grpDaily.TabIndex = 0;
			this.grpDaily.TabStop = false;
			this.grpDaily.Text = "Daily Schedule ";
			// 
			// lblDailyTime
			// 
			this.lblDailyTime.Location = new System.Drawing.Point(8, 88);
			this.lblDailyTime.Name = "lblDailyTime";
			this.lblDailyTime.Size = new System.Drawing.Size(40, 16);
			this.lblDailyTime.TabIndex = 27;
			this.lblDailyTime.Text = "Time";
			// 
			// dtDailyTime
			// 
			this.dtDailyTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtDailyTime.Location = new System.Drawing.Point(88, 88);
			this.dtDailyTime.Name = "dtDailyTime";
			this.dtDailyTime.ShowUpDown = true;
			this.dtDailyTime.Size = new System.Drawing.Size(112, 20);
			this.dtDailyTime.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(416, 34);
			this.label1.TabIndex = 28;
			this.label1.Text = "Beckup is performed every day at selected time . You need to set up the time and t" +
				"he name of this schedule.";
			// 
			// tbDailySchedule
			// 
			this.tbDailySchedule.Location = new System.Drawing.Point(88, 64);
			this.tbDailySchedule.Name = "tbDailySchedule";
			this.tbDailySchedule.Size = new System.Drawing.Size(328, 20);
			this.tbDailySchedule.TabIndex = 1;
			this.tbDailySchedule.Text = "";
			// 
			// lblScheduleName
			// 
			this.lblScheduleName.Location = new System.Drawing.Point(8, 64);
			this.lblScheduleName.Name = "lblScheduleName";
			this.lblScheduleName.Size = new System.Drawing.Size(88, 24);
			this.lblScheduleName.TabIndex = 32;
			this.lblScheduleName.Text = "Schedule name";
			// 
			// btnOKDaySchedule
			// 
			this.btnOKDaySchedule.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOKDaySchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOKDaySchedule.Location = new System.Drawing.Point(316, 136);
			this.btnOKDaySchedule.Name = "btnOKDaySchedule";
			this.btnOKDaySchedule.TabIndex = 3;
			this.btnOKDaySchedule.Text = "OK";
			// 
			// btnCancelDaySchedule
			// 
			this.btnCancelDaySchedule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelDaySchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancelDaySchedule.Location = new System.Drawing.Point(398, 136);
			this.btnCancelDaySchedule.Name = "btnCancelDaySchedule";
			this.btnCancelDaySchedule.TabIndex = 4;
			this.btnCancelDaySchedule.Text = "Cancel";
			// 
			// frmDaySchedule
			// 
			this.AcceptButton = this.btnOKDaySchedule;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelDaySchedule;
			this.ClientSize = new System.Drawing.Size(490, 168);
			this.Controls.Add(this.btnOKDaySchedule);
			this.Controls.Add(this.btnCancelDaySchedule);
			this.Controls.Add(this.grpDaily);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmDaySchedule";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Daily Schedule";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDaySchedule_Closing);
			this.Load += new System.EventHandler(this.frmDaySchedule_Load);
			this.grpDaily.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmDaySchedule_Load(object sender, System.EventArgs e)
		{
			// Focus the name box and select its text so that typing replaces the current name.
			tbDailySchedule.Select();
			tbDailySchedule.SelectAll();			
		}

		private void frmDaySchedule_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Names are checked only for an OK close; other results close without checks.
			if (DialogResult == DialogResult.OK)
			{
				// Length is checked first, so a 200-space name gets the length message rather than
				// the empty one.
				if (ScheduleName.Length > 150)
				{
					MessageBox.Show("Schedule Name is too long, it should be 150 characters long.","Very long text!",MessageBoxButtons.OK,MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (ScheduleName.Trim().Length==0)
				{
					MessageBox.Show("Schedule Name cannot be empty.","Empty field!",MessageBoxButtons.OK,MessageBoxIcon.Error);
					e.Cancel = true;
				}
				else if (WhiteSpace(ScheduleName))
				{
					MessageBox.Show("Schedule Name cannot contain white space before first word and after last word.","Wrong text!",MessageBoxButtons.OK,MessageBoxIcon.Error);
					e.Cancel = true;
				}

				// This runs after the checks whether or not the close was cancelled.
				if (NewCreated)
					NewCreated = false;
			}
		}
		
		/// <summary>
		/// Returns true when the text has leading or trailing spaces; only ' ' is trimmed, not
		/// tabs. Example: " abc" has length 4 but trims to 3, so the result is true.
		/// </summary>
		private bool WhiteSpace(string psText)
		{
			bool retval = false;
			char[] theChars = {' '};
			int len = psText.Length;
			int len2 = psText.TrimStart(theChars).TrimEnd(theChars).Length;
			if (len != len2)
				retval = true;
			return retval;
		}
	}
}
