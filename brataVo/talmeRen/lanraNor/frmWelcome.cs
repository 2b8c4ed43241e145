#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Diagnostics;

#endregion

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Rows are laid out 48 pixels apart, from y=40 down to y=376, with icons at x=40 and
	/// descriptions at x=95.
	/// </summary>
	public class frmWelcome: brataVo.lorreTro.ComponentForm
	{
		#region members
		/// <summary>
		/// Written by the constructor; Singleton only builds a new form while this is still null.
		/// </summary>
		static frmWelcome m_Singleton = null;
		private Crownwood.Magic.Controls.GLabel lblWelcomeDescription;
		private System.Windows.Forms.Panel pnlWelcomeDesc;
		private System.Windows.Forms.Label lblCopyRight;
		private System.Windows.Forms.LinkLabel linkJalsatia;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblFileTypesDesc;
		private System.Windows.Forms.Label lblScheduleDesc;
		private System.Windows.Forms.Label lblBackupsDesc;
		private System.Windows.Forms.Label lblExecuteDesc;
		/// <summary>
		/// Holds 32x32 images from the form's resources. Each icon label chooses one by ImageIndex
		/// and draws it right-aligned beside its digit text.
		/// </summary>
		private System.Windows.Forms.ImageList m_ilWelcome;
		private System.Windows.Forms.Label lblFindDataIcon;
		private System.Windows.Forms.Label lblBurnIcon;
		private System.Windows.Forms.Label lblLogsIcon;
		private System.Windows.Forms.Label lblExecuteIcon;
		private System.Windows.Forms.Label lblBackupIcon;
		private System.Windows.Forms.Label lblScheduleIcon;
		private System.Windows.Forms.Label lblFileTypeIcon;
		private Crownwood.Magic.Controls.GLabel gLabel2;
		private System.Windows.Forms.HelpProvider m_Help;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.Label lblFindDesc;
		private System.Windows.Forms.Label lblBurnDesc;
		private System.Windows.Forms.Label lblLogsDesc;
		private System.Windows.Forms.Label lblSettingsIcon;
		private System.Windows.Forms.Label lblSettingsDesc;
		private System.Windows.Forms.Panel panel1;
		#endregion
		#region Constructors
		/// <summary>
		/// Returns _Singleton object
		/// </summary>
		public static frmWelcome Singleton
		{
			// Creates the form on first access.
			get 
			{
				//Initialize frmWelcome
				if(m_Singleton == null)
					m_Singleton = new frmWelcome();

				//Return frmWelcome
				return m_Singleton;
			}
		}


		/// <summary>
		/// Registers itself as the shared instance, so a form built with new is also what Singleton
		/// returns. The assert only runs in debug builds; in release a second construction replaces
		/// the stored instance.
		/// </summary>
		public frmWelcome()
		{
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
		#region Dispose
		/// <summary>
		/// components owns the two GLabels and the image list, which were created with it, so
		/// disposing it releases them.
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
		#endregion
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Controls added first sit in front. gLabel2 is added last and fills the whole 504x466
		/// client area, so it stays behind every other control as the background.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmWelcome));
			this.lblWelcomeDescription = new Crownwood.Magic.Controls.GLabel(this.components);
			this.pnlWelcomeDesc = new System.Windows.Forms.Panel();
			this.lblCopyRight = new System.Windows.Forms.Label();
			this.linkJalsatia = new System.Windows.Forms.LinkLabel();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.lblSettingsDesc = new System.Windows.Forms.Label();
			this.lblSettingsIcon = new System.Windows.Forms.Label();
			this.m_ilWelcome = new System.Windows.Forms.ImageList(this.components);
			this.lblFindDataIcon = new System.Windows.Forms.Label();
			this.lblBurnIcon = new System.Windows.Forms.Label();
			this.lblLogsIcon = new System.Windows.Forms.Label();
			this.lblExecuteIcon = new System.Windows.Forms.Label();
			this.lblBackupIcon = new System.Windows.Forms.Label();
			this.lblScheduleIcon = new System.Windows.Forms.Label();
			this.lblFileTypesDesc = new System.Windows.Forms.Label();
			this.lblFileTypeIcon = new System.Windows.Forms.Label();
			this.lblFindDesc = new System.Windows.Forms.Label();
			this.lblBurnDesc = new System.Windows.Forms.Label();
			this.lblLogsDesc = new System.Windows.Forms.Label();
			this.lblExecuteDesc = new System.Windows.Forms.Label();
			this.lblBackupsDesc = new System.Windows.Forms.Label();
			this.lblScheduleDesc = new System.Windows.Forms.Label();
			this.gLabel2 = new Crownwood.Magic.Controls.GLabel(this.components);
			this.m_Help = new System.Windows.Forms.HelpProvider();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlWelcomeDesc.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblWelcomeDescription
			// 
			this.lblWelcomeDescription.BeginColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblWelcomeDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWelcomeDescription.EndColor = System.Drawing.SystemColors.Control;
			this.lblWelcomeDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblWelcomeDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.m_Help.SetHelpNavigator(this.lblWelcomeDescription, System.Windows.Forms.HelpNavigator.Topic);
			this.lblWelcomeDescription.Location = new System.Drawing.Point(0, 0);
			this.lblWelcomeDescription.Name = "lblWelcomeDescription";
			this.m_Help.SetShowHelp(this.lblWelcomeDescription, true);
			this.lblWelcomeDescription.Size = new System.Drawing.Size(504, 32);
			this.lblWelcomeDescription.TabIndex = 16;
			this.lblWelcomeDescription.Text = "Welcome to brataVo";
			this.lblWelcomeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlWelcomeDesc
			// 
			this.pnlWelcomeDesc.Controls.Add(this.lblWelcomeDescription);
			this.pnlWelcomeDesc.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlWelcomeDesc.Location = new System.Drawing.Point(0, 0);
			this.pnlWelcomeDesc.Name = "pnlWelcomeDesc";
			this.pnlWelcomeDesc.Size = new System.Drawing.Size(504, 32);
			this.pnlWelcomeDesc.TabIndex = 17;
			// 
			// lblCopyRight
			// 
			this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyRight.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblCopyRight.Location = new System.Drawing.Point(2, 8);
			this.lblCopyRight.Name = "lblCopyRight";
			this.lblCopyRight.Size = new System.Drawing.Size(195, 12);
			this.lblCopyRight.TabIndex = 30;
			this.lblCopyRight.Text = "Copyright © 2006 Jalsatia, All Rights Reserved. ";
			// 
			// linkJalsatia
			// 
			this.linkJalsatia.BackColor = System.Drawing.Color.Transparent;
			this.linkJalsatia.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkJalsatia.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkJalsatia.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkJalsatia.Location = new System.Drawing.Point(88, 24);
			this.linkJalsatia.Name = "linkJalsatia";
			this.linkJalsatia.Size = new System.Drawing.Size(99, 12);
			this.linkJalsatia.TabIndex = 31;
			this.linkJalsatia.TabStop = true;
			this.linkJalsatia.Text = "www.jalsatia.example";
			this.linkJalsatia.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkJalsatia_LinkClicked);
			// 
			// picLogo
			// 
			this.m_Help.SetHelpNavigator(this.picLogo, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.picLogo, "allpages");
			this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
			this.picLogo.Location = new System.Drawing.Point(8, 24);
			this.picLogo.Name = "picLogo";
			this.m_Help.SetShowHelp(this.picLogo, true);
			this.picLogo.Size = new System.Drawing.Size(72, 16);
			this.picLogo.TabIndex = 31;
			this.picLogo.TabStop = false;
			// 
			// lblSettingsDesc
			// 
			this.lblSettingsDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblSettingsDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblSettingsDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSettingsDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblSettingsDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblSettingsDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblSettingsDesc, "findbackup");
			this.lblSettingsDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSettingsDesc.Location = new System.Drawing.Point(95, 376);
			this.lblSettingsDesc.Name = "lblSettingsDesc";
			this.m_Help.SetShowHelp(this.lblSettingsDesc, true);
			this.lblSettingsDesc.Size = new System.Drawing.Size(368, 40);
			this.lblSettingsDesc.TabIndex = 17;
			this.lblSettingsDesc.Text = "Default settings, click the settins button";
			this.lblSettingsDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSettingsIcon
			// 
			this.lblSettingsIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblSettingsIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblSettingsIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSettingsIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblSettingsIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblSettingsIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblSettingsIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblSettingsIcon.ImageIndex = 8;
			this.lblSettingsIcon.ImageList = this.m_ilWelcome;
			this.lblSettingsIcon.Location = new System.Drawing.Point(40, 376);
			this.lblSettingsIcon.Name = "lblSettingsIcon";
			this.m_Help.SetShowHelp(this.lblSettingsIcon, true);
			this.lblSettingsIcon.Size = new System.Drawing.Size(56, 40);
			this.lblSettingsIcon.TabIndex = 16;
			this.lblSettingsIcon.Text = "8";
			this.lblSettingsIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ilWelcome
			// 
			this.m_ilWelcome.ImageSize = new System.Drawing.Size(32, 32);
			this.m_ilWelcome.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilWelcome.ImageStream")));
			this.m_ilWelcome.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lblFindDataIcon
			// 
			this.lblFindDataIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblFindDataIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblFindDataIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFindDataIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblFindDataIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblFindDataIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblFindDataIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblFindDataIcon.ImageIndex = 7;
			this.lblFindDataIcon.ImageList = this.m_ilWelcome;
			this.lblFindDataIcon.Location = new System.Drawing.Point(40, 328);
			this.lblFindDataIcon.Name = "lblFindDataIcon";
			this.m_Help.SetShowHelp(this.lblFindDataIcon, true);
			this.lblFindDataIcon.Size = new System.Drawing.Size(56, 40);
			this.lblFindDataIcon.TabIndex = 14;
			this.lblFindDataIcon.Text = "7";
			this.lblFindDataIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBurnIcon
			// 
			this.lblBurnIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblBurnIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblBurnIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBurnIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblBurnIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblBurnIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblBurnIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBurnIcon.ImageIndex = 6;
			this.lblBurnIcon.ImageList = this.m_ilWelcome;
			this.lblBurnIcon.Location = new System.Drawing.Point(40, 280);
			this.lblBurnIcon.Name = "lblBurnIcon";
			this.m_Help.SetShowHelp(this.lblBurnIcon, true);
			this.lblBurnIcon.Size = new System.Drawing.Size(56, 40);
			this.lblBurnIcon.TabIndex = 13;
			this.lblBurnIcon.Text = "6";
			this.lblBurnIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLogsIcon
			// 
			this.lblLogsIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblLogsIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblLogsIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLogsIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblLogsIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblLogsIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblLogsIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblLogsIcon.ImageIndex = 5;
			this.lblLogsIcon.ImageList = this.m_ilWelcome;
			this.lblLogsIcon.Location = new System.Drawing.Point(40, 232);
			this.lblLogsIcon.Name = "lblLogsIcon";
			this.m_Help.SetShowHelp(this.lblLogsIcon, true);
			this.lblLogsIcon.Size = new System.Drawing.Size(56, 40);
			this.lblLogsIcon.TabIndex = 12;
			this.lblLogsIcon.Text = "5";
			this.lblLogsIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblExecuteIcon
			// 
			this.lblExecuteIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblExecuteIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblExecuteIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblExecuteIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblExecuteIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblExecuteIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblExecuteIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblExecuteIcon.ImageIndex = 4;
			this.lblExecuteIcon.ImageList = this.m_ilWelcome;
			this.lblExecuteIcon.Location = new System.Drawing.Point(40, 184);
			this.lblExecuteIcon.Name = "lblExecuteIcon";
			this.m_Help.SetShowHelp(this.lblExecuteIcon, true);
			this.lblExecuteIcon.Size = new System.Drawing.Size(56, 40);
			this.lblExecuteIcon.TabIndex = 11;
			this.lblExecuteIcon.Text = "4";
			this.lblExecuteIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBackupIcon
			// 
			this.lblBackupIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblBackupIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblBackupIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBackupIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblBackupIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblBackupIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblBackupIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupIcon.ImageIndex = 2;
			this.lblBackupIcon.ImageList = this.m_ilWelcome;
			this.lblBackupIcon.Location = new System.Drawing.Point(40, 136);
			this.lblBackupIcon.Name = "lblBackupIcon";
			this.m_Help.SetShowHelp(this.lblBackupIcon, true);
			this.lblBackupIcon.Size = new System.Drawing.Size(56, 40);
			this.lblBackupIcon.TabIndex = 10;
			this.lblBackupIcon.Text = "3";
			this.lblBackupIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblScheduleIcon
			// 
			this.lblScheduleIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblScheduleIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblScheduleIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblScheduleIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblScheduleIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblScheduleIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblScheduleIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblScheduleIcon.ImageIndex = 1;
			this.lblScheduleIcon.ImageList = this.m_ilWelcome;
			this.lblScheduleIcon.Location = new System.Drawing.Point(40, 88);
			this.lblScheduleIcon.Name = "lblScheduleIcon";
			this.m_Help.SetShowHelp(this.lblScheduleIcon, true);
			this.lblScheduleIcon.Size = new System.Drawing.Size(56, 40);
			this.lblScheduleIcon.TabIndex = 9;
			this.lblScheduleIcon.Text = "2";
			this.lblScheduleIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFileTypesDesc
			// 
			this.lblFileTypesDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblFileTypesDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFileTypesDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFileTypesDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblFileTypesDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblFileTypesDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblFileTypesDesc, "filetypes");
			this.lblFileTypesDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFileTypesDesc.Location = new System.Drawing.Point(95, 40);
			this.lblFileTypesDesc.Name = "lblFileTypesDesc";
			this.m_Help.SetShowHelp(this.lblFileTypesDesc, true);
			this.lblFileTypesDesc.Size = new System.Drawing.Size(368, 40);
			this.lblFileTypesDesc.TabIndex = 0;
			this.lblFileTypesDesc.Text = "Define file types for file backup, click the file types button";
			this.lblFileTypesDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFileTypeIcon
			// 
			this.lblFileTypeIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblFileTypeIcon.BackColor = System.Drawing.SystemColors.HighlightText;
			this.lblFileTypeIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFileTypeIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblFileTypeIcon.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblFileTypeIcon, System.Windows.Forms.HelpNavigator.Topic);
			this.lblFileTypeIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblFileTypeIcon.ImageIndex = 0;
			this.lblFileTypeIcon.ImageList = this.m_ilWelcome;
			this.lblFileTypeIcon.Location = new System.Drawing.Point(40, 40);
			this.lblFileTypeIcon.Name = "lblFileTypeIcon";
			this.m_Help.SetShowHelp(this.lblFileTypeIcon, true);
			this.lblFileTypeIcon.Size = new System.Drawing.Size(56, 40);
			this.lblFileTypeIcon.TabIndex = 7;
			this.lblFileTypeIcon.Text = "1";
			this.lblFileTypeIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFindDesc
			// 
			this.lblFindDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblFindDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFindDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFindDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblFindDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblFindDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblFindDesc, "findbackup");
			this.lblFindDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFindDesc.Location = new System.Drawing.Point(95, 328);
			this.lblFindDesc.Name = "lblFindDesc";
			this.m_Help.SetShowHelp(this.lblFindDesc, true);
			this.lblFindDesc.Size = new System.Drawing.Size(368, 40);
			this.lblFindDesc.TabIndex = 6;
			this.lblFindDesc.Text = "Find backup wich was made early, click the find data button";
			this.lblFindDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBurnDesc
			// 
			this.lblBurnDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblBurnDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblBurnDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBurnDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblBurnDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblBurnDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblBurnDesc, "burn");
			this.lblBurnDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblBurnDesc.Location = new System.Drawing.Point(95, 280);
			this.lblBurnDesc.Name = "lblBurnDesc";
			this.m_Help.SetShowHelp(this.lblBurnDesc, true);
			this.lblBurnDesc.Size = new System.Drawing.Size(368, 40);
			this.lblBurnDesc.TabIndex = 5;
			this.lblBurnDesc.Text = "Store backups on CD, click the burn button";
			this.lblBurnDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLogsDesc
			// 
			this.lblLogsDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblLogsDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblLogsDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLogsDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblLogsDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblLogsDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblLogsDesc, "logs");
			this.lblLogsDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLogsDesc.Location = new System.Drawing.Point(95, 232);
			this.lblLogsDesc.Name = "lblLogsDesc";
			this.m_Help.SetShowHelp(this.lblLogsDesc, true);
			this.lblLogsDesc.Size = new System.Drawing.Size(368, 40);
			this.lblLogsDesc.TabIndex = 4;
			this.lblLogsDesc.Text = "Check the log files created from execution of the backups, click the logs button";
			this.lblLogsDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblExecuteDesc
			// 
			this.lblExecuteDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblExecuteDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblExecuteDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblExecuteDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblExecuteDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblExecuteDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblExecuteDesc, "execute");
			this.lblExecuteDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblExecuteDesc.Location = new System.Drawing.Point(95, 184);
			this.lblExecuteDesc.Name = "lblExecuteDesc";
			this.m_Help.SetShowHelp(this.lblExecuteDesc, true);
			this.lblExecuteDesc.Size = new System.Drawing.Size(368, 40);
			this.lblExecuteDesc.TabIndex = 3;
			this.lblExecuteDesc.Text = "Simply execute backups and watch their progress, click the execute button";
			this.lblExecuteDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBackupsDesc
			// 
			this.lblBackupsDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblBackupsDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblBackupsDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBackupsDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblBackupsDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblBackupsDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblBackupsDesc, "backups");
			this.lblBackupsDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblBackupsDesc.Location = new System.Drawing.Point(95, 136);
			this.lblBackupsDesc.Name = "lblBackupsDesc";
			this.m_Help.SetShowHelp(this.lblBackupsDesc, true);
			this.lblBackupsDesc.Size = new System.Drawing.Size(368, 40);
			this.lblBackupsDesc.TabIndex = 2;
			this.lblBackupsDesc.Text = "Define backups, you can make file backups and database backups, click the execute" +
				" button";
			this.lblBackupsDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblScheduleDesc
			// 
			this.lblScheduleDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblScheduleDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblScheduleDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblScheduleDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblScheduleDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.lblScheduleDesc, System.Windows.Forms.HelpNavigator.Topic);
			this.m_Help.SetHelpString(this.lblScheduleDesc, "schedules");
			this.lblScheduleDesc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblScheduleDesc.Location = new System.Drawing.Point(95, 88);
			this.lblScheduleDesc.Name = "lblScheduleDesc";
			this.m_Help.SetShowHelp(this.lblScheduleDesc, true);
			this.lblScheduleDesc.Size = new System.Drawing.Size(368, 40);
			this.lblScheduleDesc.TabIndex = 1;
			this.lblScheduleDesc.Text = "Define schedules when backup is going to execute, click the schedules button";
			this.lblScheduleDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gLabel2
			// 
			this.gLabel2.BeginColor = System.Drawing.SystemColors.Control;
			this.gLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gLabel2.EndColor = System.Drawing.SystemColors.ActiveCaption;
			this.gLabel2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_Help.SetHelpNavigator(this.gLabel2, System.Windows.Forms.HelpNavigator.Topic);
			this.gLabel2.Location = new System.Drawing.Point(0, 0);
			this.gLabel2.Name = "gLabel2";
			this.m_Help.SetShowHelp(this.gLabel2, true);
			this.gLabel2.Size = new System.Drawing.Size(504, 466);
			this.gLabel2.TabIndex = 65;
			// 
			// m_Help
			// 
			this.m_Help.HelpNamespace = "E:\\Program Files\\accviz\\help\\brataVo\\_tmphhp\\brataVo.chm";
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.lblCopyRight);
			this.panel1.Controls.Add(this.linkJalsatia);
			this.panel1.Controls.Add(this.picLogo);
			this.panel1.Location = new System.Drawing.Point(151, 424);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 41);
			this.panel1.TabIndex = 67;
			// 
			// frmWelcome
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(504, 466);
			this.Controls.Add(this.lblFileTypesDesc);
			this.Controls.Add(this.lblFileTypeIcon);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlWelcomeDesc);
			this.Controls.Add(this.lblExecuteDesc);
			this.Controls.Add(this.lblLogsDesc);
			this.Controls.Add(this.lblBurnDesc);
			this.Controls.Add(this.lblFindDesc);
			this.Controls.Add(this.lblScheduleIcon);
			this.Controls.Add(this.lblBackupIcon);
			this.Controls.Add(this.lblExecuteIcon);
			this.Controls.Add(this.lblLogsIcon);
			this.Controls.Add(this.lblBurnIcon);
			this.Controls.Add(this.lblFindDataIcon);
			this.Controls.Add(this.lblBackupsDesc);
			this.Controls.Add(this.lblScheduleDesc);
			this.Controls.Add(this.lblSettingsIcon);
			this.Controls.Add(this.lblSettingsDesc);
			this.Controls.Add(this.gLabel2);
			this.Name = "frmWelcome";
			this.Text = "frmWelcome";
			this.pnlWelcomeDesc.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Events
		/// <summary>
		/// Does not read the link data in e; it always opens the same address that the label shows.
		/// </summary>
		private void linkJalsatia_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Process.Start throws if iexplore.exe cannot be started, and nothing here catches it.
			System.Diagnostics.Process.Start("iexplore.exe", "www.jalsatia.example");		
		}
		#endregion
	}
}
