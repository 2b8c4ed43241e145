/*
 * Hosts three child component forms in a tab control, one per tab, loading the matching singleton
 * form into the selected page. Tab selection changes and OnShow both go through LoadTab, which
 * remembers the last form and page shown. That lets it call OnHide on the outgoing form before
 * showing a different one. OnHide on this form passes through to the last child shown.
 */
using System;
using System.Windows.Forms;


namespace brataVo.talmeRen.lanraNor
{
	public class frmBackupTabs : brataVo.lorreTro.ComponentForm
	{
		#region Variables/Properties
		/// <summary>
		/// Created lazily by the Singleton getter; the constructor also assigns it, so any instance
		/// built directly becomes the singleton.
		/// </summary>
		private static frmBackupTabs m_Singleton = null;
		public static frmBackupTabs Singleton
		{
			get
			{
				if(m_Singleton == null)
					m_Singleton = new frmBackupTabs();
				return m_Singleton;
			}
		}

		/// <summary>
		/// The last form and page passed to LoadTab; both stay null until the first load, which
		/// OnShow uses to choose the default tab.
		/// </summary>
		private brataVo.lorreTro.ComponentForm m_cfPrevForm = null;
		private Crownwood.Magic.Controls.TabPage m_tpPrevPage = null;
		#endregion

		private Crownwood.Magic.Controls.GLabel lblBackupsDescription;
		private Crownwood.Magic.Controls.TabControl tcBackups;
		private Crownwood.Magic.Controls.TabPage tpBackups;
		private Crownwood.Magic.Controls.TabPage tpNextBackups;
		private Crownwood.Magic.Controls.TabPage tpBackupsSchedules;
		private System.ComponentModel.IContainer components = null;

		public frmBackupTabs()
		{
			m_Singleton = this;
			InitializeComponent();
		}

		#region Windows Forms Designer generated code
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblBackupsDescription = new Crownwood.Magic.Controls.GLabel(this.components);
			this.tcBackups = new Crownwood.Magic.Controls.TabControl();
			this.tpBackups = new Crownwood.Magic.Controls.TabPage();
			this.tpNextBackups = new Crownwood.Magic.Controls.TabPage();
			this.tpBackupsSchedules = new Crownwood.Magic.Controls.TabPage();
			this.tpBackups.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBackupsDescription
			// 
			this.lblBackupsDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblBackupsDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupsDescription.EndColor = System.Drawing.SystemColors.Control;
			this.lblBackupsDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblBackupsDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblBackupsDescription.Location = new System.Drawing.Point(0, 0);
			this.lblBackupsDescription.Name = "lblBackupsDescription";
			this.lblBackupsDescription.Size = new System.Drawing.Size(504, 32);
			this.lblBackupsDescription.TabIndex = 16;
			this.lblBackupsDescription.Text = "Backups";
			this.lblBackupsDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcBackups
			// 
			this.tcBackups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcBackups.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.ShowAlways;
			this.tcBackups.Location = new System.Drawing.Point(0, 32);
			this.tcBackups.Name = "tcBackups";
			this.tcBackups.SelectedIndex = 0;
			this.tcBackups.SelectedTab = this.tpBackups;
			this.tcBackups.Size = new System.Drawing.Size(504, 434);
			this.tcBackups.TabIndex = 17;
			this.tcBackups.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
			this.tpBackups,
  			this.tpNextBackups,
  			this.tpBackupsSchedules});
			this.tcBackups.SelectionChanged += new System.EventHandler(this.tcBackups_SelectionChanged);
			// 
			// tpBackups
			// 
			this.tpBackups.Location = new System.Drawing.Point(0, 0);
			this.tpBackups.Name = "tpBackups";
			this.tpBackups.Size = new System.Drawing.Size(504, 409);
			this.tpBackups.TabIndex = 0;
			this.tpBackups.Title = "Backups";
			// 
			// tpNextBackups
			// 
			this.tpNextBackups.Location = new System.Drawing.Point(0, 0);
			this.tpNextBackups.Name = "tpNextBackups";
			this.tpNextBackups.Selected = false;
			this.tpNextBackups.Size = new System.Drawing.Size(504, 409);
			this.tpNextBackups.TabIndex = 1;
			this.tpNextBackups.Title = "Next Backups";
			// 
			// tpBackupsSchedules
			// 
			this.tpBackupsSchedules.Location = new System.Drawing.Point(0, 0);
			this.tpBackupsSchedules.Name = "tpBackupsSchedules";
			this.tpBackupsSchedules.Selected = false;
			this.tpBackupsSchedules.Size = new System.Drawing.Size(504, 409);
			this.tpBackupsSchedules.TabIndex = 2;
			this.tpBackupsSchedules.Title = "Backups\' Schedules";
			// 
			// frmBackupTabs
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 466);
			this.Controls.Add(this.tcBackups);
			this.Controls.Add(this.lblBackupsDescription);
			this.Name = "frmBackupTabs";
			this.Text = "frmBackupTabs";
			this.tpBackups.ResumeLayout(false);
			this.ResumeLayout(false);
		
		}
		#endregion

		#region Tab handling
		/// <summary>
		/// This method loads the supplied form inside the supplied tab and disables the caption of pfForm.
		/// </summary>
		/// <param name="ptpPage">Tab page where pfForm will reside</param>
		/// <param name="pfForm">Form that will be loaded into ptpPage</param>
		private void LoadTab(Crownwood.Magic.Controls.TabPage ptpPage, lorreTro.ComponentForm pfForm)
		{
			// Reloading the same form into the same page skips re-adding it and only raises OnShow
			// again.
			if(m_cfPrevForm == pfForm && m_tpPrevPage == ptpPage)
			{
				pfForm.OnShow();
				return;
			}
			// The previous child is hidden before the new one is added.
			if(m_cfPrevForm != null && m_tpPrevPage != null)
				m_cfPrevForm.OnHide();
			ptpPage.Controls.Add(pfForm);
			pfForm.Show();
			pfForm.Dock = System.Windows.Forms.DockStyle.Fill;
			pfForm.BringToFront();
			m_cfPrevForm = pfForm;
			m_tpPrevPage = ptpPage;
			pfForm.OnShow();
		}

		/// <summary>
		/// Resize child forms to fit the new size of the window.
		/// </summary>
		private void ResizeChildForms(Crownwood.Magic.Controls.TabPage ptpPage)
		{
			// Each control on the page is given the page's full size.
			for(int i = 0; i < ptpPage.Controls.Count; i++)
				ptpPage.Controls[i].Size = ptpPage.Size;
		}
		#endregion

		private void tcBackups_SelectionChanged(object sender, System.EventArgs e)
		{
			// A selected tab other than these three loads nothing.
			if(tcBackups.SelectedTab == tpBackups)
				LoadTab(tcBackups.SelectedTab, frmBackups.Singleton);
			else if(tcBackups.SelectedTab == tpNextBackups)
				LoadTab(tcBackups.SelectedTab, frmScheduledBackups.Singleton);
			else if(tcBackups.SelectedTab == tpBackupsSchedules)
				LoadTab(tcBackups.SelectedTab, frmBackupsSchedules.Singleton);
		}

		/// <summary>
		/// Returning to this form re-shows the last tab's form through LoadTab's same-pair branch,
		/// which only calls OnShow.
		/// </summary>
		public override void OnShow()
		{
			//Load the Backups tab if this form has just been loaded...
			if(m_tpPrevPage == null && m_cfPrevForm == null)
				LoadTab(tpBackups, frmBackups.Singleton);
			else
				LoadTab(m_tpPrevPage, m_cfPrevForm);
		}
		public override void OnHide()
		{
			if(m_cfPrevForm != null)
				m_cfPrevForm.OnHide();
		}
	}
}
