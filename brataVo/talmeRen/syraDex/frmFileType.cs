/*
 * A dialog for editing one file type: a name, an optional image file shown as a 32x32 preview, and
 * a semicolon-separated list of extensions. Callers fill and read it through Name, IconName,
 * IconImage and Extensions. Extensions splits the extension text box on semicolons when read and
 * joins the list back with semicolons when written. When the dialog closes with OK, the Closing
 * handler checks the fields in a fixed order and cancels the close at the first failure, so the
 * dialog stays open for correction. One shared instance is reached through Singleton, and the
 * constructor records it there.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

namespace brataVo.talmeRen.syraDex
{
    public class frmFileType : System.Windows.Forms.Form
    {
        #region Singleton
        /// <summary>
        /// Creates the form lazily on first access; later calls return the same instance, which the
        /// constructor has also stored.
        /// </summary>
        public static frmFileType Singleton
        {
            get
            {
                if (m_Singleton == null)
                    m_Singleton = new frmFileType();

                return m_Singleton;
            }
        }
        #endregion Singleton

        #region Private Members
        private System.Windows.Forms.TextBox tbFileTypeIcon;
        private System.Windows.Forms.TextBox tbFileTypeName;
        private System.Windows.Forms.Button bFileTypeCancel;
        private System.Windows.Forms.Label lblFileTypeExtension;
        private System.Windows.Forms.Label lblFileTypeIcon;
        private System.Windows.Forms.Label lblFileTypeName;
        private System.Windows.Forms.Button bFileTypeOK;
        private System.ComponentModel.IContainer components;
        private belreLio.belreLio tbFileTypeExtension;
        private System.Windows.Forms.Button btnIconBrowse;
        private System.Windows.Forms.PictureBox pbFileTypeIcon;
        /// <summary>
        /// Supplies image index 0 for the Browse button.
        /// </summary>
        private System.Windows.Forms.ImageList m_ilFileBackup;
        private System.Windows.Forms.OpenFileDialog m_ofdIconBrowse;
        private System.Windows.Forms.GroupBox grpFileType;

        /// <summary>
        /// Shared instance, set by the constructor rather than by the getter's assignment alone, so
        /// a directly constructed form also becomes the singleton.
        /// </summary>
        private static frmFileType m_Singleton = null;

        // Parse semicolon separated terms in tbFileTypeExtension.Text
        // to get an extension specified by piIndex  parameter
        private string GetSingleExtension(int piIndex, string psExtensionsString)
        {
            // Skips piIndex semicolon-delimited segments, then returns the text up to the next
            // semicolon or to the end. For "*.txt;*.log", index 0 stops at position 5 and returns
            // "*.txt"; index 1 removes the first six characters and returns "*.log". An index past
            // the last segment stops at the last segment, and an empty segment such as the one
            // after a trailing semicolon comes back as "".
            string l_sRemainingExtensionsString = psExtensionsString;
            string l_sSingleExtension = "";
            int i = 0;

			// Check to see is there more than one extension specified
            int l_iPosition = l_sRemainingExtensionsString.IndexOf(";");

            if (l_iPosition == -1 && l_sRemainingExtensionsString.Length != 0)
                l_sSingleExtension = l_sRemainingExtensionsString;
			
            // Each pass drops one segment plus its semicolon; the loop also ends early when no
            // semicolon remains.
            while (l_iPosition != -1 && i != piIndex)      // if there is more than one extension
            {
                // remove all previous extensions from
                // l_sRemainingExtensionsString variable
                l_sRemainingExtensionsString = l_sRemainingExtensionsString.Remove(0, l_iPosition + 1);
                l_iPosition = l_sRemainingExtensionsString.IndexOf(";");
                i++;
            }

            if (l_iPosition != -1)      // if there is more than one extension
				
                // cut the part from the beginning of the string to the semicolon position
                l_sSingleExtension = l_sRemainingExtensionsString.Substring(0, l_iPosition);
            else
                l_sSingleExtension = l_sRemainingExtensionsString;


            return l_sSingleExtension;
        }

        // Count the number of extensions for adding in a file type
        private int CountNewExtensions(string psExtensionsString)
        {
            // Result is the number of semicolons plus one, or 0 for empty text; "*.a;*.b;" gives
            // 3, the last segment being empty.
            int l_iCountNewExtensions = 1;
            string l_sRemainingExtensionsString = psExtensionsString;
            int l_iPosition = l_sRemainingExtensionsString.IndexOf(";");

            if (l_sRemainingExtensionsString.Length == 0)
                l_iCountNewExtensions = 0;

            while (l_iPosition != -1)
            {
                // remove all previous extensions from
                // l_sRemainingExtensionsString variable
                l_sRemainingExtensionsString = l_sRemainingExtensionsString.Remove(0, l_iPosition + 1);
                l_iPosition = l_sRemainingExtensionsString.IndexOf(";");
                l_iCountNewExtensions++;
            }

            return l_iCountNewExtensions;
        }
        #endregion Private Members

        #region Public Members
        /// <summary>
        /// Hides the inherited Control.Name, so the form's own control name is set through
        /// base.Name in InitializeComponent.
        /// </summary>
        public string Name
        {
            set { this.tbFileTypeName.Text = value; }
            get { return this.tbFileTypeName.Text; }
        }
		
        public string IconName
        {
            set { this.tbFileTypeIcon.Text = value; }
            get { return this.tbFileTypeIcon.Text; }
        }

        public ArrayList Extensions
        {
            get
            {
                // Splits the current box text on each read, so the list reflects edits made since
                // the setter ran.
                string l_sExtensionsString = tbFileTypeExtension.Text;
                ArrayList l_alForAdding = new ArrayList();

                for (int i = 0; i < CountNewExtensions(l_sExtensionsString); i++)
                {
                    string l_sSingleExtension = GetSingleExtension(i, l_sExtensionsString);
                    l_alForAdding.Add(l_sSingleExtension);
                }

                return l_alForAdding;
            }
            set
            {
                // Appends a semicolon after every item and then removes the last one: ["*.a",
                // "*.b"] becomes "*.a;*.b;" and then "*.a;*.b". An empty list leaves "", and
                // LastIndexOf returns -1, so nothing is removed.
                string l_sExtension = "";
                foreach (object l_oTemp in value)
                    l_sExtension += Convert.ToString(l_oTemp) + ";";

                int l_iIndex = l_sExtension.LastIndexOf(";");
                if (l_iIndex != -1)
                    l_sExtension = l_sExtension.Remove(l_iIndex, 1);

                tbFileTypeExtension.Text = l_sExtension;
            }
        }

        public Image IconImage
        {
            get { return pbFileTypeIcon.Image; }
            set { pbFileTypeIcon.Image = value; }
        }

        /// <summary>
        /// Set by callers; cleared whenever the dialog is closed with OK, even if validation
        /// cancels the close.
        /// </summary>
        private bool m_bNewCreated = false;

        public bool NewCreated
        {
            set { m_bNewCreated = value; }
            get { return m_bNewCreated; }
        }
        #endregion Public Members
        
        public frmFileType()
        {
            // A second construction trips this assertion in debug builds, since the singleton
            // already exists.
            Debug.Assert(m_Singleton == null);
            m_Singleton = this;

            InitializeComponent();
        }

        private void btnIconBrowse_Click(object sender, System.EventArgs e)
        {
            #region btnIconBrowse
            if (m_ofdIconBrowse.ShowDialog() == DialogResult.OK)
            {
                // The path goes into the icon text box before the image is loaded, so a failed
                // load must clear it again in the catch.
                string l_sBackupIcon = m_ofdIconBrowse.FileName;
                tbFileTypeIcon.Text = l_sBackupIcon;

                try
                {
                    // The second argument asks GDI+ to apply embedded color management. Any
                    // exception from loading is treated as "not an image".
                    Bitmap l_bImage = new Bitmap(l_sBackupIcon,true);
                    IconImage = l_bImage;
                }
                catch
                {
                    MessageBox.Show("Selected file is not an image file, you must select an apropriate item.",
                        "Select item", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Only the path is cleared; the preview keeps whatever image it showed before.
                    IconName = "";
                }
            }
            #endregion btnIconBrowse
        }
		
        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            #region InitializeComponent
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFileType));
            this.tbFileTypeExtension = new belreLio.belreLio();
            this.tbFileTypeIcon = new System.Windows.Forms.TextBox();
            this.tbFileTypeName = new System.Windows.Forms.TextBox();
            this.bFileTypeCancel = new System.Windows.Forms.Button();
            this.lblFileTypeExtension = new System.Windows.Forms.Label();
            this.lblFileTypeIcon = new System.Windows.Forms.Label();
            this.lblFileTypeName = new System.Windows.Forms.Label();
            this.bFileTypeOK = new System.Windows.Forms.Button();
            this.grpFileType = new System.Windows.Forms.GroupBox();
            this.pbFileTypeIcon = new System.Windows.Forms.PictureBox();
            this.btnIconBrowse = new System.Windows.Forms.Button();
            this.m_ilFileBackup = new System.Windows.Forms.ImageList(this.components);
            this.m_ofdIconBrowse = new System.Windows.Forms.OpenFileDialog();
			this.grpFileType.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbFileTypeExtension
            // 
            this.tbFileTypeExtension.ExtensionOnly = true;
            this.tbFileTypeExtension.Location = new System.Drawing.Point(11, 152);
            this.tbFileTypeExtension.Name = "tbFileTypeExtension";
            this.tbFileTypeExtension.Size = new System.Drawing.Size(432, 20);
            this.tbFileTypeExtension.TabIndex = 3;
            this.tbFileTypeExtension.Text = "*.*";
            // 
            // tbFileTypeIcon
            // 
            this.tbFileTypeIcon.Location = new System.Drawing.Point(48, 104);
            this.tbFileTypeIcon.Name = "tbFileTypeIcon";
            this.tbFileTypeIcon.Size = new System.Drawing.Size(312, 20);
            this.tbFileTypeIcon.TabIndex = 1;
            this.tbFileTypeIcon.Text = "File Type Icon";
            // 
            // tbFileTypeName
            // 
            this.tbFileTypeName.Location = new System.Drawing.Point(11, 40);
            this.tbFileTypeName.MaxLength = 100;
            this.tbFileTypeName.Name = "tbFileTypeName";
            this.tbFileTypeName.Size = new System.Drawing.Size(432, 20);
            this.tbFileTypeName.TabIndex = 0;
            this.tbFileTypeName.Text = "New File Type";
            // 
            // bFileTypeCancel
            // 
            this.bFileTypeCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bFileTypeCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bFileTypeCancel.Location = new System.Drawing.Point(384, 200);
            this.bFileTypeCancel.Name = "bFileTypeCancel";
            this.bFileTypeCancel.TabIndex = 5;
            this.bFileTypeCancel.Text = "C&ancel";
            // 
            // lblFileTypeExtension
            // 
            this.lblFileTypeExtension.Location = new System.Drawing.Point(11, 128);
            this.lblFileTypeExtension.Name = "lblFileTypeExtension";
            this.lblFileTypeExtension.Size = new System.Drawing.Size(405, 20);
            this.lblFileTypeExtension.TabIndex = 15;
            this.lblFileTypeExtension.Text = "Insert extension(s) associated with this file type separeted by semicolon";
            this.lblFileTypeExtension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFileTypeIcon
            // 
            this.lblFileTypeIcon.Location = new System.Drawing.Point(11, 72);
            this.lblFileTypeIcon.Name = "lblFileTypeIcon";
            this.lblFileTypeIcon.Size = new System.Drawing.Size(237, 20);
            this.lblFileTypeIcon.TabIndex = 13;
            this.lblFileTypeIcon.Text = "Select image that will associate the file type";
            this.lblFileTypeIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFileTypeName
            // 
            this.lblFileTypeName.Location = new System.Drawing.Point(8, 16);
            this.lblFileTypeName.Name = "lblFileTypeName";
            this.lblFileTypeName.Size = new System.Drawing.Size(344, 20);
            this.lblFileTypeName.TabIndex = 11;
            this.lblFileTypeName.Text = "Insert short name for this file type";
            this.lblFileTypeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bFileTypeOK
            // 
            this.bFileTypeOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bFileTypeOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bFileTypeOK.Location = new System.Drawing.Point(304, 200);
            this.bFileTypeOK.Name = "bFileTypeOK";
            this.bFileTypeOK.TabIndex = 4;
            this.bFileTypeOK.Text = "O&K";
            // 
            // grpFileType
            // 
            this.grpFileType.Controls.Add(this.pbFileTypeIcon);
            this.grpFileType.Controls.Add(this.tbFileTypeName);
            this.grpFileType.Controls.Add(this.tbFileTypeIcon);
            this.grpFileType.Controls.Add(this.tbFileTypeExtension);
            this.grpFileType.Controls.Add(this.lblFileTypeName);
            this.grpFileType.Controls.Add(this.lblFileTypeIcon);
            this.grpFileType.Controls.Add(this.lblFileTypeExtension);
            this.grpFileType.Controls.Add(this.btnIconBrowse);
            this.grpFileType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpFileType.Location = new System.Drawing.Point(14, 8);
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Size = new System.Drawing.Size(454, 184);
            this.grpFileType.TabIndex = 18;
            this.grpFileType.TabStop = false;
            this.grpFileType.Text = "File type properties";
            // 
            // pbFileTypeIcon
            // 
            this.pbFileTypeIcon.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pbFileTypeIcon.Image = ((System.Drawing.Image)(resources.GetObject("pbFileTypeIcon.Image")));
            this.pbFileTypeIcon.Location = new System.Drawing.Point(11, 92);
            this.pbFileTypeIcon.Name = "pbFileTypeIcon";
            this.pbFileTypeIcon.Size = new System.Drawing.Size(32, 32);
            this.pbFileTypeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbFileTypeIcon.TabIndex = 20;
            this.pbFileTypeIcon.TabStop = false;
            // 
            // btnIconBrowse
            // 
            this.btnIconBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnIconBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIconBrowse.ImageIndex = 0;
            this.btnIconBrowse.ImageList = this.m_ilFileBackup;
            this.btnIconBrowse.Location = new System.Drawing.Point(363, 104);
            this.btnIconBrowse.Name = "btnIconBrowse";
            this.btnIconBrowse.Size = new System.Drawing.Size(80, 20);
            this.btnIconBrowse.TabIndex = 2;
            this.btnIconBrowse.Text = "Browse ...";
            this.btnIconBrowse.Click += new System.EventHandler(this.btnIconBrowse_Click);
            // 
            // m_ilFileBackup
            // 
            this.m_ilFileBackup.ImageSize = new System.Drawing.Size(16, 16);
            this.m_ilFileBackup.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilFileBackup.ImageStream")));
            this.m_ilFileBackup.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // frmFileType
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(482, 232);
            this.Controls.Add(this.grpFileType);
            this.Controls.Add(this.bFileTypeCancel);
            this.Controls.Add(this.bFileTypeOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            base.Name = "frmFileType";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "File Types";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFileType_Closing);
            this.Load += new System.EventHandler(this.frmFileType_Load);
			this.grpFileType.ResumeLayout(false);
            this.ResumeLayout(false);
            #endregion InitializeComponent
        }
        #endregion

        private void frmFileType_Load(object sender, System.EventArgs e)
        {
            #region frmFileType_Load
            // Focuses the name box and selects its text so typing replaces the default name.
            tbFileTypeName.Select();
            tbFileTypeName.SelectAll();
            #endregion frmFileType_Load
        }

        // Check if there is at least three character (*.a) in extension text box
        // and after wildcard and dot characters are inserted in extension string
        private bool CorrectSingleExtension(string psExtension)
        {
            // Requires at least three characters beginning with "*."; "*.txt" and the default
            // "*.*" pass, while "*." fails on length and ".txt" fails on the first character.
            bool bCorrect = true;

            if (psExtension.Length < 3) bCorrect = false;
            else
                if (psExtension[0].ToString() != "*")
                bCorrect = false;
            else
                if (psExtension[1].ToString() != ".")
                bCorrect = false;

            return bCorrect;
        }
        
        private void frmFileType_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            #region frmFileType_Closing
            // Checks run only for OK, so Cancel always closes. Their order matters: an all-space
            // name is reported by the white-space check before the empty check, and the icon file
            // must exist only when its box holds non-blank text.
            if (this.DialogResult == DialogResult.OK)
            {
                if (WhiteSpace(Name))
                {
                    MessageBox.Show("File Type Name cannot contain white space before first" + 
                        " word and after last word.", "Wrong text!", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                    if (Name.Trim().Length == 0)
                {
                    MessageBox.Show("File Type Name cannot be empty.", "Empty field!",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                    if (tbFileTypeIcon.Text.Trim().Length != 0 && !File.Exists(tbFileTypeIcon.Text))
                {
                    MessageBox.Show("Icon File Does Not Exist. Check if icon file name is correct" +
                        " written and there are not empty spaces at the begining and at the end" +
                        " of the Icon File Name.", 
                        "File Not Exist!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                    if (tbFileTypeExtension.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Empty field is not allowed for extensions.", "Empty Fields",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                    if (WhiteSpace(tbFileTypeExtension.Text))
                {
                    MessageBox.Show("Extensions cannot contain white space before first word and" +
                        " after last word.", "Wrong text!", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                    if (!Array.TrueForAll((string[])Extensions.ToArray(typeof(string)), CorrectSingleExtension))
                {
                    MessageBox.Show("Each extension must be written as *.ext, for example *.txt.", "Wrong text!",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }

                // Runs after validation whether or not the close was cancelled.
                if (NewCreated == true)
                    NewCreated = false;
            }
            #endregion frmFileType_Closing
        }
		
        private bool WhiteSpace(string psText)
        {
            #region WhiteSpace
            // Compares the length before and after trimming plain spaces from both ends; " a"
            // gives 2 against 1 and returns true. Tabs and other white space are not counted.
            bool bWhiteSpace = false;
            char[] l_cEnabledTextTBWhitespace = new char[] { ' ' };
            int l_iTextLength = psText.Length;
            int l_iTrimmedTextLength = psText.TrimStart(l_cEnabledTextTBWhitespace).
				TrimEnd(l_cEnabledTextTBWhitespace).Length;

            if (l_iTextLength != l_iTrimmedTextLength)
                bWhiteSpace = true;

            return bWhiteSpace;
            #endregion WhiteSpace
        }
    }
}
