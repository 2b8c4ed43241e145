/*
 * Shows FileType items in a two-column, sortable list view and passes add, delete and edit actions
 * to delegates that the owner assigns. The add toolbar button calls NewFileType and lists the
 * returned item unless it reports Deleted. Delete, from the toolbar or the Delete key, asks for
 * confirmation, hands the selected item to DeleteFileType and then removes its row. Double-click
 * or Enter opens the selected item's editor. One instance is kept in a static field that both the
 * constructor and the Singleton property fill.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using brataVo.lorreTro;
using brataVo.lorreTro.lanraNor;
using brataVo.lorreTro.syraDex;

namespace brataVo.talmeRen.lanraNor
{
	public class frmFileTypes : brataVo.lorreTro.ComponentForm
	{
		private System.ComponentModel.IContainer components;
		//Implement as a Singleton form
		public static frmFileTypes Singleton
		{
			get
			{
				// The instance is created on first access. Because the constructor also stores
				// itself here, a form built with new is the one this property returns afterwards.
				if (m_Singleton == null)
					m_Singleton = new frmFileTypes();
				return m_Singleton;
			}
		}
		
		/// <summary>
		/// These stay null until the owner assigns them. While NewFileType is null the add button
		/// does nothing, and while DeleteFileType is null delete does nothing and shows no message.
		/// </summary>
		public brataVo.lorreTro.lanraNor.FileTypeCollection.delFileType NewFileType = null;
		public brataVo.lorreTro.lanraNor.FileTypeCollection.delDeleteFileType DeleteFileType = null;
		public brataVo.lorreTro.lanraNor.FileTypeCollection.delUpdateFileType UpdateFileType = null;

		private System.Windows.Forms.ToolBar tobFileTypes;
		private System.Windows.Forms.ToolBarButton btnAddFileType;
		private System.Windows.Forms.ToolBarButton btnDeleteFileType;
		public System.Windows.Forms.ListView lvFileTypes;
		private System.Windows.Forms.Panel pnlFileTypesDescription;
		private System.Windows.Forms.Panel pnlFileTypesListView;
		private Crownwood.Magic.Controls.GLabel lblLogsDescription;
		private System.Windows.Forms.ToolBarButton btnSeparator;
		private System.Windows.Forms.ImageList m_ilFileTypesToolbar;
		public System.Windows.Forms.ImageList m_ilFileTypesList;
		private ListViewColumnSorter lvwColumnSorter;
		private System.Windows.Forms.HelpProvider m_Help;

		public frmFileTypes()
		{
			System.Diagnostics.Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// A width of -2 makes the list view size each column to its header text.
			lvFileTypes.Columns.Add("Name",-2,HorizontalAlignment.Left);
			lvFileTypes.Columns.Add("File type",-2,HorizontalAlignment.Left);
			lvwColumnSorter = new ListViewColumnSorter();
			// Sort() in the column-click handler orders rows by this sorter's SortColumn and
			// Order.
			lvFileTypes.ListViewItemSorter = lvwColumnSorter;
		}
		public void AddFileType(object poItem)
		{
			if (poItem != null)
			{
				brataVo.lorreTro.syraDex.FileType loConnectionItem = (poItem as brataVo.lorreTro.syraDex.FileType);
				lvFileTypes.Items.Add(loConnectionItem);
				loConnectionItem.RefreshListView();
			}
		}
		public void ClearFileTypes()
		{
			lvFileTypes.Items.Clear();
		}
		private void DeleteFileTypeClick()
		{
			if(DeleteFileType != null)
			{
				// On an empty list, delete silently does nothing. With items but no selection, a
				// warning is shown instead.
				if(lvFileTypes.Items.Count > 0)
				{
					if(lvFileTypes.SelectedIndices.Count != 0)
					{
						if(MessageBox.Show("Are you sure you want to delete item ?", "Delete item", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
						{
							// MultiSelect is false, so index 0 is the single selected row.
							int iIndex = lvFileTypes.SelectedIndices[0];
							if(iIndex != -1)
							{
								// The delegate receives the item before its row is removed, so the
								// item is still in the list during the call.
								DeleteFileType((lorreTro.syraDex.FileType)lvFileTypes.SelectedItems[0]);
								lvFileTypes.Items.RemoveAt(iIndex);
							}
						}
					}
					else
					{
						MessageBox.Show("First an item needs to be selected. ","Select item", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}



		private void tobFileTypes_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == btnAddFileType)
			{
				if(NewFileType != null)
				{
					lorreTro.syraDex.FileType item = NewFileType();
					// Items whose Deleted flag is set are not added to the list.
					if(!item.Deleted)
					{
						AddFileType(item);
					}
				}
			}
			else if(e.Button == btnDeleteFileType)
			{
				DeleteFileTypeClick();
			}
		}

		private void lvFileTypes_DoubleClick(object sender, System.EventArgs e)
		{
			ItemActivate();
		}

		private void ItemActivate()
		{
			// Activating with nothing selected is a no-op.
			if(lvFileTypes.SelectedIndices.Count == 0)
				return;
			int iIndex = lvFileTypes.SelectedIndices[0];
			object item = lvFileTypes.Items[iIndex];
			((FileType)item).ShowEditor();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFileTypes));
			this.tobFileTypes = new System.Windows.Forms.ToolBar();
			this.btnAddFileType = new System.Windows.Forms.ToolBarButton();
			this.btnSeparator = new System.Windows.Forms.ToolBarButton();
			this.btnDeleteFileType = new System.Windows.Forms.ToolBarButton();
			this.m_ilFileTypesToolbar = new System.Windows.Forms.ImageList(this.components);
			this.lvFileTypes = new System.Windows.Forms.ListView();
			this.m_ilFileTypesList = new System.Windows.Forms.ImageList(this.components);
			this.pnlFileTypesDescription = new System.Windows.Forms.Panel();
			this.lblLogsDescription = new Crownwood.Magic.Controls.GLabel(this.components);
			this.pnlFileTypesListView = new System.Windows.Forms.Panel();
			this.m_Help = new System.Windows.Forms.HelpProvider();
			this.pnlFileTypesDescription.SuspendLayout();
			this.pnlFileTypesListView.SuspendLayout();
			this.SuspendLayout();
			// 
			// tobFileTypes
			// 
			this.tobFileTypes.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.btnAddFileType,
																							this.btnSeparator,
																							this.btnDeleteFileType});
			this.tobFileTypes.DropDownArrows = true;
			this.tobFileTypes.ImageList = this.m_ilFileTypesToolbar;
			this.tobFileTypes.Location = new System.Drawing.Point(0, 0);
			this.tobFileTypes.Name = "tobFileTypes";
			this.tobFileTypes.ShowToolTips = true;
			this.tobFileTypes.Size = new System.Drawing.Size(504, 36);
			this.tobFileTypes.TabIndex = 9;
			this.tobFileTypes.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobFileTypes_ButtonClick);
			// 
			// btnAddFileType
			// 
			this.btnAddFileType.ImageIndex = 0;
			this.btnAddFileType.ToolTipText = "New file type";
			// 
			// btnSeparator
			// 
			this.btnSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnDeleteFileType
			// 
			this.btnDeleteFileType.ImageIndex = 1;
			this.btnDeleteFileType.ToolTipText = "Delete file type";
			// 
			// m_ilFileTypesToolbar
			// 
			this.m_ilFileTypesToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_ilFileTypesToolbar.ImageSize = new System.Drawing.Size(24, 24);
			this.m_ilFileTypesToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilFileTypesToolbar.ImageStream")));
			this.m_ilFileTypesToolbar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvFileTypes
			// 
			this.lvFileTypes.AllowColumnReorder = true;
			this.lvFileTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFileTypes.FullRowSelect = true;
			this.lvFileTypes.GridLines = true;
			this.lvFileTypes.Location = new System.Drawing.Point(0, 36);
			this.lvFileTypes.MultiSelect = false;
			this.lvFileTypes.Name = "lvFileTypes";
			this.lvFileTypes.Size = new System.Drawing.Size(504, 398);
			this.lvFileTypes.SmallImageList = this.m_ilFileTypesList;
			this.lvFileTypes.TabIndex = 10;
			this.lvFileTypes.View = System.Windows.Forms.View.Details;
			this.lvFileTypes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFileTypes_KeyDown);
			this.lvFileTypes.DoubleClick += new System.EventHandler(this.lvFileTypes_DoubleClick);
			this.lvFileTypes.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFileTypes_ColumnClick);
			// 
			// m_ilFileTypesList
			// 
			this.m_ilFileTypesList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_ilFileTypesList.ImageSize = new System.Drawing.Size(24, 24);
			this.m_ilFileTypesList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilFileTypesList.ImageStream")));
			this.m_ilFileTypesList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlFileTypesDescription
			// 
			this.pnlFileTypesDescription.Controls.Add(this.lblLogsDescription);
			this.pnlFileTypesDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFileTypesDescription.Location = new System.Drawing.Point(0, 0);
			this.pnlFileTypesDescription.Name = "pnlFileTypesDescription";
			this.pnlFileTypesDescription.Size = new System.Drawing.Size(504, 32);
			this.pnlFileTypesDescription.TabIndex = 17;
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
			this.lblLogsDescription.TabIndex = 14;
			this.lblLogsDescription.Text = "File Types";
			this.lblLogsDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlFileTypesListView
			// 
			this.pnlFileTypesListView.Controls.Add(this.lvFileTypes);
			this.pnlFileTypesListView.Controls.Add(this.tobFileTypes);
			this.pnlFileTypesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFileTypesListView.Location = new System.Drawing.Point(0, 32);
			this.pnlFileTypesListView.Name = "pnlFileTypesListView";
			this.pnlFileTypesListView.Size = new System.Drawing.Size(504, 434);
			this.pnlFileTypesListView.TabIndex = 18;
			// 
			// m_Help
			// 
			this.m_Help.HelpNamespace = "E:\\Program Files\\accviz\\help\\brataVo\\_tmphhp\\brataVo.chm";
			// 
			// frmFileTypes
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 466);
			this.Controls.Add(this.pnlFileTypesListView);
			this.Controls.Add(this.pnlFileTypesDescription);
			this.m_Help.SetHelpKeyword(this, "filetype");
			this.m_Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "frmFileTypes";
			this.m_Help.SetShowHelp(this, true);
			this.Text = "frmFileTypes";
			this.pnlFileTypesDescription.ResumeLayout(false);
			this.pnlFileTypesListView.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Holds the one instance returned by Singleton.
		/// </summary>
		private static frmFileTypes m_Singleton = null;

		private void lvFileTypes_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorter.SortColumn )
			{
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending)
				{
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			this.lvFileTypes.Sort();
		}

		private void lvFileTypes_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The Delete and Enter keys run the same paths as the toolbar delete button and a
			// double-click.
			if(e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				DeleteFileTypeClick();
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				this.ItemActivate();
			}
		}
	}
}
