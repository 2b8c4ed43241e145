/*
 * Shows the backup jobs as rows of one shared list form and turns toolbar clicks, the Delete and
 * Return keys, double-clicks and column-header clicks into actions. Each row is itself a backup
 * object. The creation delegates return a new backup that is added as a row, and delete and edit
 * cast the selected row back to Backup. The delegates assigned from outside do the work on the
 * jobs, while this form only keeps its rows in step with them. The Singleton getter and the
 * constructor share one static field, so the form is meant to be built only once.
 */
using System;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.brataVo;
using brataVo.lorreTro.lanraNor;
using System.Diagnostics;

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Lists the configured backup jobs. Creating, deleting and storing jobs go through the public
	/// delegates; a delegate left null disables its action without any message.
	/// </summary>
	public class frmBackups : ComponentForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar tobBackups;
		private System.Windows.Forms.ToolBarButton btnNewFolderBackup;
		private System.Windows.Forms.ToolBarButton btnNewSqlBackup;
		private System.Windows.Forms.ToolBarButton btnNewOracleBackup;
		private System.Windows.Forms.ToolBarButton btnDeleteBackup;
		public System.Windows.Forms.ListView lvBackups;
		private System.Windows.Forms.Panel pnlBackupsListView;
		public System.Windows.Forms.ImageList m_ilBackups;
		private System.Windows.Forms.ToolBarButton btnSeparator;
		private HelpProvider m_Help;
		/// <summary>
		/// frmBackupsSchedules reads this instance through Singleton to borrow the list's image
		/// lists, so reading it may create the form.
		/// </summary>
		private static frmBackups m_Singleton = null;

		public static frmBackups Singleton
		{
			get
			{
				// The constructor also assigns m_Singleton, so this getter and any direct
				// construction yield the same instance.
				if (m_Singleton == null) m_Singleton = new frmBackups();
				return m_Singleton;
			}
		}

		/// <summary>
		/// Accepts the backups the creation delegates return and adds each one as its ListViewItem
		/// row. A null argument adds nothing.
		/// </summary>
		public void AddBackup(object poItem)
		{
			if (poItem!=null) lvBackups.Items.Add(poItem as ListViewItem);
		}

		public void ClearBackups()
		{
			lvBackups.Items.Clear();
		}

		public BackupCollectionBase.delNewFileBackup NewFileBackup = null;
		public BackupCollectionBase.delShowFileBackup ShowFileBackup = null;
		public BackupCollectionBase.delNewSQLBackup NewSQLBackup = null;
		public BackupCollectionBase.delNewOracleBackup NewOracleBackup = null;
		public BackupCollectionBase.delDeleteBackup DeleteBackup = null;
		public BackupCollectionBase.delUpdateBackup UpdateBackup = null;
		/// <summary>
		/// Keeps the sort column and order between header clicks; lvBackups_ColumnClick changes
		/// them and then calls Sort.
		/// </summary>
		private ListViewColumnSorter lvwColumnSorter;

		public frmBackups()
		{
			// A second direct construction fails this check in debug builds; use Singleton
			// instead.
			System.Diagnostics.Debug.Assert(m_Singleton==null);
			// This is set before InitializeComponent, so Singleton returns this form even while
			// the form is still being built.
			m_Singleton = this;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Width -2 sizes each column to fit its header text.
			lvBackups.Columns.Add("Backup name",-2,System.Windows.Forms.HorizontalAlignment.Left);
			lvBackups.Columns.Add("Source",-2,System.Windows.Forms.HorizontalAlignment.Left);
			lvBackups.Columns.Add("Destination",-2,System.Windows.Forms.HorizontalAlignment.Left);

			this.lvwColumnSorter = new ListViewColumnSorter();
            // Column clicks rely on this sorter being installed.
            this.lvBackups.ListViewItemSorter = this.lvwColumnSorter;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBackups));
			this.tobBackups = new System.Windows.Forms.ToolBar();
			this.btnNewFolderBackup = new System.Windows.Forms.ToolBarButton();
			this.btnNewSqlBackup = new System.Windows.Forms.ToolBarButton();
			this.btnNewOracleBackup = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator = new System.Windows.Forms.ToolBarButton();
			this.btnDeleteBackup = new System.Windows.Forms.ToolBarButton();
			this.m_ilBackups = new System.Windows.Forms.ImageList(this.components);
			this.lvBackups = new System.Windows.Forms.ListView();
			this.pnlBackupsListView = new System.Windows.Forms.Panel();
			this.m_Help = new System.Windows.Forms.HelpProvider();
			this.pnlBackupsListView.SuspendLayout();
			this.SuspendLayout();
			// 
			// tobBackups
			// 
			this.tobBackups.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.btnNewFolderBackup,
																						  this.btnNewSqlBackup,
																						  this.btnNewOracleBackup,
																						  this.btnSeparator,
																						  this.btnDeleteBackup});
			this.tobBackups.DropDownArrows = true;
			this.m_Help.SetHelpNavigator(this.tobBackups, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.tobBackups, "backups");
			this.tobBackups.ImageList = this.m_ilBackups;
			this.tobBackups.Location = new System.Drawing.Point(0, 0);
			this.tobBackups.Name = "tobBackups";
			this.m_Help.SetShowHelp(this.tobBackups, true);
			this.tobBackups.ShowToolTips = true;
			this.tobBackups.Size = new System.Drawing.Size(504, 36);
			this.tobBackups.TabIndex = 5;
			this.tobBackups.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobBackups_ButtonClick);
			// 
			// btnNewFolderBackup
			// 
			this.btnNewFolderBackup.ImageIndex = 0;
			this.btnNewFolderBackup.ToolTipText = "New folder backup";
			// 
			// btnNewSqlBackup
			// 
			this.btnNewSqlBackup.ImageIndex = 1;
			this.btnNewSqlBackup.ToolTipText = "New SQL Server backup";
			// 
			// btnNewOracleBackup
			// 
			this.btnNewOracleBackup.ImageIndex = 2;
			this.btnNewOracleBackup.ToolTipText = "New ORACLE backup";
			// 
			// btnSeparator
			// 
			this.btnSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnDeleteBackup
			// 
			this.btnDeleteBackup.ImageIndex = 3;
			this.btnDeleteBackup.ToolTipText = "Delete backup";
			// 
			// m_ilBackups
			// 
			this.m_ilBackups.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_ilBackups.ImageSize = new System.Drawing.Size(24, 24);
			this.m_ilBackups.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilBackups.ImageStream")));
			this.m_ilBackups.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvBackups
			// 
			this.lvBackups.AllowColumnReorder = true;
			this.lvBackups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBackups.FullRowSelect = true;
			this.lvBackups.GridLines = true;
			this.m_Help.SetHelpNavigator(this.lvBackups, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lvBackups, "backups");
			this.lvBackups.Location = new System.Drawing.Point(0, 36);
			this.lvBackups.MultiSelect = false;
			this.lvBackups.Name = "lvBackups";
			this.m_Help.SetShowHelp(this.lvBackups, false);
			this.lvBackups.Size = new System.Drawing.Size(504, 373);
			this.lvBackups.StateImageList = this.m_ilBackups;
			this.lvBackups.TabIndex = 6;
			this.lvBackups.View = System.Windows.Forms.View.Details;
			this.lvBackups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvBackups_KeyDown);
            this.lvBackups.ItemActivate += new System.EventHandler(this.lvBackups_ItemActivate);
            this.lvBackups.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvBackups_ColumnClick);
            // 
            // pnlBackupsListView
            // 
            this.pnlBackupsListView.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.lvBackups,
																							  this.tobBackups});
			this.pnlBackupsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBackupsListView.Location = new System.Drawing.Point(0, 0);
			this.pnlBackupsListView.Name = "pnlBackupsListView";
			this.pnlBackupsListView.Size = new System.Drawing.Size(504, 409);
			this.pnlBackupsListView.TabIndex = 8;
			// 
			// m_Help
			// 
			this.m_Help.HelpNamespace = @"E:\Program Files\bribevia\help\brataVo\_tmphhp\brataVo.chm";
			// 
			// frmBackups
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 409);
			this.Controls.Add(this.pnlBackupsListView);
			this.m_Help.SetHelpKeyword(this, "backup");
			this.m_Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "frmBackups";
			this.m_Help.SetShowHelp(this, true);
			this.Text = "frmBackups";
			this.pnlBackupsListView.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void DeleteBackupClick()
		{
			// With no delete handler or an empty list, the Delete key and button do nothing and
			// show no message.
			if (DeleteBackup!=null && lvBackups.Items.Count>0)
			{
				// Only the first selected index is used. MultiSelect is off, so at most one row
				// can be selected.
				if (lvBackups.SelectedIndices.Count>0)
				{
					if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete item ?","Delete item",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.OK)
					{
						int idx=lvBackups.SelectedIndices[0];
						if (idx!=-1)
						{	
							// The row is removed only after DeleteBackup returns; if it throws,
							// the row stays. List items must be Backup instances for this cast.
							DeleteBackup((brataVo.lorreTro.syraDex.Backup)lvBackups.SelectedItems[0]);
							lvBackups.Items.RemoveAt(idx);
						}
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("First an item needs to be selected.","Select item",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
		}

		private void tobBackups_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The three create branches differ only in their delegate and the type it returns. The
			// separator button matches no branch, so clicking it does nothing.
			if (e.Button==btnNewFolderBackup)
			{
				if (NewFileBackup!=null)
				{
					brataVo.lorreTro.syraDex.brataVo.FileBackup loFileBackup=NewFileBackup();
					// A backup returned with Deleted set is not listed.
					if (!loFileBackup.Deleted) AddBackup(loFileBackup);
				}
			}
			else if (e.Button==btnNewSqlBackup)
			{
				if (NewSQLBackup!=null)
				{
					brataVo.lorreTro.syraDex.brataVo.SQLDBBackup loFileBackup=NewSQLBackup();
					if (!loFileBackup.Deleted) AddBackup(loFileBackup);
				}
			}
			else if (e.Button==btnNewOracleBackup)
			{
				if (NewOracleBackup!=null)
				{
					brataVo.lorreTro.syraDex.brataVo.OracleDBBackup loFileBackup=NewOracleBackup();
					if (!loFileBackup.Deleted) AddBackup(loFileBackup);
				}
			}
			else if (e.Button==btnDeleteBackup)
			{
				this.DeleteBackupClick();
			}
		}

		private void lvBackups_ItemActivate(object sender, System.EventArgs e)
		{
			this.ItemActivate();
		}

		/// <summary>
		/// Double-click and the Return key both edit here. Refresh redraws the row text in case the
		/// editor changed it.
		/// </summary>
		private void ItemActivate()
		{
			if (lvBackups.SelectedIndices.Count>0)
			{
				int idx=lvBackups.SelectedIndices[0];

				// The row is the backup object itself, so it is cast to Backup to open that
				// backup's own editor.
				object oitem=lvBackups.Items[idx];
				((Backup)oitem).ShowEditor();
			}
			// The list is refreshed even when nothing is selected and no editor was shown.
			lvBackups.Refresh();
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
                // For example, clicking Source twice sorts column 1 ascending and then descending.
                // Clicking Destination after that restarts at ascending on column 2.
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lvBackups.Sort();

        }

		private void lvBackups_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete asks the same confirmation as the toolbar button, and Return opens the editor
			// as a double-click does. Other keys are ignored.
			if (e.KeyCode==Keys.Delete) 
				this.DeleteBackupClick();
			else if (e.KeyCode==Keys.Return)
				this.ItemActivate();
		}
    }
}
