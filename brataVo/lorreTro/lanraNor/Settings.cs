/*
 * Holds the program settings and moves them between three places: the SETINGS table of the backup
 * dataset, these properties and the settings form. Properties marked DBField map to table rows by
 * name, and booleans are stored through string twins as "Y" or "N". Properties marked
 * ExchangeValue map to form properties by name. At load, values flow from the table to these
 * properties to the form. When the form reports changes, values flow back from the form, the table
 * is rebuilt from scratch, the form is refilled and the data is saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using brataVo;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen.lanraNor;
using Registration;

namespace brataVo.lorreTro.lanraNor
{
	public class Settings
	{

		#region Definitions
		private BackupSolution m_bsBackup=null;
		protected DataTable m_dtDBTable;
		/// <summary>
		/// Set only while LoadSettings copies rows in, and UpdateValues does nothing while it is
		/// set.
		/// </summary>
		private bool m_bLoading = false;

		[ExchangeValue]
		public bool Log { get => m_bLog;set => m_bLog=value; }
		private bool m_bLog = true;

		/// <summary>
		/// Each boolean has a string twin for storage. True is written as "Y", and only exactly "Y"
		/// reads back as true, so "y", "N" or an empty value all give false.
		/// </summary>
		[DBField("Log")]
		public string LogDB	{ get => m_bLog ? "Y" : "N"; set => m_bLog=value=="Y"; }

		[ExchangeValue]
		public bool FileDetails	{ get => m_bFileDetails; set => m_bFileDetails=value; }
		private bool  m_bFileDetails=true;

		[DBField("FileDetails")]
		public string FileDetailsDB	{ get => m_bFileDetails ? "Y" : "N"; set => m_bFileDetails=value=="Y";  }

		[ExchangeValue]
		public bool FileSummary	{ get => m_bFileSummary;set => m_bFileSummary=value;}
		private bool  m_bFileSummary=true;

		[DBField("FileSummary")]
		public string FileSummaryDB	{ get => m_bFileSummary ? "Y" : "N"; set => m_bFileSummary=value=="Y"; }

		[ExchangeValue]
		public bool OracleDetails { get => m_bOracleDetail; set => m_bOracleDetail=value; }
		private bool m_bOracleDetail = true;

		[DBField("OracleDetails")]
		public string OracleDetailsDB { get => m_bOracleDetail ? "Y" : "N"; set => m_bOracleDetail=value=="Y"; }

		[ExchangeValue]
		public bool OracleSummary { get => m_bOracleSummary; set => m_bOracleSummary=value; }
		private bool m_bOracleSummary = true;

		[DBField("OracleSummary")]
		public string OracleSummaryDB { get => m_bOracleSummary ? "Y" : "N"; set => m_bOracleSummary=value=="Y"; }

		[ExchangeValue]
		public bool SQLDetails { get => m_bSQLDetails; set => m_bSQLDetails=value; }
		private bool m_bSQLDetails = true;

		[DBField("SQLDetails")]
		public string SQLDetailsDB { get => m_bSQLDetails ? "Y" : "N"; set => m_bSQLDetails=value=="Y"; }

		[ExchangeValue]
		public bool SQLSummary { get => m_bSQLSummary; set => m_bSQLSummary=value; }
		private bool m_bSQLSummary = true;

		[DBField("SQLSummary")]
		public string SQLSummaryDB { get => m_bSQLSummary ? "Y" : "N"; set => m_bSQLSummary=value=="Y"; }

		[ExchangeValue]
		[DBField("DefaultDestDir")]
		public string DefaultDestinationDir { get => m_sDefaultDestinationDir; set => m_sDefaultDestinationDir=value;}
		private string m_sDefaultDestinationDir="";

		
		[DBField("CloseProgramButton")]
		[ExchangeValue]
		public string CloseProgramButton { get => m_sCloseProgramButton; set => m_sCloseProgramButton=value; }
		private string m_sCloseProgramButton="A";

		[ExchangeValue]
		public bool AskTerminate { get => m_bAskTerminate; set => m_bAskTerminate=value; }
		/// <summary>
		/// One code letter drives both flags: "A" makes AskClose true, "M" makes Minimize true, and
		/// any other value leaves both false.
		/// </summary>
		public bool AskClose { get => m_sCloseProgramButton=="A"; }
		public bool Minimize { get => m_sCloseProgramButton=="M"; }
		private bool m_bAskTerminate = true;

		[DBField("AskTerminate")]
		public string AskTerminateDB { get => m_bAskTerminate ? "Y" : "N"; set => m_bAskTerminate=value=="Y"; }

		[ExchangeValue]
		public bool HideMinimized { get => m_bHideMinimized; set => m_bHideMinimized=value; }

		[DBField("HideMinimized")]
		public string HideMinimizedDB { get => m_bHideMinimized ? "Y" : "N"; set => m_bHideMinimized=value=="Y"; }
		private bool m_bHideMinimized = false;

		[ExchangeValue]
		public bool ShowInfoMessageBoxes { get => m_bShowInfoMessageBoxes; set => m_bShowInfoMessageBoxes=value; }

		[DBField("ShowInfoMessageBoxes")]
		public string ShowInfoMessageBoxesDB { get => m_bShowInfoMessageBoxes ? "Y" : "N"; set => m_bShowInfoMessageBoxes=value=="Y"; }
		private bool m_bShowInfoMessageBoxes = true;


		[DBField("DefaultMail")]
		[ExchangeValue]
		public string DefaultMail { get => m_sMail; set => m_sMail=value;}
		private string m_sMail="";


		[ExchangeValue]
		[DBField("SMTP")]
		public string SMTP	{ get => m_sSMPT; set => m_sSMPT=value;  }
		private string m_sSMPT="";

		[DBField("UserName")]
		[ExchangeValue]
		public string UserName { get => m_sUserName; set => m_sUserName=value; }
		private string m_sUserName="";


		public System.Drawing.Point StartLocation { get => m_pStartLocation;set => m_pStartLocation=value;}
		private System.Drawing.Point m_pStartLocation=Point.Empty;

		/// <summary>
		/// Location and size are stored as decimal text, one row per coordinate. Convert.ToInt32
		/// throws on non-numeric text and turns a null value into 0.
		/// </summary>
		[DBField("StartLocationX")]
		public string StartLocationXDB { get => m_pStartLocation.X.ToString(); set => m_pStartLocation.X=Convert.ToInt32(value); }

		[DBField("StartLocationY")]
		public string StartLocationYDB { get => m_pStartLocation.Y.ToString(); set => m_pStartLocation.Y=Convert.ToInt32(value); }


		public System.Drawing.Size StartSize { get => m_sStartSize; set => m_sStartSize=value;  }
		private System.Drawing.Size m_sStartSize=Size.Empty;

		[DBField("StartSizeX")]
		public string StartSizeXDB { get => m_sStartSize.Width.ToString(); set => m_sStartSize.Width=Convert.ToInt32(value); }

		[DBField("StartSizeY")]
		public string StartSizeYDB { get => m_sStartSize.Height.ToString(); set => m_sStartSize.Height=Convert.ToInt32(value); }

		public System.Windows.Forms.FormWindowState WindowState { get => m_sWindowState; set => m_sWindowState=value;}
		private System.Windows.Forms.FormWindowState m_sWindowState=FormWindowState.Normal;

		[DBField("WindowState")]
		public string WindowStateDB 
		{
			get => m_sWindowState.ToString();
			set => 
					MiscRoutines.MiscRoutines.StringIntoEnum(value,ref m_sWindowState); 
		}

		#endregion
		#region Constructor

		frmSettings m_fForm = frmSettings.Singleton;

		public Settings(BackupSolution pbsBackup)
		{
			m_bsBackup=pbsBackup;
			m_dtDBTable=m_bsBackup.dsBackup.SETINGS;

			// Handlers are added only when none are set, so the first Settings built answers the
			// form's update and refresh requests.
			if (m_fForm.UpdateSettings==null) m_fForm.UpdateSettings += GetValues;
			if (m_fForm.RefreshSettings==null) m_fForm.RefreshSettings += SetValues;

			
			// Loading comes before SetValues so the form shows the stored values, or the field
			// defaults for names that have no row.
			LoadSettings();
			SetValues();
		}

		#endregion
		#region Load related

		private void LoadSettings()
		{
			// Each row is matched to the property whose first DBField attribute carries its
			// SE_Name. The text goes through that property's setter, so a row named "Log" with
			// value "N" turns Log off. Rows that name no property are ignored.
			m_bLoading=true;

			// Get all properties
			PropertyDescriptorCollection loProperties=TypeDescriptor.GetProperties(this);

			// Scan all DB rows
			foreach (BackupXML.SETINGSRow loRow in m_bsBackup.dsBackup.SETINGS.Rows) 
			{
				// Scan all properties 
				bool lbFound=false;
				foreach (PropertyDescriptor loProperty in loProperties) 
				{
					// Scan all attribute in the property 
					foreach (Attribute loAttrib in loProperty.Attributes) 
					{
						// If is a DB Field
						if (loAttrib is DBFieldAttribute) 
						{
							string lsFieldDB = DBFieldAttribute.GetName(loProperty);
							// If the exchange value is the DB value
							if (loRow.SE_Name==lsFieldDB) 
							{ 
								// Set the value
								loProperty.SetValue(this,loRow.SE_Value);
								lbFound=true;
							}
							
							// Only a property's first DBField attribute is read; the attribute
							// loop ends here whether or not it matched.
							break;
						}
					}

					// Stops at the first matching property, so one row sets at most one property.
					if (lbFound) break;
				}

			}

			m_bLoading=false;
		}


		/// <summary>
		/// Copies each ExchangeValue property to the form property named by
		/// ExchangeValueAttribute.GetName, passing the value object unchanged. A missing form
		/// property throws and stops the copy, leaving the earlier form properties already set. The
		/// method ends by sending the form the request code.
		/// </summary>
		private void SetValues()
		{	
			// Get the property descriptor for the form
			PropertyDescriptorCollection loPropertiesMe=TypeDescriptor.GetProperties(this,new Attribute[] {new ExchangeValueAttribute()});
			System.Type loType=new ExchangeValueAttribute().GetType();
			if (m_fForm==null) throw new Exception("No form associated!");
			PropertyDescriptorCollection loFormProperties=TypeDescriptor.GetProperties(m_fForm);

			for (int liInd=0;liInd<loPropertiesMe.Count;liInd++) 
			{				
				PropertyDescriptor loPropertyMe=loPropertiesMe[liInd];
				// Get the name of the exchange value of the property
				string lsPropertyName=ExchangeValueAttribute.GetName(loPropertyMe);
		
				// Get the property of the same name of the exchange value and from the form
				PropertyDescriptor loPropertyForm=loFormProperties[lsPropertyName];
				if (loPropertyForm==null) throw new Exception("Property "+lsPropertyName+" not defined in the form!");
				
				// Get the value of my property
				object loValue=loPropertyMe.GetValue(this);
				
				// Set the form's property value to my property value
				loPropertyForm.SetValue(m_fForm,loValue);

			}

			m_fForm.SetRequestCode(GetRequestCode());
		}


		public string GetRequestCode()
		{
			zenroLio loReg =new zenroLio();
			return loReg.GenerateRequestCode();
		}

		#endregion
		#region Update data related

		public delegate void delUpdateSettings();

		/// <summary>
		/// Works in the reverse direction of SetValues. It reads each named form property into the
		/// matching property here. It then rebuilds the table and refills the form through
		/// UpdateValues before SaveData runs.
		/// </summary>
		private void GetValues()
		{
			// Get the property descriptor for me
			PropertyDescriptorCollection loPropertiesMe=TypeDescriptor.GetProperties(this,new Attribute[] {new ExchangeValueAttribute()});
			System.Type loType=new ExchangeValueAttribute().GetType();

			// Get the property descriptor for the form
			if (m_fForm==null) throw new Exception("No form associated!");
			PropertyDescriptorCollection loFormProperties=TypeDescriptor.GetProperties(m_fForm);

			for (int liInd=0;liInd<loPropertiesMe.Count;liInd++) 
			{				
				PropertyDescriptor loPropertyMe=loPropertiesMe[liInd];
				// Get the name of the exchange value of the property
				string lsPropertyName=ExchangeValueAttribute.GetName(loPropertyMe);
		
				// Get the property of the same name of the exchange value and from the form
				PropertyDescriptor loPropertyForm=loFormProperties[lsPropertyName];
				if (loPropertyForm==null) throw new Exception("Property "+lsPropertyName+" not defined in the form!");
				
				// Get the value of the form
				object loValue=loPropertyForm.GetValue(m_fForm);
				
				// Set my property value to the form's value
				loPropertyMe.SetValue(this,loValue);
			}
			UpdateValues();
			// Kept in the file as soon as the settings page is left.
			m_bsBackup.SaveData();
		}

		public virtual void UpdateValues() 
		{ 
			if (m_bLoading) return;

			// The table is emptied first, so the insert leaves one row per setting name instead of
			// adding to the old rows.
			m_bsBackup.dsBackup.SETINGS.Clear();
			InsertValues();
			// Reload everything to make sure all properties are updated
			SetValues();
		}


		/// <summary>
		/// Adds one row for each property with a DBField attribute, taking the name from the
		/// attribute and the value through an "as string" cast. Every DBField property here returns
		/// a string, while a non-string one would store null.
		/// </summary>
		public virtual void InsertValues() 
		{
			// Get the properties
			PropertyDescriptorCollection loProperties=TypeDescriptor.GetProperties(this);

			// Scan all properties 
			foreach (PropertyDescriptor loProperty in loProperties) 
			{
				// Scan all attribute in the property 
				foreach (Attribute loAttrib in loProperty.Attributes) 
				{
					// If is a DB Field
					if (loAttrib is DBFieldAttribute) 
					{
						string lsFieldDB=DBFieldAttribute.GetName(loProperty);
						string lsValue=loProperty.GetValue(this) as string;

						BackupXML.SETINGSRow loRow=m_bsBackup.dsBackup.SETINGS.NewSETINGSRow();
						loRow.SE_Name=lsFieldDB;
						loRow.SE_Value=lsValue;
						m_bsBackup.dsBackup.SETINGS.AddSETINGSRow(loRow);
						
						break;
					}
				}

			}
		}

		public delegate void delRefreshSettings();

		#endregion

	}
}
