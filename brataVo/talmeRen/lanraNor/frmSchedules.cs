using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using belreLio;
using brataVo.lorreTro.lanraNor;

namespace brataVo.talmeRen.lanraNor
{
	public class frmSchedules : brataVo.lorreTro.ComponentForm
	{
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolBarButton btnScheduleOnce;
        private System.Windows.Forms.ToolBarButton btnScheduleDelete;
        private System.Windows.Forms.ToolBarButton btnScheduleMonthPlus;
        private System.Windows.Forms.ToolBarButton btnScheduleMonthMinus;
        private System.Windows.Forms.ToolBarButton btnScheduleWeekly;
        private System.Windows.Forms.ToolBarButton btnScheduleDaily;
        private System.Windows.Forms.ToolBar tobSchedule;
        private System.Windows.Forms.ListView lvSchedules;
        private Crownwood.Magic.Controls.GLabel lblScheduleDescription;
        private System.Windows.Forms.Panel pnlScheduleLabel;
        private System.Windows.Forms.Panel pnlScheduleListVie;
        private System.Windows.Forms.ImageList m_ilSchedule;
        private System.Windows.Forms.ToolBarButton btnSeparator;
        private System.Windows.Forms.ToolBarButton btnScheduleWeekMulti;

		public static frmSchedules Singleton
		{
			get {
                // Created on first access; the constructor also stores itself here, so there is
                // only one instance.
                if (m_Singleton == null)
                    m_Singleton = new frmSchedules();
                return m_Singleton;
			}
		}
        private static frmSchedules m_Singleton = null;

        /// <summary>
        /// A null item is ignored. Items are later cast back to schedules, so only schedule objects
        /// should be added.
        /// </summary>
        public void AddSchedule(object poItem)
        {
            if (poItem == null)
                return;

            lvSchedules.Items.Add(poItem as ListViewItem);
        }

        public void ClearSchedules()
        {
            lvSchedules.Items.Clear();
        }

		public frmSchedules()
		{
			// Fires in debug builds if a second instance is built directly while one already
			// exists.
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;

			InitializeComponent();

            lvSchedules.Columns.Add("Schedule type", -2, HorizontalAlignment.Left);
            lvSchedules.Columns.Add("Schedule time", -2, HorizontalAlignment.Left);

            lvwColumnSorter = new ListViewColumnSorter();
            this.lvSchedules.ListViewItemSorter = lvwColumnSorter;
		}
        private ListViewColumnSorter lvwColumnSorter;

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

        private void lvSchedules_DoubleClick(object sender, System.EventArgs e)
        {
            ItemActivate();
        }

        private void ItemActivate()
        {
            // Nothing happens when no row is selected.
            if (lvSchedules.SelectedIndices.Count == 0)
                return;

            // MultiSelect is off, so index 0 is the only selected row.
            int piIndex = lvSchedules.SelectedIndices[0];
            // The list rows are the schedule objects themselves, so the row is cast straight to a
            // schedule to open its editor.
            object poItem = lvSchedules.Items[piIndex];
            (poItem as lorreTro.syraDex.Schedule).ShowEditor();
        }

        // NewSchedule
        public ScheduleCollection.delScheduleOnce NewScheduleOnce = null;
        public ScheduleCollection.delScheduleDaily NewScheduleDaily = null;
        public ScheduleCollection.delScheduleWeekly NewScheduleWeekly = null;
        public ScheduleCollection.delScheduleWeeklyMulti NewScheduleWeeklyMulti = null;
        public ScheduleCollection.delScheduleMonthPlus NewScheduleMonthPlus = null;
        public ScheduleCollection.delScheduleMonthMinus NewScheduleMonthMinus = null;
        // DeleteSchedule
        public ScheduleCollection.delScheduleDelete DeleteSchedule = null;
        // Update schedule
        public ScheduleCollection.delScheduleUpdate UpdateSchedule = null;

        /// <summary>
        /// Each button calls its creation delegate only if one is attached, and otherwise does
        /// nothing. The separator button matches no branch.
        /// </summary>
        private void tobSchedule_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == btnScheduleOnce)
            {
                if (NewScheduleOnce != null)
                {
                    lorreTro.syraDex.ulSchedule.OnceSchedule schedule = NewScheduleOnce();
                    // A schedule that comes back marked Deleted is not added to the list.
                    if (!schedule.Deleted)
                        AddSchedule(schedule);
                }
            }
            else
                if (e.Button == btnScheduleDaily)
                {
                    if (NewScheduleDaily != null)
                    {
                        lorreTro.syraDex.ulSchedule.DaySchedule schedule = NewScheduleDaily();
                        if (!schedule.Deleted)
                            AddSchedule(schedule);
                    }
                }
                else
                    if (e.Button == btnScheduleWeekly)
                    {
                        if (NewScheduleWeekly != null)
                        {
                            lorreTro.syraDex.ulSchedule.WeekSchedule schedule = NewScheduleWeekly();
                            if (!schedule.Deleted)
                                AddSchedule(schedule);
                        }
                    }
                    else
                        if (e.Button == btnScheduleWeekMulti)
                        {
                            if (NewScheduleWeeklyMulti != null)
                            {
                                lorreTro.syraDex.ulSchedule.WeekScheduleMulti schedule = NewScheduleWeeklyMulti();
                                if (!schedule.Deleted)
                                    AddSchedule(schedule);
                            }
                        }
                        else
                            if (e.Button == btnScheduleMonthPlus)
                            {
                                if (NewScheduleMonthPlus != null)
                                {
                                    lorreTro.syraDex.ulSchedule.MonthPlusSchedule schedule = NewScheduleMonthPlus();
                                    if (!schedule.Deleted)
                                        AddSchedule(schedule);
                                }
                            }
                            else
                                if (e.Button == btnScheduleMonthMinus)
                                {
                                    if (NewScheduleMonthMinus != null)
                                    {
                                        lorreTro.syraDex.ulSchedule.MonthMinusSchedule schedule = NewScheduleMonthMinus();
                                        if (!schedule.Deleted)
                                            AddSchedule(schedule);
                                    }
                                }
                                else
                                    if (e.Button == btnScheduleDelete)
                                        DeleteScheduleClick();
        }

        private void DeleteScheduleClick()
        {
            // With an empty list or no delete handler, the click is ignored without a warning. A
            // non-empty list with no selection shows the warning below.
            if (DeleteSchedule != null && lvSchedules.Items.Count > 0)
                if (lvSchedules.SelectedIndices.Count != 0)
                {
                    // The schedule is only removed after the user confirms with OK.
                    if (MessageBox.Show("Are you sure you want to delete item ?", "Delete item", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        int piIndex = lvSchedules.SelectedIndices[0];
                        if (piIndex != -1)
                        {
                            // The handler is called before the row is removed, while
                            // SelectedItems[0] still refers to this schedule. Removing first would
                            // change the selection.
                            DeleteSchedule(lvSchedules.SelectedItems[0] as lorreTro.syraDex.Schedule);
                            lvSchedules.Items.RemoveAt(piIndex);
                        }
                    }
                }
                else
                    MessageBox.Show("First an item needs to be selected.", "Select item", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSchedules));
            this.tobSchedule = new System.Windows.Forms.ToolBar();
            this.btnScheduleOnce = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleDaily = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleWeekly = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleWeekMulti = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleMonthPlus = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleMonthMinus = new System.Windows.Forms.ToolBarButton();
            this.btnSeparator = new System.Windows.Forms.ToolBarButton();
            this.btnScheduleDelete = new System.Windows.Forms.ToolBarButton();
            this.m_ilSchedule = new System.Windows.Forms.ImageList(this.components);
            this.lvSchedules = new System.Windows.Forms.ListView();
            this.lblScheduleDescription = new Crownwood.Magic.Controls.GLabel(this.components);
            this.pnlScheduleLabel = new System.Windows.Forms.Panel();
            this.pnlScheduleListVie = new System.Windows.Forms.Panel();
            this.pnlScheduleLabel.SuspendLayout();
            this.pnlScheduleListVie.SuspendLayout();
            this.SuspendLayout();
            // 
            // tobSchedule
            // 
            this.tobSchedule.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnScheduleOnce,
            this.btnScheduleDaily,
            this.btnScheduleWeekly,
            this.btnScheduleWeekMulti,
            this.btnScheduleMonthPlus,
            this.btnScheduleMonthMinus,
            this.btnSeparator,
            this.btnScheduleDelete});
            this.tobSchedule.DropDownArrows = true;
            this.tobSchedule.ImageList = this.m_ilSchedule;
            this.tobSchedule.Location = new System.Drawing.Point(0, 0);
            this.tobSchedule.Name = "tobSchedule";
            this.tobSchedule.ShowToolTips = true;
            this.tobSchedule.Size = new System.Drawing.Size(504, 36);
            this.tobSchedule.TabIndex = 11;
            this.tobSchedule.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobSchedule_ButtonClick);
            // 
            // btnScheduleOnce
            // 
            this.btnScheduleOnce.ImageIndex = 0;
            this.btnScheduleOnce.ToolTipText = "Schedule for backup that runs only once";
            // 
            // btnScheduleDaily
            // 
            this.btnScheduleDaily.ImageIndex = 1;
            this.btnScheduleDaily.ToolTipText = "Schedule for backup that runs every day";
            // 
            // btnScheduleWeekly
            // 
            this.btnScheduleWeekly.ImageIndex = 2;
            this.btnScheduleWeekly.ToolTipText = "Schedule for backup that runs every selected day of the week at selected time";
            // 
            // btnScheduleWeekMulti
            // 
            this.btnScheduleWeekMulti.ImageIndex = 3;
            this.btnScheduleWeekMulti.ToolTipText = "Schedule for backup that runs several days in the week";
            // 
            // btnScheduleMonthPlus
            // 
            this.btnScheduleMonthPlus.ImageIndex = 4;
            this.btnScheduleMonthPlus.ToolTipText = "Schedule for backup that runs every selected day from the begining of the month at" +
                " selected time";
            // 
            // btnScheduleMonthMinus
            // 
            this.btnScheduleMonthMinus.ImageIndex = 5;
            this.btnScheduleMonthMinus.ToolTipText = "Schedule for backup that runs every selected day from the end of the month at sele" +
                "cted time";
            // 
            // btnSeparator
            // 
            this.btnSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btnScheduleDelete
            // 
            this.btnScheduleDelete.ImageIndex = 6;
            this.btnScheduleDelete.ToolTipText = "Delete schedule";
            // 
            // m_ilSchedule
            // 
            this.m_ilSchedule.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.m_ilSchedule.ImageSize = new System.Drawing.Size(24, 24);
            this.m_ilSchedule.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilSchedule.ImageStream")));
            this.m_ilSchedule.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lvSchedules
            // 
            this.lvSchedules.AllowColumnReorder = true;
            this.lvSchedules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSchedules.FullRowSelect = true;
            this.lvSchedules.GridLines = true;
            this.lvSchedules.Location = new System.Drawing.Point(0, 36);
            this.lvSchedules.MultiSelect = false;
            this.lvSchedules.Name = "lvSchedules";
            this.lvSchedules.Size = new System.Drawing.Size(504, 398);
            this.lvSchedules.SmallImageList = this.m_ilSchedule;
            this.lvSchedules.TabIndex = 12;
            this.lvSchedules.View = System.Windows.Forms.View.Details;
            this.lvSchedules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvSchedules_KeyDown);
            this.lvSchedules.DoubleClick += new System.EventHandler(this.lvSchedules_DoubleClick);
            this.lvSchedules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvSchedules_ColumnClick);
            // 
            // lblScheduleDescription
            // 
            this.lblScheduleDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblScheduleDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScheduleDescription.EndColor = System.Drawing.SystemColors.Control;
            this.lblScheduleDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblScheduleDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblScheduleDescription.Location = new System.Drawing.Point(0, 0);
            this.lblScheduleDescription.Name = "lblScheduleDescription";
            this.lblScheduleDescription.Size = new System.Drawing.Size(504, 32);
            this.lblScheduleDescription.TabIndex = 13;
            this.lblScheduleDescription.Text = "Schedules";
            this.lblScheduleDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlScheduleLabel
            // 
            this.pnlScheduleLabel.Controls.Add(this.lblScheduleDescription);
            this.pnlScheduleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlScheduleLabel.Location = new System.Drawing.Point(0, 0);
            this.pnlScheduleLabel.Name = "pnlScheduleLabel";
            this.pnlScheduleLabel.Size = new System.Drawing.Size(504, 32);
            this.pnlScheduleLabel.TabIndex = 14;
            // 
            // pnlScheduleListVie
            // 
            this.pnlScheduleListVie.Controls.Add(this.lvSchedules);
            this.pnlScheduleListVie.Controls.Add(this.tobSchedule);
            this.pnlScheduleListVie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScheduleListVie.Location = new System.Drawing.Point(0, 32);
            this.pnlScheduleListVie.Name = "pnlScheduleListVie";
            this.pnlScheduleListVie.Size = new System.Drawing.Size(504, 434);
            this.pnlScheduleListVie.TabIndex = 15;
            // 
            // frmSchedules
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(504, 466);
            this.Controls.Add(this.pnlScheduleListVie);
            this.Controls.Add(this.pnlScheduleLabel);
            this.Name = "frmSchedules";
            this.Text = "frmSchedules";
            this.pnlScheduleLabel.ResumeLayout(false);
            this.pnlScheduleListVie.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void lvSchedules_ColumnClick(object sender, ColumnClickEventArgs e)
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
            lvSchedules.Sort();
        }
        /// <summary>
        /// Executes when is pressed any key (navigation mainly)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvSchedules_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete and Enter do the same as the delete button and a double-click.
            if (e.KeyCode == Keys.Delete)
                DeleteScheduleClick();
            else
                if (e.KeyCode == Keys.Enter)
                    ItemActivate();
        }
	}
}
