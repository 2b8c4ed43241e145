/*
 * Lists scheduled backups for a time window chosen with two date pickers, and outside code fills
 * the list through ClearBackups and AddBackup. The pickers limit each other so that From never
 * passes To. Each change calls OnRefresh, but only while AutoRefresh is checked and refresh is not
 * held off. OnShow moves a window that has fallen into the past to a new one starting now, then
 * calls OnShowForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.lanraNor;

namespace brataVo.talmeRen.lanraNor
{
	public class frmBackupsSchedules : ComponentForm
	{
		private System.Windows.Forms.DateTimePicker dtpFrom;
		private System.Windows.Forms.DateTimePicker dtpTo;
		public System.Windows.Forms.ListView lvBackups;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bRefresh;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbAutoRefresh;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public BackupsSchedulesCollection.delOnShowForm OnShowForm=null;
		/// <summary>
		/// The Singleton getter creates an instance only when none exists, and the constructor also
		/// stores itself here, so the most recently constructed form is the one returned.
		/// </summary>
		private static frmBackupsSchedules m_Singleton=null;
		private ListViewColumnSorter lvwColumnSorter=null;
		public BackupsSchedulesCollection.delOnRefresh OnRefresh=null;

		public static frmBackupsSchedules Singleton
		{
			get
			{
				if (m_Singleton==null) m_Singleton=new frmBackupsSchedules();
				return m_Singleton;
			}
		}

		/// <summary>
		/// Held false while OnShow resets both pickers, so their ValueChanged handlers do not call
		/// OnRefresh partway through the reset.
		/// </summary>
		private bool m_bRefreshEnabled=true;
		public frmBackupsSchedules()
		{
			m_Singleton=this;

			InitializeComponent();

			// A width of -2 sizes each column to fit its header text.
			lvBackups.Columns.Add("Backup name",-2,System.Windows.Forms.HorizontalAlignment.Left);
			lvBackups.Columns.Add("Source",-2,System.Windows.Forms.HorizontalAlignment.Left);
			lvBackups.Columns.Add("Destination",-2,System.Windows.Forms.HorizontalAlignment.Left);
			lvBackups.Columns.Add("Exec Date",-2,System.Windows.Forms.HorizontalAlignment.Left);

			this.lvwColumnSorter = new ListViewColumnSorter();
            this.lvBackups.ListViewItemSorter = this.lvwColumnSorter;

			// Uses the same image lists as the frmBackups list, so item image indexes mean the
			// same thing in both lists.
			lvBackups.SmallImageList=frmBackups.Singleton.lvBackups.SmallImageList;
			lvBackups.StateImageList=frmBackups.Singleton.lvBackups.StateImageList;
		}

		public DateTime FromDate
		{
			get
			{
				return dtpFrom.Value;
			}
		}

		public DateTime ToDate
		{
			get
			{
				return dtpTo.Value;
			}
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
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.lvBackups = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbAutoRefresh = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.bRefresh = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dtpFrom
			// 
			this.dtpFrom.CustomFormat = "HH:mm:ss dd.MM.yyyy";
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFrom.Location = new System.Drawing.Point(40, 8);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.Size = new System.Drawing.Size(128, 20);
			this.dtpFrom.TabIndex = 0;
			this.dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
			// 
			// dtpTo
			// 
			this.dtpTo.CustomFormat = "HH:mm:ss dd.MM.yyyy";
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTo.Location = new System.Drawing.Point(200, 8);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.Size = new System.Drawing.Size(128, 20);
			this.dtpTo.TabIndex = 1;
			this.dtpTo.ValueChanged += new System.EventHandler(this.dtpTo_ValueChanged);
			// 
			// lvBackups
			// 
			this.lvBackups.AllowColumnReorder = true;
			this.lvBackups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBackups.FullRowSelect = true;
			this.lvBackups.GridLines = true;
			this.lvBackups.Location = new System.Drawing.Point(0, 32);
			this.lvBackups.MultiSelect = false;
			this.lvBackups.Name = "lvBackups";
			this.lvBackups.Size = new System.Drawing.Size(506, 377);
			this.lvBackups.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBackups.TabIndex = 7;
			this.lvBackups.View = System.Windows.Forms.View.Details;
            this.lvBackups.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvBackups_ColumnClick);
            // 
            // panel1
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.cbAutoRefresh,
																				 this.dtpTo,
																				 this.dtpFrom,
																				 this.label2,
																				 this.label1,
																				 this.bRefresh});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(506, 32);
			this.panel1.TabIndex = 8;
			// 
			// cbAutoRefresh
			// 
			this.cbAutoRefresh.Checked = true;
			this.cbAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAutoRefresh.Location = new System.Drawing.Point(408, 8);
			this.cbAutoRefresh.Name = "cbAutoRefresh";
			this.cbAutoRefresh.Size = new System.Drawing.Size(104, 20);
			this.cbAutoRefresh.TabIndex = 5;
			this.cbAutoRefresh.Text = "AutoRefresh";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "To";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "From";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bRefresh
			// 
			this.bRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bRefresh.Location = new System.Drawing.Point(336, 10);
			this.bRefresh.Name = "bRefresh";
			this.bRefresh.Size = new System.Drawing.Size(64, 16);
			this.bRefresh.TabIndex = 2;
			this.bRefresh.Text = "Refresh";
			this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
			// 
			// frmBackupsSchedules
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(506, 409);
			this.Controls.Add(this.lvBackups);
			this.Controls.Add(this.panel1);
			this.Name = "frmBackupsSchedules";
			this.Text = "frmBackupsSchedules";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void ClearBackups()
		{
			lvBackups.Items.Clear();
		}

		public void AddBackup(System.Windows.Forms.ListViewItem plviBackup)
		{
			if (plviBackup!=null)
			{
				lvBackups.Items.Add(plviBackup);
				lvBackups.Refresh();
			}
		}

		public override void OnShow()
		{
			// A From value still in the future is kept as the user set it.
			if (dtpFrom.Value<=DateTime.Now)
			{
				m_bRefreshEnabled=false;

				// The limits are widened first so that the new values below cannot fall outside
				// earlier MinDate or MaxDate limits.
				dtpFrom.MinDate=DateTimePicker.MinDateTime;
				dtpFrom.MaxDate=DateTimePicker.MaxDateTime;

				dtpTo.MinDate=DateTimePicker.MinDateTime;
				dtpTo.MaxDate=DateTimePicker.MaxDateTime;

				dtpFrom.Value=DateTime.Now;
				// For example, shown at 10:00:00, From becomes 10:00:00 with a minimum of
				// 09:59:59, and To becomes seven days later.
				dtpFrom.MinDate=dtpFrom.Value.AddSeconds(-1);
				// The handlers are called directly so that each picker's limit is tied to the
				// other picker's new value.
				dtpFrom_ValueChanged(this,null);

				dtpTo.Value=dtpFrom.Value.AddDays(7);
				dtpTo_ValueChanged(this,null);

				m_bRefreshEnabled=true;
			}
			if (OnShowForm!=null) OnShowForm();
		}

		private void dtpFrom_ValueChanged(object sender, System.EventArgs e)
		{
			// MinDate is lowered first so To can be moved up to From. Then MinDate is raised to
			// From, so To can never be set earlier than From.
			dtpTo.MinDate=DateTimePicker.MinDateTime;

			if (dtpTo.Value<dtpFrom.Value) dtpTo.Value=dtpFrom.Value;
			dtpTo.MinDate=dtpFrom.Value;

			if (cbAutoRefresh.Checked && m_bRefreshEnabled && OnRefresh!=null) OnRefresh();
		}

		private void dtpTo_ValueChanged(object sender, System.EventArgs e)
		{
			// Mirrors dtpFrom_ValueChanged: From is pulled down to To if needed, and To then
			// becomes From's maximum.
			dtpFrom.MaxDate=DateTimePicker.MaxDateTime;

			if (dtpFrom.Value>dtpTo.Value) dtpFrom.Value=dtpTo.Value;
			dtpFrom.MaxDate=dtpTo.Value;

			if (cbAutoRefresh.Checked && m_bRefreshEnabled && OnRefresh!=null) OnRefresh();
		}

		private void bRefresh_Click(object sender, System.EventArgs e)
		{
			// The Refresh button ignores both the AutoRefresh box and m_bRefreshEnabled.
			if (OnRefresh!=null) OnRefresh();
		}

        /// <summary>
        /// Sort uses lvwColumnSorter because the constructor set it as the list's
        /// ListViewItemSorter.
        /// </summary>
        private void lvBackups_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                lvwColumnSorter.Order = lvwColumnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lvBackups.Sort();

        }

	}//public class frmBackupsSchedules : ComponentForm
}
