/*
 * Shows one log file's name, date and time in labels and passes the View button's click to a
 * delegate the caller supplies. Singleton creates the form on first access, and the constructor
 * also records itself as the shared instance. The Close button carries DialogResult.OK. View sets
 * no DialogResult, so it does not close a modal dialog by itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using brataVo.lorreTro.syraDex.ulLog;

namespace brataVo.talmeRen.syraDex
{
    /// <summary>
    /// Details box for one log file. Name, Date and Time are shown as given, without parsing.
    /// </summary>
    public class frmLog : System.Windows.Forms.Form
    {
        #region Singleton
        /// <summary>
        /// Same single-instance rule as frmFileType: the constructor asserts that no instance
        /// exists yet.
        /// </summary>
        public static frmLog Singleton
        {
            get
            {
                // A form built earlier with new frmLog() has already set m_Singleton, so this
                // branch then returns that form instead of building another.
                if (m_Singleton == null)
                    m_Singleton = new frmLog();

                return m_Singleton;
            }
        }
        #endregion Singleton

        #region Private Members
        private System.Windows.Forms.GroupBox grpLog;
        private System.Windows.Forms.Button bLogOK;
        private System.Windows.Forms.Label lblLogNameDesc;
        private System.Windows.Forms.Label lblLogDateDesc;
        private System.Windows.Forms.Label lblLogTimeDesc;
        private System.Windows.Forms.Button bViewLog;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblLogDate;
        private System.Windows.Forms.Label lblLogTime;
        private System.Windows.Forms.Label lblLogName;
        private System.ComponentModel.Container components = null;

        private static frmLog m_Singleton = null;
        #endregion Private Members
        
        /// <summary>
        /// Hides Control.Name, so the form's own name is reached only through a Form or Control
        /// reference.
        /// </summary>
        public string Name
        {
            get { return lblLogName.Text; }
            set { lblLogName.Text = value; }
        }

        public string Date
        {
            get { return lblLogDate.Text; }
            set { lblLogDate.Text = value; }
        }

        public string Time
        {
            get { return lblLogTime.Text; }
            set { lblLogTime.Text = value; }
        }

        /// <summary>
        /// The caller sets this. While it is null, the View button does nothing.
        /// </summary>
        public TraceLog.delViewLog ViewLog = null;

        public frmLog()
        {
            Debug.Assert(m_Singleton == null);
            // The form registers itself here rather than in the getter, so a form created directly
            // is the one Singleton later returns, and a second construction trips the assertion
            // above.
            m_Singleton = this;

            InitializeComponent();
        }
        
        private void bViewLog_Click(object sender, System.EventArgs e)
        {
            #region bViewLog_Click
            // The delegate runs synchronously inside the click handler, so this form takes no
            // further input until the delegate returns.
            if (ViewLog != null)
                ViewLog();
            #endregion bViewLog_Click
        }
		
        #region Windows Forms Designer generated code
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
            // The labels, buttons and picture box are only in the Controls tree, not in
            // components, so base.Dispose is what releases them along with the form.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            #region InitializeComponent
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLog));
            this.grpLog = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblLogDate = new System.Windows.Forms.Label();
            this.lblLogTime = new System.Windows.Forms.Label();
            this.lblLogName = new System.Windows.Forms.Label();
            this.lblLogTimeDesc = new System.Windows.Forms.Label();
            this.lblLogDateDesc = new System.Windows.Forms.Label();
            this.lblLogNameDesc = new System.Windows.Forms.Label();
            this.bLogOK = new System.Windows.Forms.Button();
            this.bViewLog = new System.Windows.Forms.Button();
            this.grpLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLog
            // 
            this.grpLog.Controls.Add(this.pictureBox1);
            this.grpLog.Controls.Add(this.lblLogDate);
            this.grpLog.Controls.Add(this.lblLogTime);
            this.grpLog.Controls.Add(this.lblLogName);
            this.grpLog.Controls.Add(this.lblLogTimeDesc);
            this.grpLog.Controls.Add(this.lblLogDateDesc);
            this.grpLog.Controls.Add(this.lblLogNameDesc);
            this.grpLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpLog.Location = new System.Drawing.Point(13, 8);
            this.grpLog.Name = "grpLog";
            this.grpLog.Size = new System.Drawing.Size(384, 128);
            this.grpLog.TabIndex = 0;
            this.grpLog.TabStop = false;
            this.grpLog.Text = "Log file properties";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // lblLogDate
            // 
            this.lblLogDate.Location = new System.Drawing.Point(64, 72);
            this.lblLogDate.Name = "lblLogDate";
            this.lblLogDate.Size = new System.Drawing.Size(264, 24);
            this.lblLogDate.TabIndex = 3;
            this.lblLogDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLogTime
            // 
            this.lblLogTime.Location = new System.Drawing.Point(64, 96);
            this.lblLogTime.Name = "lblLogTime";
            this.lblLogTime.Size = new System.Drawing.Size(264, 24);
            this.lblLogTime.TabIndex = 2;
            this.lblLogTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLogName
            // 
            this.lblLogName.Location = new System.Drawing.Point(64, 48);
            this.lblLogName.Name = "lblLogName";
            this.lblLogName.Size = new System.Drawing.Size(264, 24);
            this.lblLogName.TabIndex = 0;
            this.lblLogName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLogTimeDesc
            // 
            this.lblLogTimeDesc.Location = new System.Drawing.Point(24, 96);
            this.lblLogTimeDesc.Name = "lblLogTimeDesc";
            this.lblLogTimeDesc.Size = new System.Drawing.Size(48, 24);
            this.lblLogTimeDesc.TabIndex = 7;
            this.lblLogTimeDesc.Text = "Time : ";
            this.lblLogTimeDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLogDateDesc
            // 
            this.lblLogDateDesc.Location = new System.Drawing.Point(24, 72);
            this.lblLogDateDesc.Name = "lblLogDateDesc";
            this.lblLogDateDesc.Size = new System.Drawing.Size(48, 24);
            this.lblLogDateDesc.TabIndex = 6;
            this.lblLogDateDesc.Text = "Date : ";
            this.lblLogDateDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLogNameDesc
            // 
            this.lblLogNameDesc.Location = new System.Drawing.Point(24, 48);
            this.lblLogNameDesc.Name = "lblLogNameDesc";
            this.lblLogNameDesc.Size = new System.Drawing.Size(48, 24);
            this.lblLogNameDesc.TabIndex = 4;
            this.lblLogNameDesc.Text = "Name : ";
            this.lblLogNameDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bLogOK
            // 
            this.bLogOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bLogOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bLogOK.Location = new System.Drawing.Point(320, 144);
            this.bLogOK.Name = "bLogOK";
            this.bLogOK.TabIndex = 1;
            this.bLogOK.Text = "Close";
            // 
            // bViewLog
            // 
            this.bViewLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bViewLog.Location = new System.Drawing.Point(240, 144);
            this.bViewLog.Name = "bViewLog";
            this.bViewLog.TabIndex = 0;
            this.bViewLog.Text = "View";
            this.bViewLog.Click += new System.EventHandler(this.bViewLog_Click);
            // 
            // frmLog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 176);
            this.Controls.Add(this.bViewLog);
            this.Controls.Add(this.bLogOK);
            this.Controls.Add(this.grpLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            base.Name = "frmLog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log File Properties";
            this.grpLog.ResumeLayout(false);
            this.ResumeLayout(false);
            #endregion InitializeComponent
        }
        #endregion
    }
}
