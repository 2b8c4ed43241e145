/*
 * Shows a small tool window with six buttons, one per schedule kind. A click hides and closes the
 * window, asks a caller-supplied factory delegate for a schedule of that kind and, unless it comes
 * back marked Deleted, adds it to the frmSchedules list. It then clears the schedules on the file,
 * SQL and Oracle backup forms and, for each of those forms whose delegate is set, calls that
 * delegate and passes the new schedule (or null) to the form. One shared instance is kept, and the
 * delegates are public fields that callers set before the user clicks.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using brataVo.lorreTro.lanraNor;
using brataVo.talmeRen.lanraNor;
using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulSchedule;

#endregion

namespace brataVo.talmeRen.syraDex
{
	/// <summary>
	/// Summary description for frmSchedulesToolbar.
	/// </summary>
	public class frmSchedulesToolbar : Form
	{
		/// <summary>
		/// Creates the instance on first access and returns that same object afterwards.
		/// </summary>
		public static frmSchedulesToolbar Singleton
		{
			get
			{
				if(m_Singleton == null)
					m_Singleton = new frmSchedulesToolbar();

				return m_Singleton;
			}
		}

		private System.Windows.Forms.ImageList m_ilSchedule;
		private System.Windows.Forms.ToolBar tobSchedule;
		private System.Windows.Forms.ToolBarButton btnScheduleOnce;
		private System.Windows.Forms.ToolBarButton btnScheduleDaily;
		private System.Windows.Forms.ToolBarButton btnScheduleWeekly;
		private System.Windows.Forms.ToolBarButton btnScheduleWeekMulti;
		private System.Windows.Forms.ToolBarButton btnScheduleMonthPlus;
		private System.Windows.Forms.ToolBarButton btnScheduleMonthMinus;
	    private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDescription;

		public frmSchedulesToolbar()
		{ 
			// Only debug builds check that no instance exists yet; in a release build, a second
			// construction silently replaces the stored instance.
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
			// Only a managed dispose releases the container that owns the image list; the base
			// class is always called.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each button's ImageIndex (0 to 5) selects an image in the resource ImageStream, and
		/// ButtonClick is routed to tobSchedule_ButtonClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSchedulesToolbar));
			this.m_ilSchedule = new System.Windows.Forms.ImageList(this.components);
			this.tobSchedule = new System.Windows.Forms.ToolBar();
			this.btnScheduleOnce = new System.Windows.Forms.ToolBarButton();
			this.btnScheduleDaily = new System.Windows.Forms.ToolBarButton();
			this.btnScheduleWeekly = new System.Windows.Forms.ToolBarButton();
			this.btnScheduleWeekMulti = new System.Windows.Forms.ToolBarButton();
			this.btnScheduleMonthPlus = new System.Windows.Forms.ToolBarButton();
			this.btnScheduleMonthMinus = new System.Windows.Forms.ToolBarButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_ilSchedule
			// 
			this.m_ilSchedule.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_ilSchedule.ImageSize = new System.Drawing.Size(24, 24);
			this.m_ilSchedule.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilSchedule.ImageStream")));
			this.m_ilSchedule.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tobSchedule
			// 
			this.tobSchedule.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.btnScheduleOnce,
																						   this.btnScheduleDaily,
																						   this.btnScheduleWeekly,
																						   this.btnScheduleWeekMulti,
																						   this.btnScheduleMonthPlus,
																						   this.btnScheduleMonthMinus});
			this.tobSchedule.ButtonSize = new System.Drawing.Size(62, 46);
			this.tobSchedule.DropDownArrows = true;
			this.tobSchedule.ImageList = this.m_ilSchedule;
			this.tobSchedule.Location = new System.Drawing.Point(0, 0);
			this.tobSchedule.Name = "tobSchedule";
			this.tobSchedule.ShowToolTips = true;
			this.tobSchedule.Size = new System.Drawing.Size(186, 98);
			this.tobSchedule.TabIndex = 12;
			this.tobSchedule.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobSchedule_ButtonClick);
			// 
			// btnScheduleOnce
			// 
			this.btnScheduleOnce.ImageIndex = 0;
			this.btnScheduleOnce.Text = "Once";
			this.btnScheduleOnce.ToolTipText = "Runs only once";
			// 
			// btnScheduleDaily
			// 
			this.btnScheduleDaily.ImageIndex = 1;
			this.btnScheduleDaily.Text = "Daily";
			this.btnScheduleDaily.ToolTipText = "Runs every day";
			// 
			// btnScheduleWeekly
			// 
			this.btnScheduleWeekly.ImageIndex = 2;
			this.btnScheduleWeekly.Text = "Weekly";
			this.btnScheduleWeekly.ToolTipText = "Runs every selected day of the week at selected time";
			// 
			// btnScheduleWeekMulti
			// 
			this.btnScheduleWeekMulti.ImageIndex = 3;
			this.btnScheduleWeekMulti.Text = "Multidays";
			this.btnScheduleWeekMulti.ToolTipText = "Runs several days of the week";
			// 
			// btnScheduleMonthPlus
			// 
			this.btnScheduleMonthPlus.ImageIndex = 4;
			this.btnScheduleMonthPlus.Text = "Monthly +";
			this.btnScheduleMonthPlus.ToolTipText = "Runs every selected day from the begining of the month at selected time";
			// 
			// btnScheduleMonthMinus
			// 
			this.btnScheduleMonthMinus.ImageIndex = 5;
			this.btnScheduleMonthMinus.Text = "Monthly -";
			this.btnScheduleMonthMinus.ToolTipText = "Runs every selected day from the end of the month at selected time";
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblDescription.Location = new System.Drawing.Point(16, 112);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(168, 40);
			this.lblDescription.TabIndex = 13;
			this.lblDescription.Text = "Click on a button to define new specific schedule";
			// 
			// frmSchedulesToolbar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(186, 312);
			this.Controls.Add(this.tobSchedule);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmSchedulesToolbar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schedules";
			this.ResumeLayout(false);

		}
		
		private void tobSchedule_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Stays null if no button matches, the factory delegate is null, or the schedule comes
			// back Deleted; that null is still handed to SetSchedule below.
			object NewScheduleObject = null;

			// The window is hidden and closed before any factory delegate runs.
			this.Visible = false;		
			this.Close();

			if(e.Button == btnScheduleOnce)
			{
				if(NewScheduleOnce != null)
				{
					OnceSchedule oSchedule = NewScheduleOnce();
					// A schedule marked Deleted is dropped here; it is neither listed nor passed
					// to the backup forms.
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}
			else if(e.Button == btnScheduleDaily)
			{
				if(NewScheduleDaily != null)
				{
					DaySchedule oSchedule = NewScheduleDaily();
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}
			else if(e.Button == btnScheduleWeekly)
			{	
				if(NewScheduleWeekly != null)
				{
					WeekSchedule oSchedule = NewScheduleWeekly();
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}
			else if(e.Button == btnScheduleWeekMulti)
			{	
				if(NewScheduleWeeklyMulti != null)
				{
					WeekScheduleMulti oSchedule = NewScheduleWeeklyMulti();
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}
			else if(e.Button == btnScheduleMonthPlus)
			{
				if(NewScheduleMonthPlus != null)
				{
					MonthPlusSchedule oSchedule = NewScheduleMonthPlus();
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}
			else if(e.Button == btnScheduleMonthMinus)
			{
				if(NewScheduleMonthMinus != null)
				{
					MonthMinusSchedule oSchedule = NewScheduleMonthMinus();
					if(!oSchedule.Deleted)
					{
						frmSchedules.Singleton.AddSchedule(oSchedule);
						NewScheduleObject = oSchedule;
					}
				}
			}

			// All three forms are cleared on every click, even when their delegates below are
			// null.
			frmFileBackup.Singleton.ClearSchedules();
			frmSQLDBBackup.Singleton.ClearSchedules();
			frmOracleDBBackup.Singleton.ClearSchedules();

			// On each form, the delegate runs before SetSchedule; a form whose delegate is null
			// keeps its cleared state and gets no SetSchedule call.
			if(this.ScheduleToFileBkpCombo != null)
			{	
				ScheduleToFileBkpCombo();
				frmFileBackup.Singleton.SetSchedule(NewScheduleObject);		
			}
			if(this.ScheduleToOracleBkpCombo != null)
			{	
				ScheduleToOracleBkpCombo();
				frmOracleDBBackup.Singleton.SetSchedule(NewScheduleObject);		
			}
			if(this.ScheduleToSqlBkpCombo != null)
			{	
				ScheduleToSqlBkpCombo();
				frmSQLDBBackup.Singleton.SetSchedule(NewScheduleObject);		
			}
		}

		static frmSchedulesToolbar m_Singleton = null;
		/// <summary>
		/// Factory delegates, one per button; while a delegate is null, its button creates nothing.
		/// </summary>
		public ScheduleCollection.delScheduleOnce NewScheduleOnce = null;
		public ScheduleCollection.delScheduleDaily NewScheduleDaily = null;
		public ScheduleCollection.delScheduleWeekly NewScheduleWeekly = null;
		public ScheduleCollection.delScheduleWeeklyMulti NewScheduleWeeklyMulti = null;
		public ScheduleCollection.delScheduleMonthPlus NewScheduleMonthPlus = null;
		public ScheduleCollection.delScheduleMonthMinus NewScheduleMonthMinus = null;
		/// <summary>
		/// Called once per click before SetSchedule on the matching backup form.
		/// </summary>
		public Backup.delScheduleToFileBkpCombo ScheduleToFileBkpCombo = null;
		public Backup.delScheduleToOracleBkpCombo ScheduleToOracleBkpCombo = null;
		public Backup.delScheduleToSqlBkpCombo ScheduleToSqlBkpCombo = null;
	}
}
