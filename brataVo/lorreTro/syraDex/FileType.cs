using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using brataVo.lorreTro.syraDex.ulAttributes;
using System.Drawing;
using System.Drawing.Imaging;
using brataVo.talmeRen.syraDex;

namespace brataVo.lorreTro.syraDex
{
	/// <summary>
	/// This class implements all the information needed for a kind of backup file
	/// 
	/// </summary>
    public class FileType:DBEditable
    {
        /// <summary>
        /// The form for editing file types is a single shared instance.
        /// </summary>
        protected override void ResetAssociatedForm()
        {
            AssociatedForm = frmFileType.Singleton;
        }
        #region Data Members
		
		//Database fields
        protected int m_iID = -1;
        protected string m_sFileTypeName = "";
        protected string m_sIconName = "";
        protected ArrayList m_alExtension;
        #region Icon
        protected Image m_imgIcon = null;
        #endregion

        //Other data used by this class
        private BackupSolution m_bsBackup = null; //points to the backup solution singleton, used to get the datasets
		
		#endregion

		#region Properties
		
        public int ID
        {
            get { return m_iID; }
        }
        
        /// <summary>
        /// Properties marked ExchangeValue take part in the value exchange handled by DBEditable.
        /// </summary>
        [ExchangeValue]
        public string Name
        {
            get { return m_sFileTypeName; }
            set { m_sFileTypeName = value; } /* No need to Update ListView because the form will make the changes in the listview item and it has acces 
											 * to the current text in the Tetxt Property */
        }

        public string ExtensionsText
        {
            get
            {
                String sExtensions = "";
                // Example: {"*.txt", "*.log"} gives "*.txt;*.log". This throws if Extensions was
                // set to null.
                for (int i = 0; i < Extensions.Count; i++)
                {
                    if (i != 0) sExtensions += ";";
                    sExtensions += Extensions[i];
                }
                return sExtensions;
            }
        }
        
        public string DisplayName
        {
            get { return Name + "(" + ExtensionsText + ")"; }
        }
        
        [ExchangeValue]
        public string IconName
        {
            get { return m_sIconName; }
            set { m_sIconName = value; }
        }
        
        [ExchangeValue]
        public ArrayList Extensions
        {
            get { return m_alExtension; }
            set { m_alExtension = value; }
        }

        /// <summary>
        /// This throws InvalidCastException if the list holds anything other than strings.
        /// </summary>
        public string[] ExtensionsArray
        {
            get { return (string[])Extensions.ToArray(Type.GetType("System.String")); }
        }

        #region Icon
        [ExchangeValue]
        public System.Drawing.Image IconImage
        {
            get { return m_imgIcon; }
            set 
            {
                m_imgIcon = value;
                //The time has come to refresh the ListView ( if it's attached )
                RefreshListView();
            }
        }
        
        [ExchangeValue]
        public bool NewCreated
        {
            get { return m_bIsNew; }
            set { m_bIsNew = value; }
        }

        /// <summary>
        /// The icon is stored in the database as PNG bytes. This throws if IconImage is null.
        /// </summary>
        protected byte[] IconImageData
        {
            get
            {
                byte [] imageData = null;
                MemoryStream mem = new MemoryStream();
                IconImage.Save(mem, ImageFormat.Png);
                imageData = mem.ToArray();
                return imageData;
            }
        }
        #endregion		
        
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor that is used to create a new instance of the class when the 
		/// user interface is used to create a new type of file
		/// </summary>
		/// <param name="pbsBackup">the dataset used for backup tracking</param>
        public FileType(BackupSolution pbsBackup)
            :this(pbsBackup.GetID("US_FILE_TYPE"), 
					"New File Type", 
					"", //Standard icon name
					null, //No point to display extensions by default 
					pbsBackup.FileTypes.m_fForm.m_ilFileTypesList.Images[0], //Standard icon
					pbsBackup)
        {
            // This must be set after the chained constructor, which sets the fields, and before
            // InsertValues, which reads them.
            m_bIsNew = true;
            InsertValues();
        }

		/// <summary>
		/// Constructor use when the class is created by the FileTypeDAO object.
		/// It just initializes the internal variables.
		/// </summary>
		/// <param name="piID">the ID from the database of the filetype</param>
		/// <param name="psFileTypeName">the name of the type (e.g. XML file)</param>
		/// <param name="psIconName">the name of the icon used for the type</param>
		/// <param name="palExtensions">list of extensions associated with the given type</param>
		/// <param name="pimgIcon">the image related to the file type</param>
		/// <param name="pbsBackup">the backup database</param>
		public FileType(int piID, string psFileTypeName, 
                        string psIconName, 
                        ArrayList palExtensions, 
                        Image pimgIcon, BackupSolution pbsBackup)
        {
            m_iID = piID;
            m_sFileTypeName = psFileTypeName;
            m_sIconName = psIconName;
            // With no extensions, the default is "*.*", so the type matches every file.
            if (palExtensions != null)
                m_alExtension = palExtensions;
            else
            {
                m_alExtension = new ArrayList();
                m_alExtension.Add("*.*");
            }

            // Index 0 marks an icon that has no slot of its own yet in the list view image list.
            // RefreshListView uses this to decide whether to append the icon or replace it.
            ImageIndex = 0;
            // The setter calls RefreshListView, which needs ImageIndex set just above it.
            // m_bsBackup is still null at this point.
            IconImage = pimgIcon; //NOTE!!! Call it after the filetype is created; it does some processing if valid
			m_bsBackup = pbsBackup;
            UpdateListViewItem();
        }

        #endregion

        #region UI updating methods
		/// <summary>
		/// Forms the text that is displayed in the first column of the listview.
		/// The first column shows a summary for the whole row.
		/// </summary>
        private void UpdateListViewItem()
        {
            Text = Name;
            // Ensures column 1 exists before it is written.
            if (SubItems.Count == 1)
                SubItems.Add("");
            SubItems[1].Text = ExtensionsText;
        }

		/// <summary>
		/// Refreshes the display of the user interface
		/// Used by FileTypesListView to refresh between changes in extensions name and icons.
		/// </summary>
        protected override void GetValues()
        {
            base.GetValues();
            UpdateListViewItem();
        }

		/// <summary>
		/// Refreshes the listview item based on the tag (this) associated with the listview item.
		/// Used when the icon is changed.
		/// </summary>
        public void RefreshListView()
        {
            // Does nothing if the item is not attached to a ListView or there is no image.
            if (ListView != null && IconImage != null)
                if (ImageIndex == 0) //The icon is not in the imagelist of listview
                {
                    ListView.SmallImageList.Images.Add(IconImage);
                    ImageIndex = ListView.SmallImageList.Images.Count - 1;
                }
                else //Replace the icon from the same position
                {
                    // An image cannot be assigned straight into a slot here, so the new image is
                    // appended, copied into the slot, and the temporary copy is removed, leaving
                    // the count unchanged.
                    ListView.SmallImageList.Images.Add(IconImage);
                    ListView.SmallImageList.Images[ImageIndex] =
                        ListView.SmallImageList.Images[ListView.SmallImageList.Images.Count - 1];
                    ListView.SmallImageList.Images.RemoveAt(ListView.SmallImageList.Images.Count - 1);
                }
        }

		#endregion

		# region Logical part
		/// <summary>
		/// Returns a string with the current type of backup
		/// </summary>
		/// <returns>true of the type of backup i.e. XML file</returns>
		public override String ToString()
        {
            return "File type : " + this.Name;
            
        }
        
        #region DB interaction methods
        //Update the Extensions for the current Backup Type
        private void UpdateExtensionsFinal(int piFileTypeID)
        {
            // Extensions are replaced wholesale: every row for the type is deleted, then the
            // current list is inserted again.
            DeleteExtensions(piFileTypeID);
            InsertExtensions(piFileTypeID);
        }

        private void DeleteExtensions(int piID)
        {
            for (int i = 0, iMax = m_bsBackup.dsBackup.EXTENSIONS.Rows.Count; i < iMax; i++)
                if ((Convert.ToInt32(m_bsBackup.dsBackup.EXTENSIONS.Rows[i]["EX_FT_ID"]) == piID))
                {
                    // After RemoveAt the next row shifts into index i, so both the index and the
                    // limit step back.
                    m_bsBackup.dsBackup.EXTENSIONS.Rows.RemoveAt(i);
                    i--; iMax--;
                }
        }

        private void InsertExtensions(int piID)
        {
            //First of all clean up empty extensions
            for (int i = 0; i < m_alExtension.Count; i++)
            {
                // Strings are trimmed in place.
                if (m_alExtension[i] is string)
                    m_alExtension[i] = ((string)m_alExtension[i]).Trim();
                // Entries that are empty or not strings are removed. The while loop re-checks the
                // item that shifts into i, so runs of blanks are all removed.
                while (m_alExtension.Count > i &&
                       (!(m_alExtension[i] is string) || ((string)m_alExtension[i]).Length == 0))
                {
                    m_alExtension.RemoveAt(i);
                }
            }
            foreach (string sExtension in m_alExtension)
            {
                // Each extension row takes a new ID from US_EXTENSIONS plus the owning type ID.
                m_bsBackup.dsBackup.EXTENSIONS.Rows.Add(new object[]{
                m_bsBackup.GetID("US_EXTENSIONS"),
                piID,
                sExtension});
            }
        }
        

        protected override void InsertValues()
        {
            BackupXML.FILE_TYPERow file_typeRow = m_bsBackup.dsBackup.FILE_TYPE.NewFILE_TYPERow();
            file_typeRow.FT_ID = ID;
            file_typeRow.FT_Name = Name;
            file_typeRow.FT_IconName = IconName;
            // This throws if the icon is null.
            file_typeRow.FT_IconBinaryData = IconImageData;
            m_bsBackup.dsBackup.FILE_TYPE.Rows.Add(file_typeRow);
            InsertExtensions(ID);
            SaveData();
        }

        public override void DeleteValues()
        {
            // The loop breaks right after Remove, because modifying the collection while
            // enumerating it would throw on the next step.
            foreach (BackupXML.FILE_TYPERow frRow in m_bsBackup.dsBackup.FILE_TYPE.Rows)
                if (frRow.FT_ID == ID)
                {
                    m_bsBackup.dsBackup.FILE_TYPE.Rows.Remove(frRow);
                    DeleteExtensions(ID);
                    m_bIsDeleted = true;
                    SaveData();
                    break;
                }
        }

        protected override void UpdateValues()
        {
            foreach (BackupXML.FILE_TYPERow frRow in m_bsBackup.dsBackup.FILE_TYPE.Rows)
                if (frRow.FT_ID == ID)
                {
                    frRow.FT_Name = Name;
                    frRow.FT_IconName = IconName;
                    frRow.FT_IconBinaryData = IconImageData;
                    // Runs only when a matching row is found; SaveData runs either way.
                    UpdateExtensionsFinal(ID);
                    break;
                }
            SaveData();
        }

        public override void SaveData()
        {
            m_bsBackup.SaveData();
        }
        #endregion
        #endregion
    }
}
