/*
 * Shows a page listing backup logs in a sortable two-column ListView. The list's items are Log
 * objects that can open their own editor. The page does not touch files itself: deleting one log
 * or clearing all of them is done through the DeleteLog and ClearLogsFolder delegates, which the
 * owner assigns. Each of those actions runs only after the user confirms, and removes the matching
 * rows afterwards. Double-click or Enter opens the selected log, Delete removes it, and clicking a
 * column header sorts by that column.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;
using brataVo.lorreTro;
using brataVo.lorreTro.lanraNor;
using brataVo.lorreTro.syraDex;
using System.Diagnostics;

namespace brataVo.talmeRen.lanraNor
{
    /// <summary>
    /// Page listing the backup logs.
    /// </summary>
    public class frmLogs : brataVo.lorreTro.ComponentForm
    {
        #region Members
        private System.ComponentModel.IContainer components;	
        public System.Windows.Forms.ListView lvLogs;
        private System.Windows.Forms.ToolBarButton btnLogsClear;
        private System.Windows.Forms.ToolBarButton btnLogDelete;
        private System.Windows.Forms.ToolBar tobLogs;
        private System.Windows.Forms.Panel pnlLogsDescription;
        private System.Windows.Forms.Panel pnlLogsListView;
        private GLabel lblLogsDescription;	
        private System.Windows.Forms.ImageList m_ilToolbar;
        private System.Windows.Forms.ImageList m_ilListView;

        /// <summary>
        /// Installed as the ListView's sorter; lvLogs_ColumnClick changes its column and order
        /// before calling Sort.
        /// </summary>
        public ListViewColumnSorter lvwColumnSorter;
        #endregion

        #region Singleton
        static private frmLogs m_Singleton = null;		
        static public frmLogs Singleton
        {
            get
            {
                if(m_Singleton == null)
                    m_Singleton = new frmLogs();
                
                return m_Singleton;
            }
        }
        #endregion
        /// <summary>
        /// Called with the selected Log before its row is removed; while it is null, deleting does
        /// nothing.
        /// </summary>
        public LogCollection.delDeleteLog DeleteLog=null;
        public LogCollection.delClearLogs ClearLogsFolder=null;

        #region Constructors

        public frmLogs()
        {
            Debug.Assert(m_Singleton == null);
            m_Singleton = this;
            
            InitializeComponent();

            // A width of -2 sizes each column to fit its header text.
            this.lvLogs.Columns.Add("Log",-2,HorizontalAlignment.Left);
            this.lvLogs.Columns.Add("Time",-2,HorizontalAlignment.Left);

            this.lvwColumnSorter=new ListViewColumnSorter();
            this.lvLogs.ListViewItemSorter = this.lvwColumnSorter;
        }
        #endregion
 

        #region Methods
        /// <summary>
        /// Add Log
        /// </summary>
        /// <param name="poItem"></param>
        public void AddLog(object poItem)
        {
            // Non-ListViewItem objects become null through as, so the caller must pass
            // ListViewItems.
            if(poItem!=null)
                this.lvLogs.Items.Add(poItem as ListViewItem);
        }
        /// <summary>
        /// Clears Log
        /// </summary>
        public void ClearLogs()
        {
            lvLogs.Items.Clear();
        }
        #endregion Methods

        #region Implementation of Events
        private void lvLogs_DoubleClick(object sender, System.EventArgs e)
        {
            ItemActivate();
        }
        private void ItemActivate()
        {
            if(this.lvLogs.SelectedIndices.Count==0)
                return;
            int Index;
            // MultiSelect is false, so index 0 is the only selection.
            Index=(int)this.lvLogs.SelectedIndices[0];
            object selected=lvLogs.Items[(int)Index];
            // The cast succeeds only when the row was added as a Log.
            brataVo.lorreTro.syraDex.Log sslogunit=(brataVo.lorreTro.syraDex.Log)selected;
            sslogunit.ShowEditor();
        }
        private void tobLogs_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.btnLogsClear)
                ClearLogsClick();
            else if (e.Button == this.btnLogDelete)
                DeleteLogClick();
           
        }
        #endregion
        #region Logs
        
        private void ClearLogsClick()
        {
            if(this.lvLogs.Items.Count!=0)
            {
                // ask user to delete everything on the list from hard drive
                if(MessageBox.Show("Are you sure you want to delete all log files from disk ?", "Delete item", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The files are cleared first, and the rows are removed only after the
                    // delegate returns.
                    this.ClearLogsFolder();
                    lvLogs.Items.Clear();
                }
            }
            else if(this.lvLogs.Items.Count==0)
                MessageBox.Show("There are no items in the table .", "Delete item", MessageBoxButtons.OK, MessageBoxIcon.Information);              
        }
        private void DeleteLogClick()
        {

            // Needs an assigned delegate and a non-empty list; otherwise the request is ignored
            // without a message.
            if(DeleteLog!=null && (this.lvLogs.Items.Count >0) )
            {
                if(this.lvLogs.SelectedIndices.Count!=0)
                {
                    if(MessageBox.Show("Are you sure you want to delete item ?", "Delete item", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Executes the delegate to delete
                        int index=this.lvLogs .SelectedIndices [0];
                        if(index!=-1)
                        {
                            // The delegate runs before RemoveAt, so if it throws, the row stays
                            // listed.
                            this.DeleteLog ((brataVo.lorreTro.syraDex.Log)this.lvLogs.SelectedItems [0] );	
                            // Removes from the table location

                            lvLogs.Items.RemoveAt((int)index);
                        }
                    }
                }
                else
                    MessageBox.Show("First an item needs to be selected.", "Select item", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        public void lvLogs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if ( e.Column == this.lvwColumnSorter.SortColumn )
            {
                // Reverse the current sort direction for this column.
                if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    // A second click on the sorted column flips its direction, e.g. Ascending
                    // becomes Descending.
                    this.lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                this.lvwColumnSorter.SortColumn = e.Column;
                // A new column always starts ascending.
                this.lvwColumnSorter.Order = SortOrder.Ascending;
            }				
            // Perform the sort with these new sort options.
            this.lvLogs.Sort();		
        }
        #endregion
        #region Dispose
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
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLogs));
            this.lvLogs = new System.Windows.Forms.ListView();
            this.m_ilListView = new System.Windows.Forms.ImageList(this.components);
            this.m_ilToolbar = new System.Windows.Forms.ImageList(this.components);
            this.tobLogs = new System.Windows.Forms.ToolBar();
            this.btnLogsClear = new System.Windows.Forms.ToolBarButton();
            this.btnLogDelete = new System.Windows.Forms.ToolBarButton();
            this.pnlLogsDescription = new System.Windows.Forms.Panel();
            this.lblLogsDescription = new Crownwood.Magic.Controls.GLabel(this.components);
            this.pnlLogsListView = new System.Windows.Forms.Panel();
            this.pnlLogsDescription.SuspendLayout();
            this.pnlLogsListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvLogs
            // 
            this.lvLogs.AllowColumnReorder = true;
            this.lvLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLogs.FullRowSelect = true;
            this.lvLogs.GridLines = true;
            this.lvLogs.Location = new System.Drawing.Point(0, 36);
            this.lvLogs.MultiSelect = false;
            this.lvLogs.Name = "lvLogs";
            this.lvLogs.Size = new System.Drawing.Size(504, 398);
            this.lvLogs.SmallImageList = this.m_ilListView;
            this.lvLogs.TabIndex = 14;
            this.lvLogs.View = System.Windows.Forms.View.Details;
            this.lvLogs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvLogs_KeyDown);
            this.lvLogs.DoubleClick += new System.EventHandler(this.lvLogs_DoubleClick);
            this.lvLogs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLogs_ColumnClick);
            // 
            // m_ilListView
            // 
            this.m_ilListView.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_ilListView.ImageSize = new System.Drawing.Size(24, 24);
            this.m_ilListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilListView.ImageStream")));
            this.m_ilListView.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_ilToolbar
            // 
            this.m_ilToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_ilToolbar.ImageSize = new System.Drawing.Size(24, 24);
            this.m_ilToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilToolbar.ImageStream")));
            this.m_ilToolbar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tobLogs
            // 
            this.tobLogs.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                       this.btnLogsClear,
                                                                                       this.btnLogDelete});
            this.tobLogs.DropDownArrows = true;
            this.tobLogs.ImageList = this.m_ilToolbar;
            this.tobLogs.Location = new System.Drawing.Point(0, 0);
            this.tobLogs.Name = "tobLogs";
            this.tobLogs.ShowToolTips = true;
            this.tobLogs.Size = new System.Drawing.Size(504, 36);
            this.tobLogs.TabIndex = 15;
            this.tobLogs.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobLogs_ButtonClick);
            // 
            // btnLogsClear
            // 
            this.btnLogsClear.ImageIndex = 0;
            this.btnLogsClear.ToolTipText = "Remove all logs";
            // 
            // btnLogDelete
            // 
            this.btnLogDelete.ImageIndex = 1;
            this.btnLogDelete.ToolTipText = "Delete log file";
            // 
            // pnlLogsDescription
            // 
            this.pnlLogsDescription.Controls.Add(this.lblLogsDescription);
            this.pnlLogsDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLogsDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlLogsDescription.Name = "pnlLogsDescription";
            this.pnlLogsDescription.Size = new System.Drawing.Size(504, 32);
            this.pnlLogsDescription.TabIndex = 16;
            // 
            // lblLogsDescription
            // 
            this.lblLogsDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblLogsDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLogsDescription.EndColor = System.Drawing.SystemColors.Control;
            this.lblLogsDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblLogsDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblLogsDescription.Location = new System.Drawing.Point(0, 0);
            this.lblLogsDescription.Name = "lblLogsDescription";
            this.lblLogsDescription.Size = new System.Drawing.Size(504, 32);
            this.lblLogsDescription.TabIndex = 15;
            this.lblLogsDescription.Text = "Logs";
            this.lblLogsDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlLogsListView
            // 
            this.pnlLogsListView.Controls.Add(this.lvLogs);
            this.pnlLogsListView.Controls.Add(this.tobLogs);
            this.pnlLogsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLogsListView.Location = new System.Drawing.Point(0, 32);
            this.pnlLogsListView.Name = "pnlLogsListView";
            this.pnlLogsListView.Size = new System.Drawing.Size(504, 434);
            this.pnlLogsListView.TabIndex = 17;
            // 
            // frmLogs
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(504, 466);
            this.Controls.Add(this.pnlLogsListView);
            this.Controls.Add(this.pnlLogsDescription);
            this.Name = "frmLogs";
            this.Text = "frmLogs";
            this.pnlLogsDescription.ResumeLayout(false);
            this.pnlLogsListView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Overrides
        public override void OnShow()
        {
            base.OnShow ();

            // Each time the page is shown, it also tells the backup management form to use its
            // normal log icons.
            frmBackupManage.Singleton .SetNormalLogsIcons();
        }
        #endregion
        #region Implementation
        private void lvLogs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The keyboard goes through the same paths as the toolbar and double-click, including
            // the confirmation prompt.
            if(e.KeyCode == Keys.Delete)
                this.DeleteLogClick();
            else if(e.KeyCode == Keys.Enter)
                this.ItemActivate();
        }
        #endregion
    }
}
