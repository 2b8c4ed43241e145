/*
 * Dialog that gathers one monthly schedule counted back from the end of the month: a name, a day
 * picked from -1 to -31, and a time of day. A single instance lives in a static field, which is
 * filled on first use of Singleton or by the constructor itself. Time packs the chosen day and
 * time into one TimeSpan and unpacks it again. The Closing handler checks the name whenever OK is
 * pressed and keeps the dialog open on bad input.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brataVo.talmeRen.syraDex.priteRia
{
  public class frmMonthMinusSchedule : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button btnOKMonthPlusSchedule;
    private System.Windows.Forms.Button btnCancelMonthPlusSchedule;
    private System.Windows.Forms.GroupBox grpMonthly;
    private System.Windows.Forms.Label lblMonthlyDay;
    private System.Windows.Forms.Label lblMonthlyTime;
    private System.Windows.Forms.DateTimePicker dtMonthlyTime;
    private System.Windows.Forms.ComboBox cmbMonthlyDay;
    private System.Windows.Forms.Label lblScheduleName;
    private System.Windows.Forms.TextBox tbScheduleName;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Shared instance, also written by the constructor, so a direct new replaces whatever
    /// Singleton returns.
    /// </summary>
    static frmMonthMinusSchedule m_Singleton = null;

    public static frmMonthMinusSchedule Singleton
    {
      get
      {
        if (m_Singleton == null)
          m_Singleton = new frmMonthMinusSchedule ();
        return m_Singleton;
      }
    }


    public string ScheduleName
    {
      get {return tbScheduleName.Text;}           	
      set {tbScheduleName.Text = value;}           	
    }

        bool m_bNewCreated = false;

        public bool NewCreated
        {
                get { return m_bNewCreated; }
                set { m_bNewCreated = value; }
        }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public frmMonthMinusSchedule()
    {
      // In Debug builds a second construction trips this assert; in Release the new form silently
      // becomes the shared instance.
      System.Diagnostics.Debug.Assert(m_Singleton == null);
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
            components.Dispose();
      }
      base.Dispose( disposing );
    }

    public TimeSpan Time
    {
      get 
      {
        // The list index stands for the day: index 0 is "-1", so choosing "-3" with 14:30 yields 2
        // days 14:30. With nothing selected the index is -1, so the result starts from minus one
        // day.
        int iDay = cmbMonthlyDay.SelectedIndex;
        TimeSpan dayTime = TimeSpan.FromDays(iDay);
        dayTime = dayTime.Add(dtMonthlyTime.Value.TimeOfDay);
        return dayTime;
      }
      set
      {
        // value.Days must be 0 to 30 or the combo box throws. Adding the whole span to today also
        // moves the picker's date, which the time-only display hides.
        cmbMonthlyDay.SelectedIndex = value.Days;
        dtMonthlyTime.Value = DateTime.Today.Add(value);
      }
    }
    
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.btnOKMonthPlusSchedule = new System.Windows.Forms.Button();
            this.btnCancelMonthPlusSchedule = new System.Windows.Forms.Button();
            this.grpMonthly = new GroupBox();
            this.label1 = new Label();
            this.lblMonthlyDay = new Label();
            this.lblMonthlyTime = new Label();
            this.dtMonthlyTime = new DateTimePicker();
            this.cmbMonthlyDay = new ComboBox();
            this.lblScheduleName = new Label();
            this.tbScheduleName = new TextBox();
            this.grpMonthly.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOKMonthPlusSchedule
            // 
            this.btnOKMonthPlusSchedule.DialogResult = DialogResult.OK;
            this.btnOKMonthPlusSchedule.FlatStyle = FlatStyle.Flat;
            this.btnOKMonthPlusSchedule.Location = new System.Drawing.Point(224, 176);
            this.btnOKMonthPlusSchedule.Name = "btnOKMonthPlusSchedule";
            this.btnOKMonthPlusSchedule.TabIndex = 3;
            this.btnOKMonthPlusSchedule.Text = "OK";
            // 
            // btnCancelMonthPlusSchedule
            // 
            this.btnCancelMonthPlusSchedule.DialogResult = DialogResult.Cancel;
            this.btnCancelMonthPlusSchedule.FlatStyle = FlatStyle.Flat;
            this.btnCancelMonthPlusSchedule.Location = new System.Drawing.Point(304, 176);
            this.btnCancelMonthPlusSchedule.Name = "btnCancelMonthPlusSchedule";
            this.btnCancelMonthPlusSchedule.TabIndex = 4;
            this.btnCancelMonthPlusSchedule.Text = "Cancel";
            // 
            // MonthlyGroupBox
            // 
            this.grpMonthly.Controls.Add(this.label1);
            this.grpMonthly.Controls.Add(this.lblMonthlyDay);
            this.grpMonthly.Controls.Add(this.lblMonthlyTime);
            this.grpMonthly.Controls.Add(this.dtMonthlyTime);
            this.grpMonthly.Controls.Add(this.cmbMonthlyDay);
            this.grpMonthly.Controls.Add(this.lblScheduleName);
            this.grpMonthly.Controls.Add(this.tbScheduleName);
            this.grpMonthly.FlatStyle = FlatStyle.Flat;
            this.grpMonthly.Location = new System.Drawing.Point(15, 16);
            this.grpMonthly.Name = "grpMonthly";
            this.grpMonthly.Size = new System.Drawing.Size(364, 152);
            this.grpMonthly.TabIndex = 35;
            this.grpMonthly.TabStop = false;
            this.grpMonthly.Text = "Monthly Schedule";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(344, 40);
            this.label1.TabIndex = 40;
            this.label1.Text = "Beckup is performed every selected day from the end of the month at selected time. You need to set up the day from month counting backward, time and name of this schedule.";
            // 
            // lblMonthlyDay
            // 
            this.lblMonthlyDay.Location = new System.Drawing.Point(8, 96);
            this.lblMonthlyDay.Name = "lblMonthlyDay";
            this.lblMonthlyDay.Size = new System.Drawing.Size(40, 16);
            this.lblMonthlyDay.TabIndex = 27;
            this.lblMonthlyDay.Text = "Day";
            // 
            // lblMonthlyTime
            // 
            this.lblMonthlyTime.Location = new System.Drawing.Point(8, 120);
            this.lblMonthlyTime.Name = "lblMonthlyTime";
            this.lblMonthlyTime.Size = new System.Drawing.Size(40, 16);
            this.lblMonthlyTime.TabIndex = 26;
            this.lblMonthlyTime.Text = "Time";
            // 
            // dtMonthlyTime
            // 
            this.dtMonthlyTime.Format = DateTimePickerFormat.Time;
            this.dtMonthlyTime.Location = new System.Drawing.Point(56, 120);
            this.dtMonthlyTime.Name = "dtMonthlyTime";
            this.dtMonthlyTime.ShowUpDown = true;
            this.dtMonthlyTime.Size = new System.Drawing.Size(112, 20);
            this.dtMonthlyTime.TabIndex = 2;
            // 
            // cmbMonthlyDay
            // 
            this.cmbMonthlyDay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMonthlyDay.Items.AddRange(new object[] {
                                                  "-1",
                                                  "-2",
                                                  "-3",
                                                  "-4",
                                                  "-5",
                                                  "-6",
                                                  "-7",
                                                  "-8",
                                                  "-9",
                                                  "-10",
                                                  "-11",
                                                  "-12",
                                                  "-13",
                                                  "-14",
                                                  "-15",
                                                  "-16",
                                                  "-17",
                                                  "-18",
                                                  "-19",
                                                  "-20",
                                                  "-21",
                                                  "-22",
                                                  "-23",
                                                  "-24",
                                                  "-25",
                                                  "-26",
                                                  "-27",
                                                  "-28",
                                                  "-29",
                                                  "-30",
                                                  "-31"});
            this.cmbMonthlyDay.Location = new System.Drawing.Point(56, 96);
            this.cmbMonthlyDay.Name = "cmbMonthlyDay";
            this.cmbMonthlyDay.Size = new System.Drawing.Size(112, 21);
            this.cmbMonthlyDay.TabIndex = 1;
            // 
            // lblScheduleName
            // 
            this.lblScheduleName.Location = new System.Drawing.Point(8, 72);
            this.lblScheduleName.Name = "lblScheduleName";
            this.lblScheduleName.Size = new System.Drawing.Size(40, 16);
            this.lblScheduleName.TabIndex = 39;
            this.lblScheduleName.Text = "Name";
            // 
            // tbScheduleName
            // 
            this.tbScheduleName.Location = new System.Drawing.Point(56, 72);
            this.tbScheduleName.Name = "tbScheduleName";
            this.tbScheduleName.Size = new System.Drawing.Size(256, 20);
            this.tbScheduleName.TabIndex = 0;
            this.tbScheduleName.Text = "";
            // 
            // frmMonthMinusSchedule
            // 
            this.AcceptButton = this.btnOKMonthPlusSchedule;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancelMonthPlusSchedule;
            this.ClientSize = new System.Drawing.Size(394, 208);
            this.Controls.Add(this.btnOKMonthPlusSchedule);
            this.Controls.Add(this.btnCancelMonthPlusSchedule);
            this.Controls.Add(this.grpMonthly);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmMonthMinusSchedule";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Monthly Schedule - from the end of the month";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMonthMinusSchedule_Closing);
            this.Load += new System.EventHandler(this.frmMonthMinusSchedule_Load);
            this.grpMonthly.ResumeLayout(false);
            this.ResumeLayout(false);

    }
    #endregion

        /// <summary>
        /// Focuses the name box and selects its text, so typing replaces any name set before the
        /// form opened.
        /// </summary>
        private void frmMonthMinusSchedule_Load(object sender, System.EventArgs e)
        {
            tbScheduleName.Select();
            tbScheduleName.SelectAll();
        }

        private void frmMonthMinusSchedule_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Only an OK close is checked. The first failing check shows a message and sets
            // e.Cancel, which keeps the form open.
            if (DialogResult == DialogResult.OK)
            {
                if (ScheduleName.Length > 150)
                {
                    MessageBox.Show("Schedule Name is too long, it should be 150 characters long.", "Very long text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else if (ScheduleName.Trim().Length == 0)
                {
                    MessageBox.Show("Schedule Name cannot be empty.", "Empty field!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else if (WhiteSpace(ScheduleName))
                {
                    MessageBox.Show("Schedule Name cannot contain white space before first word and after last word.", "Wrong text!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                // Cleared on every OK attempt, including attempts the checks above cancel.
                if (this.NewCreated == true)
                    this.NewCreated = false;
            }
        }

        /// <summary>
        /// True when the text starts or ends with a space: " ab " has length 4 and trims to 2, so
        /// the lengths differ.
        /// </summary>
        private bool WhiteSpace(string psText)
        {
            bool bRetVal;
            bRetVal = false;
            // Only the plain space is trimmed here. A name made only of tabs is already rejected
            // by the Trim check in Closing.
            char[] charsToTrim = {' '};
            int iOrigLen;
            int iModLen;
            iOrigLen = psText.Length;
            string sText = psText.TrimStart(charsToTrim).TrimEnd(charsToTrim);
            iModLen = sText.Length;
            if (iOrigLen != iModLen)
                bRetVal = true;

            return bRetVal;
        }
    }
}
