/*
 * Adds database connection fields to a backup. The plain password is exchanged with the form,
 * while the BC_DBpass column reads and writes it through symmetric encryption with a fixed key.
 * Changes to the username and the database refresh the list view item.
 */
using brataVo.lorreTro.syraDex.ulAttributes;

namespace brataVo.lorreTro.syraDex.brataVo
{
	public abstract class DBBackup : Backup
	{
		protected string m_sUsername = "";
		protected string m_sPassword = "";
		protected string m_sDatabase = "";
		protected string m_sTool = "";
		
		[DBField("BC_DBusername")]
		[ExchangeValue]
		public string Username
		{
			get 
			{
				return m_sUsername;
			}
			set
			{
				m_sUsername = value;
				this.UpdateListViewItem();
			}
		}

		[ExchangeValue]
		public string Password
		{
			get 
			{
				return m_sPassword;
			}
			set
			{
				m_sPassword = value;
			}
		}
		
		/// <summary>
		/// Each read encrypts the current Password anew, and assigning a stored value decrypts it
		/// into Password, so the two stay in step.
		/// </summary>
		[DBField("BC_DBpass")]
		public string EncryptedPassword
		{
			get
			{
				return Encrypt(Password);
			}
			set
			{
				Password = Decrypt(value);
			}
		}
		
		[DBField("BC_DBdatabase")]
		[ExchangeValue]
		public string Database
		{
			get 
			{
				return m_sDatabase;
			}
			set
			{
				m_sDatabase = value;
				UpdateListViewItem();
			}
		}

		[ExchangeValue]
		[DBField("BC_DBtool")]
		public string BackupTool
		{
			get 
			{
				return m_sTool;
			}
			set
			{
				m_sTool = value;
			}
		}

		/// <summary>
		/// Values go through the property setters, so the list view item refreshes when the
		/// username and the database are set.
		/// </summary>
		public DBBackup(int piID, string psName, string psDestination, string psDatabase, string psUsername, string psPassword, string psBackupTool, bool pbZip, Schedule pscSchedule, BackupSolution pbsBackup) : base(piID, psName, psDestination, pbZip, pscSchedule, pbsBackup)
		{
			Username = psUsername;
			Password = psPassword;
			Database = psDatabase;
			BackupTool = psBackupTool;
		}

		protected static string Encrypt(string psPassword)
		{
			Jalsatia.SymCryptography us = new Jalsatia.SymCryptography();
			us.Key = "ENCRYPTION_KEY_PLACEHOLDER";
			return us.Encrypt(psPassword);
		}
		
		protected static string Decrypt(string psPassword)
		{
			Jalsatia.SymCryptography us = new Jalsatia.SymCryptography();
			us.Key = "ENCRYPTION_KEY_PLACEHOLDER";
			return us.Decrypt(psPassword);
		}
	}
}
