/*
 * Shows a small tool window where the user picks a CD drive and a first and last backup date, then
 * raises ImportBackupStructure when Import is clicked. When the form loads, it limits both date
 * pickers to today and enumerates the logical drives, keeping only CD-ROM drives in
 * availableDrives. It then fills the drive combo with their letters in the same order, so combo
 * index i and availableDrives[i] describe the same drive. The owner-draw handler relies on that
 * alignment to draw a name and icon for each entry. The two ValueChanged handlers keep the
 * pickers' bounds tied to each other, so the From date cannot pass the To date.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using brataVo.lorreTro;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using obrorio;
using brataVo.lorreTro.lanraNor;
using brataVo.lorreTro.syraDex;
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;

namespace  brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Dialog for importing a backup from a CD drive.
	/// </summary>
	public class frmImportBackup : System.Windows.Forms.Form
	{
        #region Members
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bImport;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        
        /// <summary>
        /// Set by the constructor itself, so both the Singleton getter and a direct new register
        /// the one instance.
        /// </summary>
        private static frmImportBackup m_Singleton = null;

        public delegate void ImportBackupEventHandler();
        /// <summary>
        /// Invoked with no arguments by the Import button; when nothing is attached, clicking
        /// Import does nothing.
        /// </summary>
        public frmImportBackup.ImportBackupEventHandler ImportBackupStructure;

        private System.Windows.Forms.ImageList imageList1;
        // list of the available cd drives
        private ArrayList availableDrives = new ArrayList();
        private System.Windows.Forms.ComboBox cbDrives;
        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.DateTimePicker dtpDateFrom;
        private System.Windows.Forms.DateTimePicker dtpDateTo;
        private System.Windows.Forms.Label lLoadFile;
        #endregion

        #region properties
        /// <summary>
        /// Gets the backup from date
        /// </summary>
        /// <returns>Backup From</returns>
        public DateTime BackupFromDate 
        {
            get 
            {
                // .Date drops the time part, so the range compares whole days.
                return dtpDateFrom.Value.Date;
            }
        }
        /// <summary>
        /// Gets the Backup to date
        /// </summary>
        /// <returns>BackupTo Date</returns>
        public DateTime BackupToDate 
        {
            get 
            {
                return dtpDateTo.Value.Date;
            }
        }

        /// <summary>
        /// gets name of selected Drive
        /// </summary>
        public string CDDriveName 
        {
            get 
            {
                char[] charsToTrim1 = { ' ', '(' };
                char[] charsToTrim2 = { ')' };
                string tmp;
                // Combo items are DriveInfo.Letter strings such as " (D:\)"; TrimStart removes the
                // space and "(" giving "D:\)", then TrimEnd removes ")" giving "D:\". A drive must
                // be selected, since a null SelectedItem cannot be converted to a string.
                tmp=this.cbDrives.SelectedItem.ToString();
                tmp = tmp.TrimStart(charsToTrim1);
                tmp = tmp.TrimEnd(charsToTrim2);
                return tmp;
            }
        }
        #endregion

        #region Singleton
        public static frmImportBackup Singleton 
        {
            get 
            {
                // Created lazily on first access; afterwards the same form instance is returned.
                if (m_Singleton == null)
                    m_Singleton = new frmImportBackup();
                
                return m_Singleton;
            }
        }
        #endregion

        #region Class hlper classes

        /// <summary>
        /// Value holding one drive's root path, raw drive type and volume label, and deriving the
        /// display name, the text shown after it and the image index from them.
        /// </summary>
        private struct DriveInfo 
        {
            private string letter;
            private int type;
            private string name;

            public int Type 
            {
                get 
                {
                    return type;
                }
            }

            public int Icon 
            {
                get 
                {
                    // The result indexes imageList1, so it must stay below the number of images in
                    // that list.
                    if(name == "My Computer")
                        return 0;
                    else if(type == DRIVE_CDROM)
                        return 3;
                    else if(type == DRIVE_FIXED)
                        return 2;
                    else if(type == DRIVE_REMOVABLE)
                        return 1;
                    else if(type == DRIVE_REMOTE)
                        return 4;
                    else if(type == DRIVE_RAMDISK)
                        return 5;
                    return 6;
                }
            }
                
            public string Letter 
            {
                get 
                {
                    // Wraps the root path for display, e.g. "D:\" becomes " (D:\)"; an empty
                    // letter gives an empty string.
                    if(letter != "")
                        return " (" + letter + ")";
                    return "";
                }
            }
                
            public string Name 
            {
                get 
                {
                    // A non-empty volume label wins; otherwise a generic name is chosen from the
                    // drive type.
                    if(name != "" )
                        return name;
                    else 
                    {
                        switch(Type) 
                        {
                            case DRIVE_FIXED: 
                                // letter is a root path such as "C:\", so it can be compared
                                // directly with the root of the system directory.
                                if(letter == Directory.GetDirectoryRoot(System.Environment.SystemDirectory))
                                    return "System";
                                return "Local Disc";
                                
                            case DRIVE_CDROM: return "CD Rom";
                            case DRIVE_RAMDISK: return "RAM Disc";
                            case DRIVE_REMOTE: return "Network Drive";
                            case DRIVE_REMOVABLE: 
                                if(letter == "A:\\")
                                    return "3.5 Floppy";
                                return "Removable Disc";
                        }
                        // Reached for any type not listed above, including 0.
                        return "";
                    }
                }
            }

            public DriveInfo(string strLetter,int intType,string strName) 
            {
                letter = strLetter;
                name = strName;
                type = intType;
            }
        }

        /// <summary>
        /// Takes a root path such as "C:\" and returns the numeric drive type that the DRIVE_
        /// constants compare against.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetDriveType(string driveLetter);

        [DllImport("kernel32.dll")]
        public static extern int GetVolumeInformation(
            string strPathName,        
            StringBuilder strVolumeNameBuffer,     
            int             lngVolumeNameSize,     
            out int         lngVolumeSerialNumber, 
            out int         lngMaximumComponentLength,
            out int         lngFileSystemFlags,    
            StringBuilder strFileSystemNameBuffer, 
            int             lngFileSystemNameSize  
            );


        #endregion

        #region Overides
        public frmImportBackup()
		{
			// A second instance trips this assertion in debug builds, because each instance
			// overwrites m_Singleton.
			Debug.Assert(m_Singleton == null);
			m_Singleton = this;
			
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{			
			if(disposing)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmImportBackup));
            this.bImport = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpDateTo = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.cbDrives = new System.Windows.Forms.ComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.lLoadFile = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bImport
            // 
            this.bImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bImport.Location = new System.Drawing.Point(16, 320);
            this.bImport.Name = "bImport";
            this.bImport.Size = new System.Drawing.Size(312, 24);
            this.bImport.TabIndex = 2;
            this.bImport.Text = "Import ";
            this.bImport.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtpDateFrom);
            this.groupBox1.Controls.Add(this.dtpDateTo);
            this.groupBox1.Location = new System.Drawing.Point(16, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(312, 136);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Backup Date";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Backup To:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Backup From:";
            // 
            // dtpDateFrom
            // 
            this.dtpDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDateFrom.Location = new System.Drawing.Point(24, 40);
            this.dtpDateFrom.MaxDate = new System.DateTime(2006, 2, 6, 0, 0, 0, 0);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.Size = new System.Drawing.Size(272, 20);
            this.dtpDateFrom.TabIndex = 1;
            this.dtpDateFrom.Value = new System.DateTime(2006, 2, 1, 0, 0, 0, 0);
            this.dtpDateFrom.ValueChanged += new System.EventHandler(this.dtpDateFrom_ValueChanged);
            // 
            // dtpDateTo
            // 
            this.dtpDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDateTo.Location = new System.Drawing.Point(24, 96);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.Size = new System.Drawing.Size(272, 20);
            this.dtpDateTo.TabIndex = 0;
            this.dtpDateTo.Value = new System.DateTime(2006, 2, 1, 18, 26, 21, 281);
            this.dtpDateTo.ValueChanged += new System.EventHandler(this.dtpDateTo_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(280, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "*Enter first and last day of your backup";
            // 
            // cbDrives
            // 
            this.cbDrives.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbDrives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDrives.Location = new System.Drawing.Point(16, 48);
            this.cbDrives.Name = "cbDrives";
            this.cbDrives.Size = new System.Drawing.Size(312, 21);
            this.cbDrives.TabIndex = 5;
            this.cbDrives.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnComboDrawItem);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(280, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "* Select CD Drive";
            // 
            // lLoadFile
            // 
            this.lLoadFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lLoadFile.Location = new System.Drawing.Point(16, 264);
            this.lLoadFile.Name = "lLoadFile";
            this.lLoadFile.Size = new System.Drawing.Size(304, 40);
            this.lLoadFile.TabIndex = 7;
            // 
            // frmImportBackup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(346, 360);
            this.Controls.Add(this.lLoadFile);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbDrives);
            this.Controls.Add(this.bImport);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmImportBackup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import backup";
            this.Load += new System.EventHandler(this.frmImportBackup_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Implementation
            
        // available cd drive
        const int DRIVE_CDROM=5;
        // ram disk
        const int DRIVE_RAMDISK=6;
        // network drive
        const int DRIVE_REMOTE=4;
        // floppy
        const int DRIVE_REMOVABLE=2; 
        // local drive
        const int DRIVE_FIXED=3;
            
        /// <summary>
        /// Only forwards the click; callers can use CheckParametersValidation and the date and
        /// drive properties to read the user's choices.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if(ImportBackupStructure != null)
                ImportBackupStructure();
		}
		#region Validations

        public bool CheckParametersValidation() 
        {
            // Equal dates count as valid, e.g. From and To both today returns true.
            if(this.BackupFromDate  <= this.BackupToDate)
                return true;
            else
                 return false;
        }

         #endregion
		#region show informations
	    public void ShowInformation(string sInfoText) 
        {
            MessageBox.Show(sInfoText , "Information" , MessageBoxButtons.OK , MessageBoxIcon.Information);
        }

        public void SetLoadFileLabelText(string psText) 
        {
            // Refresh repaints at once, so the text appears even while the calling code keeps the
            // UI thread busy.
            lLoadFile.Text=psText;
            lLoadFile.Refresh();
        }
        #endregion

        #region Comboboxes manage
        private void OnComboDrawItem(object sender, DrawItemEventArgs e) 
        {
            // Paints into an off-screen bitmap first, then copies it to the combo in one DrawImage
            // call.
            Bitmap bmp=new Bitmap(e.Bounds.Width, e.Bounds.Height, e.Graphics); 
            Graphics bmpGraphics=Graphics.FromImage(bmp);
                  
            int extraSpace = 0;
            if(e.Index == 0)
                extraSpace = 0;
            else 
                extraSpace = 0;
            if((e.State & DrawItemState.ComboBoxEdit) != 0)
                extraSpace = 0;

            // Index is -1 when there is no item to draw, such as an empty list.
            if(	e.Index == -1) 
                return;

            // e.Index indexes availableDrives directly, which only works because initDriveCombo
            // adds combo items in availableDrives order.
            string drvLetter = ((DriveInfo)availableDrives[e.Index]).Letter;
            string drvName = ((DriveInfo)availableDrives[e.Index]).Name;
            string text=drvName +drvLetter;
            int icon = ((DriveInfo)availableDrives[e.Index]).Icon;

            using (Brush brBack = new SolidBrush(e.BackColor)) bmpGraphics.FillRectangle(brBack, new Rectangle(0,0,bmp.Width,bmp.Height));
            // Text starts 28 pixels in, to the right of the icon, and is centred vertically: a
            // 15-pixel row with a 13-pixel font gives y = 1.
            using (Brush brFore = new SolidBrush(e.ForeColor)) bmpGraphics.DrawString(text,e.Font,
                brFore,new Point(0 + 28 + extraSpace,(bmp.Height - e.Font.Height)/2));
            // The 16x16 icon sits 6 pixels from the left at the top of the row.
            bmpGraphics.DrawImage(imageList1.Images[icon],new Rectangle(new Point(0 + 6 + extraSpace,0),new Size(16,16)));
            e.Graphics.DrawImage(bmp,e.Bounds.X,e.Bounds.Y);
            bmpGraphics.Dispose();
            bmp.Dispose();
        }
    
        /*adds the CD drive information to the 
         *available drives ArrayList
         */
    
        public void findLogicalDrives() 
        {
            string[] drives = Directory.GetLogicalDrives();

            DriveInfo driveInfo = new DriveInfo("", 0, "");
            // Cleared first, so calling this again does not duplicate drives.
            availableDrives.Clear();
        
            foreach(string drive in drives) 
            {
                int type = getDriveType(drive);
                string name = GetDriveName(drive);

                driveInfo = new DriveInfo(drive, type, name);
                // Every drive is queried for its label, but only CD-ROM drives are kept.
                if(type==DRIVE_CDROM)
                    availableDrives.Add(driveInfo);
            }
        }
        /*Finds what type of drive it is by 
         * comparing it with each of the drive 
         * types and return that value
         */
    
        public int getDriveType(string drive) 
        {
            // The raw value is one of the types, not a set of flags, so each is compared whole;
            // a RAM disk (6) is not taken for a removable drive (6 & 2 = 2).
            if(GetDriveType(drive) ==DRIVE_CDROM) 
            {
                return DRIVE_CDROM;
            }
            else if(GetDriveType(drive)==DRIVE_FIXED) 
            {
                return DRIVE_FIXED;
            }
            else if(GetDriveType(drive)==DRIVE_REMOVABLE) 
            {
                return DRIVE_REMOVABLE;
            }
            else if(GetDriveType(drive)==DRIVE_REMOTE) 
            {
                return DRIVE_REMOTE;
            }
            else if(GetDriveType(drive)==DRIVE_RAMDISK) 
            {
                return DRIVE_RAMDISK;
            }
            else
                return 0;
        }
        /// <summary>
        /// Returns the volume label; GetVolumeInformation returns 0 on failure, for example a CD
        /// drive with no disc, and then "" is returned so DriveInfo.Name falls back to "CD Rom".
        /// </summary>
        public string GetDriveName(string drive) 
        {
            // Both buffers are 256 characters, matching the sizes passed in the call.
            StringBuilder VolBuffer=new StringBuilder(256);
            int serialNum =0;
            int maxNameLen=0;
            int volFlags=0;
            StringBuilder sysBuffer=new StringBuilder(256);
            long result=0;
            result = GetVolumeInformation(drive, VolBuffer, 256
                    , out serialNum, out maxNameLen, out volFlags,
                        sysBuffer, 256);
            if(result!=0) 
            {
                return VolBuffer.ToString();
            }
            else 
            {
                return "";
            }
        }
        public void initDriveCombo() 
        {
            this.cbDrives.Items.Clear();
            int j=0;
     
            foreach(DriveInfo drive in availableDrives) 
            {
                // availableDrives already holds only CD-ROM drives, so this keeps every entry and
                // preserves index alignment with the combo.
                if(drive.Type == DRIVE_CDROM)
                    cbDrives.Items.Insert(j++,drive.Letter);
            }

            // Selecting the first drive gives CDDriveName something to read; when there is no CD
            // drive, nothing is selected.
            if(cbDrives.Items.Count > 0)
                cbDrives.SelectedIndex=0;               
        }
        #endregion

        #endregion

        private void frmImportBackup_Load(object sender, System.EventArgs e)
        {
            // MaxDate is raised to today before Value is set, because the designer's MaxDate for
            // dtpDateFrom is an older fixed date and a Value above MaxDate is rejected.
            this.dtpDateFrom.MaxDate=DateTime.Today;
            this.dtpDateTo.MaxDate=DateTime.Today;
            // Setting Value fires the ValueChanged handlers, which tie each picker's bound to the
            // other.
            this.dtpDateFrom.Value=DateTime.Today;
            this.dtpDateTo.Value=DateTime.Today;
           
            this.findLogicalDrives();
            this.initDriveCombo();
        }

        private void dtpDateFrom_ValueChanged(object sender, System.EventArgs e)
        {
            try 
            {
                // Stops the To picker from going before the From day; if the new bound is
                // rejected, the exception is dropped and the old bound stays.
                this.dtpDateTo.MinDate=this.dtpDateFrom.Value.Date;
            }
            catch 
            {
            }        
        }

        private void dtpDateTo_ValueChanged(object sender, System.EventArgs e)
        {
            try 
            {
                // Stops the From picker from going past the To value; exceptions from an
                // out-of-range bound are dropped as above.
                this.dtpDateFrom.MaxDate=this.dtpDateTo.Value;                
            }
            catch 
            {
            }                 
        }
        
    }
}
