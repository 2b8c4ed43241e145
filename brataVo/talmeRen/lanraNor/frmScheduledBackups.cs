using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using belreLio;
using System.Threading;
using System.Diagnostics;
using brataVo.lorreTro.lanraNor;

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Summary description for frmScheduledBackups.
	/// </summary>
	public class frmScheduledBackups : brataVo.lorreTro.ComponentForm
	{
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ListView lvBackups;
        private System.Windows.Forms.Timer tNextExecution;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lNextExecution;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lScheduleName;

		public static frmScheduledBackups Singleton 
		{
			get 
			{
				// Created on first access; the constructor also stores itself here, so there is
				// only ever one instance per process.
				if (m_Singleton == null)
					m_Singleton = new frmScheduledBackups();
				return m_Singleton; 
			} 
		}
        private static frmScheduledBackups m_Singleton = null;

        private ListViewColumnSorter lvwColumnSorter = null;

		public frmScheduledBackups()
		{
			// Fires in debug builds if a second instance is built directly while one already
			// exists.
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            lvBackups.Columns.Add("Backup name", -2, HorizontalAlignment.Left);
            lvBackups.Columns.Add("Source", -2, HorizontalAlignment.Left);
            lvBackups.Columns.Add("Destination", -2, HorizontalAlignment.Left);

            lvwColumnSorter = new ListViewColumnSorter();
            this.lvBackups.ListViewItemSorter = lvwColumnSorter;

            // Shares the image lists of the backups form, so icon indices on items added here
            // match that form. This also creates that form if it does not exist yet.
            this.lvBackups.SmallImageList = frmBackups.Singleton.lvBackups.SmallImageList;
            this.lvBackups.StateImageList = frmBackups.Singleton.lvBackups.StateImageList;
		}

        public void AddBackup(object poItem)
        {
            if (poItem == null)
                return;

            lvBackups.Items.Add(poItem as ListViewItem);
        }

        public void ClearBackups()
        {
            lvBackups.Items.Clear();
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


		public override void OnShow()
		{
            // The list is filled before the countdown starts, so the first tick shows current
            // data.
            if (OnShowScheduledBackupsForm != null)
                OnShowScheduledBackupsForm(); // fill with data

            tNextExecution.Start();
		}

        public override void OnHide()
		{
            // The countdown only runs while the form is shown.
            tNextExecution.Stop();
		}

        public lorreTro.lanraNor.ScheduledBackupCollection.delOnShowForm OnShowScheduledBackupsForm = null;
        /// <summary>
        /// MaxValue means no execution is pending, and the countdown then shows "--:--:--".
        /// </summary>
        private DateTime m_dtNextExecution = DateTime.MaxValue;

        public void SetNextExecution(DateTime pdtNextExecution, string psScheduleName)
        {
            m_dtNextExecution = pdtNextExecution;
            lScheduleName.Text = psScheduleName;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.lvBackups = new System.Windows.Forms.ListView();
            this.tNextExecution = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.lScheduleName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lNextExecution = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvBackups
            // 
            this.lvBackups.AllowColumnReorder = true;
            this.lvBackups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBackups.FullRowSelect = true;
            this.lvBackups.GridLines = true;
            this.lvBackups.Location = new System.Drawing.Point(0, 24);
            this.lvBackups.MultiSelect = false;
            this.lvBackups.Name = "lvBackups";
            this.lvBackups.Size = new System.Drawing.Size(506, 385);
            this.lvBackups.TabIndex = 7;
            this.lvBackups.View = System.Windows.Forms.View.Details;
            this.lvBackups.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvBackups_ColumnClick);
            // 
            // tNextExecution
            // 
            this.tNextExecution.Tick += new System.EventHandler(this.tNextExecution_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lScheduleName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lNextExecution);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(506, 24);
            this.panel1.TabIndex = 8;
            // 
            // lScheduleName
            // 
            this.lScheduleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lScheduleName.Location = new System.Drawing.Point(312, 1);
            this.lScheduleName.Name = "lScheduleName";
            this.lScheduleName.Size = new System.Drawing.Size(184, 23);
            this.lScheduleName.TabIndex = 3;
            this.lScheduleName.Text = "-";
            this.lScheduleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(203, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Next schedule name:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lNextExecution
            // 
            this.lNextExecution.Location = new System.Drawing.Point(120, 0);
            this.lNextExecution.Name = "lNextExecution";
            this.lNextExecution.TabIndex = 1;
            this.lNextExecution.Text = "--:--:--";
            this.lNextExecution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 0);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Next execution in:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmScheduledBackups
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(506, 409);
            this.Controls.Add(this.lvBackups);
            this.Controls.Add(this.panel1);
            this.Name = "frmScheduledBackups";
            this.Text = "frmScheduledBackups";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void tNextExecution_Tick(object sender, EventArgs e)
        {
            // The MaxValue sentinel is checked before any subtraction.
            if (m_dtNextExecution != DateTime.MaxValue)
            {
                DateTime dtNow = DateTime.Now;
                TimeSpan tsNextExecution = m_dtNextExecution - dtNow;

                // A zero or past time falls through to the placeholder instead of showing a
                // negative count.
                if (tsNextExecution > TimeSpan.Zero)
                {
                    string sDays = (tsNextExecution.Days).ToString("00");
                    string sHours = (tsNextExecution.Hours).ToString("00");
                    string sMinutes = (tsNextExecution.Minutes).ToString("00");
                    string sSeconds = (tsNextExecution.Seconds).ToString("00");

                    // Example: 2 d 3 h 4 min 5 s gives "02 days  03:04:05". Exactly 1 day gives "1
                    // day 03:04:05". Under a day gives "03:04:05".
                    if (tsNextExecution.Days > 1)
                        lNextExecution.Text = string.Format("{0} days  {1}:{2}:{3}",
                            sDays, sHours, sMinutes, sSeconds);
                    else
                        if (tsNextExecution.Days == 1)
                            lNextExecution.Text = string.Format("1 day {0}:{1}:{2}",
                                sHours, sMinutes, sSeconds);
                        else
                            lNextExecution.Text = string.Format("{0}:{1}:{2}",
                                sHours, sMinutes, sSeconds);

                    // Returning here keeps the placeholder below from overwriting the countdown.
                    return;
                }
            }

            lNextExecution.Text = "--:--:--";
        }

        private void lvBackups_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    lvwColumnSorter.Order = SortOrder.Descending;
                else
                    lvwColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            lvBackups.Sort();
        }
	}
}
