/*
 * Main window of a backup manager. A left list of eight navigation items swaps one page at a time
 * into the right panel, while a tray icon and a timer run scheduled backups in the background.
 * Main either hands an uninstall request to msiexec or, when no other instance holds the named
 * mutex, shows a splash screen and runs this form. On Load the registration check decides whether
 * settings are restored and the timer is armed. ResetTimer asks the schedules for the wait to the
 * next run, and each Tick starts that run on a worker thread with its own BackupSolution. Closing
 * writes settings back to the XML file, and may instead hide the window to the tray or cancel a
 * running backup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using HansBlomme.Windows.Forms;
using brataVo.lorreTro;

using brataVo.talmeRen.lanraNor;

using brataVo.lorreTro.syraDex;

namespace brataVo.talmeRen
{
	public class frmBackupManage : System.Windows.Forms.Form
	{
    private static frmBackupManage m_Singleton = null;
    /// <summary>
    /// Holds the loaded settings and schedules; stays null when the trial has expired, so every use
    /// of it is behind m_trialExpire or a null check.
    /// </summary>
    private BackupSolution m_bsBackup = null;
    /// <summary>
    /// Full path of BackupXML.xml, fixed against the current directory at construction; Closing
    /// writes the data set there.
    /// </summary>
    private string m_sBackupXML = null;

    private string m_sWorkingDirectory = @".";
    /// <summary>
    /// On the first get after it is set to ".", the value is replaced by the full path of the
    /// current directory, so later gets return that absolute path.
    /// </summary>
    public string WorkingDirectory
    {
      get
      {
        if (m_sWorkingDirectory == @".")
        {
          DirectoryInfo dirWorkingDirectory = new DirectoryInfo(m_sWorkingDirectory);
          m_sWorkingDirectory = dirWorkingDirectory.FullName;
        }
        return m_sWorkingDirectory;
      }
      set
      {
        m_sWorkingDirectory = value;
      }
    }

    /// <summary>
    /// The constructor also stores itself here, so for the form run by Main this returns that
    /// instance rather than creating a second one.
    /// </summary>
    public static frmBackupManage Singleton
    {
      get
      {
        if (m_Singleton == null)
          m_Singleton = new frmBackupManage();
        return m_Singleton;
      }
    }

    private System.Windows.Forms.Panel pLeft;
    private System.Windows.Forms.Panel pRight;
    private System.Windows.Forms.ListView lvLeft;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private HansBlomme.Windows.Forms.NotifyIcon m_niBackupTray;
    private System.Windows.Forms.ContextMenu m_cmMenu;
    /// <summary>
    /// Schedule the armed timer will start; null when the wait was capped at int.MaxValue.
    /// </summary>
    private Schedule m_sNextSchedule = null;
    private Schedule m_sCurrentSchedule = null;
    private Thread m_tExecScheduledBackup = null;
    /// <summary>
    /// Solution of the scheduled run in progress, replaced on every run; Closing checks it to
    /// cancel that run.
    /// </summary>
    public BackupSolution m_bsScheduleSolution = null;
    private System.Windows.Forms.Timer m_tTimer;
    private System.Windows.Forms.ImageList m_ilLeft32;
    private brataVo.lorreTro.IconList ilIcons;
    private brataVo.lorreTro.ListViewItemHover lvihFileTypes = null;
    private brataVo.lorreTro.ListViewItemHover lvihSchedules = null;
    private brataVo.lorreTro.ListViewItemHover lvihBackups = null;
    private brataVo.lorreTro.ListViewItemHover lvihExecute = null;
    private brataVo.lorreTro.ListViewItemHover lvihLogs = null;
    private brataVo.lorreTro.ListViewItemHover lvihBurn = null;
    private brataVo.lorreTro.ListViewItemHover lvihFindBackup = null;
    private brataVo.lorreTro.ListViewItemHover lvihSettings = null;
    private System.ServiceProcess.ServiceController IMAPIService;
    private System.Windows.Forms.HelpProvider m_Help;

    /// <summary>
    /// Set only by the expired branch of Load; it makes Closing skip saving, because no settings
    /// were loaded.
    /// </summary>
    private bool m_trialExpire = false;
    /// <summary>
    /// When true, Load and ItemActivate skip the registration check and act as a trial.
    /// </summary>
    public bool m_runFirstTime = false;


    static string AppGuid = "4B8CB7C2-1BD3-4db4-AFF0-A398466C5EEF";
    static Mutex mutex;

    [STAThread]
    static void Main()
    {
      string[] args = Environment.GetCommandLineArgs();
      string[] split;
      string sProductCode;
      string folderPath;
      string MSIEXEC;
      System.Diagnostics.ProcessStartInfo psiMSIEXEC;

      // Arguments are matched as "/u=<code>", case-insensitively on the switch. On a match the
      // process exits after the check, and starts msiexec /x only when the code parses as a GUID.
      foreach (string s in args)
      {
        split = s.Split('=');
        if (split[0].ToLower() == "/u")
        {
          split = s.Split('=');
          sProductCode = split[1];
          Guid gProductCode;
          if (Guid.TryParse(sProductCode, out gProductCode))
          {
            folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            MSIEXEC = Path.Combine(folderPath, "msiexec.exe");
            psiMSIEXEC = new System.Diagnostics.ProcessStartInfo(MSIEXEC);
            psiMSIEXEC.Arguments = "/x " + sProductCode;
            psiMSIEXEC.UseShellExecute = false;
            System.Diagnostics.Process.Start(psiMSIEXEC);
          }

          return;
        }
      }

      // This code runs only when no uninstall switch was given.
      Application.EnableVisualStyles();
      Application.DoEvents();
      if (! InstanceExists)
      {
        frmSplash.ShowSplashScreen();
        Application.Run(new frmBackupManage());
      }
    }

    static bool InstanceExists
    {
      get
      {
        bool isNewInstance;
        // The mutex lives in the per-session Local namespace. isNewInstance is false when another
        // process already created it, and the static field keeps this handle alive for the life of
        // the process.
        mutex = new Mutex(false, @"Local\" + AppGuid, out isNewInstance);
        return !isNewInstance;
      }
    }

    public frmBackupManage()
    {
      // Only one main form may exist; registering it here lets pages reach it through Singleton.
      System.Diagnostics.Debug.Assert(m_Singleton == null);
      m_Singleton = this;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      FileInfo fiBackupXML = new FileInfo ("BackupXML.xml");
      m_sBackupXML = fiBackupXML.FullName;

      // The welcome page goes into the right panel before the navigation list is filled.
      LoadFormRight(frmWelcome.Singleton);
      CreateLeftListView();
    }

    /// <summary>
    /// Each item gets a normal and a hover icon index, the hover one being eight higher (Logs is 4
    /// and 12). The fields keep the items so ItemActivate can find the clicked one by reference.
    /// </summary>
    private void CreateLeftListView()
    {
      lvLeft.Items.Clear();
      lvLeft.Items.Add(lvihFileTypes = new ListViewItemHover("File Types", 0, 8));
      lvLeft.Items.Add(lvihSchedules = new ListViewItemHover("Schedules", 1, 9));
      lvLeft.Items.Add(lvihBackups = new ListViewItemHover("Backups", 2, 10));
      lvLeft.Items.Add(lvihExecute = new ListViewItemHover("Execute", 3, 11));
      lvLeft.Items.Add(lvihLogs = new ListViewItemHover("Logs", 4, 12));
      lvLeft.Items.Add(lvihBurn = new ListViewItemHover("Burn", 5, 13));
      lvLeft.Items.Add(lvihFindBackup = new ListViewItemHover("Find Backup", 6, 14));
      lvLeft.Items.Add(lvihSettings = new ListViewItemHover("Settings", 7, 15));

    }

    private void CreateContextMenu()
    {
      MenuItem iExit = new MenuItem("E&xit");
      iExit.Click += new EventHandler(miExit_Click);

      // Cleared first so that calling this again does not add a second Exit entry.
      m_cmMenu.MenuItems.Clear();
      m_cmMenu.MenuItems.Add(iExit);
    }

    public void SetErrorLogsIcons()
    {
      // Swaps the Logs item to its error icons (16/17) and the tray to ilIcons[2];
      // SetNormalLogsIcons restores 4/12 and ilIcons[0]. Refresh repaints the list with the new
      // indexes.
      lvihLogs.NormalIconIndex = 16;
      lvihLogs.HoverIconIndex = 17;
      m_niBackupTray.Icon = ilIcons[2];
      lvLeft.Refresh();
    }

    public void SetNormalLogsIcons()
    {
      lvihLogs.NormalIconIndex = 4;
      lvihLogs.HoverIconIndex = 12;
      m_niBackupTray.Icon = ilIcons[0];
      lvLeft.Refresh();
    }

    private void ResizeFormsForPanel (Panel pPanel)
    {
      // Every page hosted in a panel is stretched to the full panel size.
      for (int i = 0; i < pPanel.Controls.Count; i ++)
        pPanel.Controls[i].Size = pPanel.Size;
    }

    private void ResizeForms()
    {
      ResizeFormsForPanel(pLeft);
      ResizeFormsForPanel(pRight);
    }

    private void LoadForm(ComponentForm pfForm, Control ppnlPanel)
    {
      ppnlPanel.Controls.Add(pfForm);      
      ResizeForms();
      pfForm.Show();
      pfForm.BringToFront();
    }

    private ComponentForm m_cfPrevForm = null;
    /// <summary>
    /// The previous page is removed and told OnHide before the new one is added, so only one page
    /// sits in the right panel. OnShow comes last, after the page is visible and recorded as
    /// current.
    /// </summary>
    private void LoadFormRight(ComponentForm pfForm)
    {
      if (m_cfPrevForm != null)
      {
        pRight.Controls.Remove(m_cfPrevForm);
        m_cfPrevForm.OnHide();
      }
      pRight.Controls.Add(pfForm);
      ResizeForms();
      pfForm.Show();
      pfForm.BringToFront();
      m_cfPrevForm = pfForm;

      pfForm.OnShow();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null)
          components.Dispose();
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBackupManage));
      this.pLeft = new System.Windows.Forms.Panel();
      this.lvLeft = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.m_ilLeft32 = new System.Windows.Forms.ImageList(this.components);
      this.pRight = new System.Windows.Forms.Panel();
      this.m_niBackupTray = new HansBlomme.Windows.Forms.NotifyIcon(this.components);
      this.m_cmMenu = new System.Windows.Forms.ContextMenu();
      this.m_tTimer = new System.Windows.Forms.Timer(this.components);
      this.ilIcons = new brataVo.lorreTro.IconList();
      this.m_Help = new System.Windows.Forms.HelpProvider();
      this.IMAPIService = new System.ServiceProcess.ServiceController();
      this.pLeft.SuspendLayout();
      this.SuspendLayout();
      // 
      // pLeft
      // 
      this.pLeft.Controls.Add(this.lvLeft);
      this.pLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.pLeft.Location = new System.Drawing.Point(0, 0);
      this.pLeft.Name = "pLeft";
      this.pLeft.Size = new System.Drawing.Size(104, 466);
      this.pLeft.TabIndex = 0;
      // 
      // lvLeft
      // 
      this.lvLeft.Activation = System.Windows.Forms.ItemActivation.OneClick;
      this.lvLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                             this.columnHeader1});
      this.lvLeft.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvLeft.FullRowSelect = true;
      this.m_Help.SetHelpNavigator(this.lvLeft, System.Windows.Forms.HelpNavigator.Topic);
      this.m_Help.SetHelpString(this.lvLeft, "allpages");
      this.lvLeft.LargeImageList = this.m_ilLeft32;
      this.lvLeft.Location = new System.Drawing.Point(0, 0);
      this.lvLeft.Name = "lvLeft";
      this.m_Help.SetShowHelp(this.lvLeft, true);
      this.lvLeft.Size = new System.Drawing.Size(104, 466);
      this.lvLeft.TabIndex = 0;
      this.lvLeft.ItemActivate += new System.EventHandler(this.lvLeft_ItemActivate);
      this.lvLeft.MouseLeave += new System.EventHandler(this.lvLeft_MouseLeave);
      this.lvLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvLeft_MouseMove);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Width = 105;
      // 
      // m_ilLeft32
      // 
      this.m_ilLeft32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.m_ilLeft32.ImageSize = new System.Drawing.Size(32, 32);
      this.m_ilLeft32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilLeft32.ImageStream")));
      this.m_ilLeft32.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // pRight
      // 
      this.pRight.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_Help.SetHelpNavigator(this.pRight, System.Windows.Forms.HelpNavigator.Topic);
      this.pRight.Location = new System.Drawing.Point(104, 0);
      this.pRight.Name = "pRight";
      this.m_Help.SetShowHelp(this.pRight, true);
      this.pRight.Size = new System.Drawing.Size(504, 466);
      this.pRight.TabIndex = 1;
      // 
      // m_niBackupTray
      // 
      this.m_niBackupTray.ContextMenu = this.m_cmMenu;
      this.m_niBackupTray.Icon = ((System.Drawing.Icon)(resources.GetObject("m_niBackupTray.Icon")));
      this.m_niBackupTray.Text = "Backup";
      this.m_niBackupTray.Visible = true;
      this.m_niBackupTray.DoubleClick += new HansBlomme.Windows.Forms.NotifyIcon.DoubleClickEventHandler(this.m_niBackupTray_DoubleClick);
      // 
      // m_tTimer
      // 
      this.m_tTimer.Tick += new System.EventHandler(this.m_tTimer_Tick);
      // 
      // ilIcons
      // 
      this.ilIcons.Icon0 = ((System.Drawing.Icon)(resources.GetObject("ilIcons.Icon0")));
      this.ilIcons.Icon1 = ((System.Drawing.Icon)(resources.GetObject("ilIcons.Icon1")));
      this.ilIcons.Icon2 = ((System.Drawing.Icon)(resources.GetObject("ilIcons.Icon2")));
      // 
      // m_Help
      // 
      this.m_Help.HelpNamespace = @"E:\Program Files\accviz\help\brataVo\_tmphhp\brataVo.chm";
      // 
      // IMAPIService
      // 
      this.IMAPIService.MachineName = "aa";
      this.IMAPIService.ServiceName = "ImapiService";
      // 
      // frmBackupManage
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(608, 466);
      this.Controls.Add(this.pRight);
      this.Controls.Add(this.pLeft);
      this.m_Help.SetHelpKeyword(this, "welcome");
      this.m_Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(616, 500);
      this.Name = "frmBackupManage";
      this.m_Help.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "brataVos Manager";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBackupManage_Closing);
      this.SizeChanged += new System.EventHandler(this.frmBackupManage_SizeChanged);
      this.Load += new System.EventHandler(this.frmBackupManage_Load);
      this.pLeft.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Form Events
    private void frmBackupManage_Load(object sender, System.EventArgs e)
    {
      Registration.ulRegistration rRegistration = new Registration.ulRegistration();
      string sTitle = "";
      // First run and a permitted registration both load the settings, restore the window position
      // and size, build the tray menu and arm the timer; they differ only in the title. Creating
      // frmExecuteSchedule here makes it the instance its Singleton returns later.
      if (m_runFirstTime)
      {
        sTitle = "brataVos Manager (TRIAL Version)";
        frmExecuteSchedule fmInit = new frmExecuteSchedule();
        m_sWorkingDirectory = @".";
        m_bsBackup = new BackupSolution(false);
        // An empty saved location means none was stored, so the form keeps CenterScreen.
        if (m_bsBackup.Settings.StartLocation != Point.Empty)
        {
          this.StartPosition = FormStartPosition.Manual;
          this.Location = m_bsBackup.Settings.StartLocation;
        }
        if (m_bsBackup.Settings.StartSize != Size.Empty)
          this.Size = m_bsBackup.Settings.StartSize;
        this.WindowState = m_bsBackup.Settings.WindowState;
        CreateContextMenu();
        ResetTimer();
      }
      else if (rRegistration.CanRun())
      {
        if (rRegistration.IsTrialVersion())
          sTitle = "brataVos Manager (TRIAL Version)";
        else
          sTitle = "brataVos Manager";

        frmExecuteSchedule fmInit = new frmExecuteSchedule();
        m_sWorkingDirectory = @".";
        m_bsBackup = new BackupSolution(false);
        if (m_bsBackup.Settings.StartLocation != Point.Empty)
        {
          this.StartPosition = FormStartPosition.Manual;
          this.Location = m_bsBackup.Settings.StartLocation;
        }
        if (m_bsBackup.Settings.StartSize != Size.Empty)
          this.Size = m_bsBackup.Settings.StartSize;
        this.WindowState = m_bsBackup.Settings.WindowState;
        CreateContextMenu();
        ResetTimer();
      }
      else
      {
        // Expired: nothing is loaded and the timer is not armed; the settings page is shown on its
        // registration page instead.
        sTitle = "brataVos Manager (TRIAL Version)";
        MessageBox.Show("The trial version has expired! Please purchase the licence", "Trial version expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
        frmSettings.Singleton.OpenRegistrationPage();
        LoadFormRight(frmSettings.Singleton);
        m_trialExpire = true;
      }

      Singleton.Text = sTitle;
    }

    private void frmBackupManage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // With an expired trial nothing is saved and the close goes ahead unchallenged.
      if (m_trialExpire == false)
      {
        if (m_cfPrevForm != null)
          m_cfPrevForm.OnHide();
        // The state is saved first, then the form is set to Normal so that the size and location
        // stored are the restored bounds rather than the minimized or maximized ones. Settings are
        // written before the close is decided, so they are saved even when the close is cancelled.
        m_bsBackup.Settings.WindowState = this.WindowState;
        this.WindowState = FormWindowState.Normal;
        m_bsBackup.Settings.StartSize = this.Size;
        m_bsBackup.Settings.StartLocation = this.Location;
        m_bsBackup.Settings.UpdateValues();
        m_bsBackup.dsBackup.WriteXml (m_sBackupXML);

        // Order of checks: Exit from the tray always closes; otherwise the Minimize setting hides
        // to the tray instead, then AskClose asks the user, else the form closes.
        if (m_bExitTray)
          e.Cancel = false;
        else if (m_bsBackup.Settings.Minimize)
        {
          e.Cancel = true;
          this.WindowState = FormWindowState.Minimized;
          this.ShowInTaskbar = false;
        }
        else if (m_bsBackup.Settings.AskClose)
        {
          DialogResult drResult;
          drResult = MessageBox.Show("Are you sure that you want to close this program?", "brataVo",
            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
          e.Cancel = (drResult == DialogResult.Cancel);
        }
        else
          e.Cancel = false;

        // A running backup gives one more chance to keep the program open. If both runs are
        // working, only the scheduled one is cancelled.
        if (e.Cancel == false)
          if ((m_bsScheduleSolution != null && m_bsScheduleSolution.IsWorking) || m_bsBackup.IsWorking)
          {
            bool Continue = true;
            if (m_bsBackup.Settings.AskTerminate)
            {
              DialogResult drResult;
              drResult = MessageBox.Show("A backup is currently working. Closing this program will terminate the backup running. Are you sure that you want to close this program?",
                "brataVos Manager", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
              if (drResult == DialogResult.Cancel)
                Continue = false;
            }
            if (Continue)
            {
              if (m_bsScheduleSolution != null && m_bsScheduleSolution.IsWorking)
                m_bsScheduleSolution.CancelScheduledBackup();
              else if (m_bsBackup.IsWorking)
                m_bsBackup.CancelBackup();
            }
            e.Cancel = (Continue == false);
          }
      }
    }

    private void frmBackupManage_SizeChanged(object sender, System.EventArgs e)
    {
      ResizeForms();
      // The taskbar button is hidden only when the window is minimized and HideMinimized is set;
      // the null check covers size changes before Load and after an expired trial.
      this.ShowInTaskbar = (this.WindowState != FormWindowState.Minimized || m_bsBackup == null || m_bsBackup.Settings.HideMinimized == false);
    }

    private void lvLeft_ItemActivate(object sender, System.EventArgs e)
    {
      Registration.ulRegistration rRegistration = new Registration.ulRegistration();
      // The first-run and permitted branches route alike. When neither holds, clicks are ignored
      // and the settings page stays.
      if (m_runFirstTime)
      {
        if (lvLeft.SelectedItems.Count > 0)
        {
          if (lvLeft.SelectedItems[0] == lvihFileTypes)
            LoadFormRight(frmFileTypes.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihSchedules)
            LoadFormRight(frmSchedules.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihBackups)
            LoadFormRight(frmBackupTabs.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihExecute)
            LoadFormRight(frmExecute.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihLogs)
            LoadFormRight(frmLogs.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihBurn)
            LoadFormRight(frmBurn.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihFindBackup)
            LoadFormRight(frmFindBackup.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihSettings)
            LoadFormRight(frmSettings.Singleton);
          // Clearing the selection keeps no navigation item highlighted after its page opens.
          lvLeft.SelectedItems[0].Selected = false;
        }
      }
      else if (rRegistration.CanRun())
      {
        if (lvLeft.SelectedItems.Count > 0)
        {
          if (lvLeft.SelectedItems[0] == lvihFileTypes)
            LoadFormRight(frmFileTypes.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihSchedules)
            LoadFormRight(frmSchedules.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihBackups)
            LoadFormRight(frmBackupTabs.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihExecute)
            LoadFormRight(frmExecute.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihLogs)
            LoadFormRight(frmLogs.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihBurn)
            LoadFormRight(frmBurn.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihFindBackup)
            LoadFormRight(frmFindBackup.Singleton);
          else if (lvLeft.SelectedItems[0] == lvihSettings)
            LoadFormRight(frmSettings.Singleton);
          lvLeft.SelectedItems[0].Selected = false;
        }
      }

    }

    private void lvLeft_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // GetItemAt gives null over empty space, which fails the type check, so nothing changes
      // there.
      System.Windows.Forms.ListViewItem lviMouseOver =  lvLeft.GetItemAt(e.X, e.Y);
      if (lviMouseOver is brataVo.lorreTro.ListViewItemHover)
        ((brataVo.lorreTro.ListViewItemHover)lviMouseOver).HoverEfect();
    }

    private void lvLeft_MouseLeave(object sender, System.EventArgs e)
    {
      foreach (System.Windows.Forms.ListViewItem lviLeftItem in lvLeft.Items)
        if (lviLeftItem is brataVo.lorreTro.ListViewItemHover)
          (lviLeftItem as brataVo.lorreTro.ListViewItemHover).NormalEfect();
    }
    #endregion

    #region Tray menu click

    private bool m_bExitTray = false;
    private void miExit_Click(object sender, System.EventArgs e)
    {
      // The flag must be set before Close so that Closing skips the minimize and AskClose
      // branches; the running-backup prompt still applies.
      m_bExitTray = true;
      this.Close();
    }
    #endregion
    #region Backup exec
    /// <summary>
    /// Runs on the worker thread started by the timer. The schedule is copied to a local first so a
    /// later tick that reassigns m_sCurrentSchedule does not change this run.
    /// </summary>
    private void ExecBackup()
    {
      Schedule msCurrentSchedule = m_sCurrentSchedule;
      this.SetWorkingIcon();
      m_bsScheduleSolution = new BackupSolution(true);
      m_bsScheduleSolution.ExecuteNextBackup(msCurrentSchedule);
    }

    public void SetWorkingIcon()
    {
      m_niBackupTray.Icon = ilIcons[1];
    }

    public void SetNormalIcon()
    {
      m_niBackupTray.Icon = ilIcons[0];
      // Besides restoring the tray icon, this reloads the logs of the main solution.
      m_bsBackup.LoadLogs();
    }

    private void m_tTimer_Tick(object sender, System.EventArgs e)
    {
      // Stopped first so the timer cannot fire again while this run starts; ResetTimer re-arms it
      // afterwards.
      m_tTimer.Stop();
      // No schedule is due when the wait was cut to the longest interval a timer takes.
      if (m_sNextSchedule == null) { ResetTimer(); return; }
      frmExecuteSchedule.Singleton.Show();
      frmExecuteSchedule.Singleton.BringToFront();
      m_sCurrentSchedule = m_sNextSchedule;
      m_tExecScheduledBackup = new System.Threading.Thread(new System.Threading.ThreadStart(ExecBackup));
      m_tExecScheduledBackup.Start();

      ResetTimer ();
    }

    private void m_niBackupTray_DoubleClick(object sender, System.EventArgs e)
    {
      // Double-click toggles between hidden in the tray and normal; a maximized window, or one
      // minimized with its taskbar button, is left as it is.
      if (this.WindowState == FormWindowState.Minimized && this.ShowInTaskbar == false)
      {
        this.WindowState = FormWindowState.Normal;
        this.ShowInTaskbar = true;
        this.Visible = true;
        this.Show ();
      }
      else if (this.WindowState == FormWindowState.Normal && this.ShowInTaskbar == true)
      {
        this.WindowState = FormWindowState.Minimized;
        this.ShowInTaskbar = false;
      }
    }

    /// <summary>
    /// Needs m_bsBackup loaded, so it is only called after Load has created it.
    /// </summary>
    public void ResetTimer()
    {
      int iMilliseconds = 0;
      // A result of 0 is asked for again. Only a positive result arms the timer; a negative one
      // stops it until the next ResetTimer call.
      while (iMilliseconds == 0)
        iMilliseconds = m_bsBackup.Schedules.GetNextTimeInMilli(DateTime.Now);

      if (iMilliseconds > 0)
      {
        m_tTimer.Interval = iMilliseconds;
        // For example, a result of 90000 fires the timer in 90 seconds with the schedule the
        // solution reports next; a result of exactly int.MaxValue stores null so Tick only
        // re-arms.
        m_sNextSchedule = iMilliseconds < int.MaxValue ? m_bsBackup.NextSchedule : null;
        m_tTimer.Start();
      }
      else
        m_tTimer.Stop();
    }

#endregion

  }
}
