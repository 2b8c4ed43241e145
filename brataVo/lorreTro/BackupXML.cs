/*
 * A typed DataSet that builds six tables in its constructor and exposes each through a get-only
 * property. Every table except BACKUP gets its columns from AddColumns, where a leading # in the
 * name picks an int column instead of a string one. Most tables override GetRowType and
 * NewRowFromBuilder so that their rows come back as the matching row class. Those row classes read
 * and write columns through the DataRow indexer with a cast. BACKUP has no such override, so its
 * rows are plain DataRow read by column name.
 */
using System;
using System.Data;

namespace brataVo.lorreTro
{
	/// <summary>
	/// The program's data, kept in BackupXML.xml: the ID counters, the file types with their
	/// extensions, the backups, the schedules and the settings.
	/// </summary>
	public class BackupXML : DataSet
	{
		public BackupXML()
		{
			// DataSetName becomes the root element name when the set is written with WriteXml.
			DataSetName = "BackupXML";
			// Each table is created, stored in its property and added to Tables in one expression.
			// The name passed to the table's base constructor is what ties it to the XML elements
			// of that name.
			Tables.Add(USER = new USERDataTable());
			Tables.Add(FILE_TYPE = new FILE_TYPEDataTable());
			Tables.Add(EXTENSIONS = new EXTENSIONSDataTable());
			Tables.Add(BACKUP = new BACKUPDataTable());
			Tables.Add(SCHEDULE = new SCHEDULEDataTable());
			Tables.Add(SETINGS = new SETINGSDataTable());
		}

		/// <summary>
		/// Get-only auto-properties can be set only in the constructor, so the tables in Tables and
		/// in these properties stay the same objects.
		/// </summary>
		public USERDataTable USER { get; }
		public FILE_TYPEDataTable FILE_TYPE { get; }
		public EXTENSIONSDataTable EXTENSIONS { get; }
		public BACKUPDataTable BACKUP { get; }
		public SCHEDULEDataTable SCHEDULE { get; }
		public SETINGSDataTable SETINGS { get; }

		/// <summary>Adds string columns, and int columns for the names marked with a leading #.</summary>
		private static void AddColumns(DataTable pdtTable, params string[] psNames)
		{
			// Columns are added in the order of the arguments, which is the order
			// Rows.Add(object[]) fills. For example, "#US_CURR_ID" becomes the int column
			// US_CURR_ID and "US_TABLE" becomes a string column. A repeated name makes Columns.Add
			// throw DuplicateNameException.
			foreach (string sName in psNames)
			{
				if (sName.StartsWith("#"))
					pdtTable.Columns.Add(sName.Substring(1), typeof(int));
				else
					pdtTable.Columns.Add(sName, typeof(string));
			}
		}

		/// <summary>The next free ID of each table, by the name of its counter.</summary>
		public class USERDataTable : DataTable
		{
			public USERDataTable() : base("USER")
			{
				// One row per counter: the table's name as a string and its current ID as an int.
				AddColumns(this, "US_TABLE", "#US_CURR_ID");
			}

			/// <summary>
			/// These two overrides make NewRow and the rows loaded into the table USERRow
			/// instances, so a cast of an item in Rows to USERRow succeeds.
			/// </summary>
			protected override Type GetRowType() { return typeof(USERRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new USERRow(builder); }
		}

		public class USERRow : DataRow
		{
			internal USERRow(DataRowBuilder builder) : base(builder) { }

			public string US_TABLE { get { return (string)this["US_TABLE"]; } set { this["US_TABLE"] = value; } }
			/// <summary>
			/// The unboxing cast throws InvalidCastException if the cell holds DBNull.
			/// </summary>
			public int US_CURR_ID { get { return (int)this["US_CURR_ID"]; } set { this["US_CURR_ID"] = value; } }
		}

		public class FILE_TYPEDataTable : DataTable
		{
			public FILE_TYPEDataTable() : base("FILE_TYPE")
			{
				AddColumns(this, "#FT_ID", "FT_Name", "FT_IconName");
				// The icon bytes get their own call because AddColumns makes only int and string
				// columns.
				Columns.Add("FT_IconBinaryData", typeof(byte[]));
			}

			/// <summary>
			/// The new row is detached, and it stays out of Rows until it is added.
			/// </summary>
			public FILE_TYPERow NewFILE_TYPERow() { return (FILE_TYPERow)NewRow(); }

			protected override Type GetRowType() { return typeof(FILE_TYPERow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FILE_TYPERow(builder); }
		}

		public class FILE_TYPERow : DataRow
		{
			internal FILE_TYPERow(DataRowBuilder builder) : base(builder) { }

			public int FT_ID { get { return (int)this["FT_ID"]; } set { this["FT_ID"] = value; } }
			public string FT_Name { get { return (string)this["FT_Name"]; } set { this["FT_Name"] = value; } }
			public string FT_IconName { get { return (string)this["FT_IconName"]; } set { this["FT_IconName"] = value; } }
			public byte[] FT_IconBinaryData { get { return (byte[])this["FT_IconBinaryData"]; } set { this["FT_IconBinaryData"] = value; } }
			/// <summary>
			/// Check these before reading FT_IconName or FT_IconBinaryData, because casting
			/// DBNull.Value to string or byte[] throws.
			/// </summary>
			public bool IsFT_IconNameNull() { return IsNull("FT_IconName"); }
			public bool IsFT_IconBinaryDataNull() { return IsNull("FT_IconBinaryData"); }
		}

		/// <summary>The extensions of each file type; the column order is the one Rows.Add(object[]) fills.</summary>
		public class EXTENSIONSDataTable : DataTable
		{
			public EXTENSIONSDataTable() : base("EXTENSIONS")
			{
				// EX_FT_ID matches a FILE_TYPE FT_ID only by value, because the constructor
				// declares no DataRelation or constraint between the tables.
				AddColumns(this, "#EX_ID", "#EX_FT_ID", "EX_Extension");
			}

			protected override Type GetRowType() { return typeof(EXTENSIONSRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EXTENSIONSRow(builder); }
		}

		public class EXTENSIONSRow : DataRow
		{
			internal EXTENSIONSRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// This row class has no EX_ID property, so that column is read through the indexer.
			/// </summary>
			public int EX_FT_ID { get { return (int)this["EX_FT_ID"]; } set { this["EX_FT_ID"] = value; } }
			public string EX_Extension { get { return (string)this["EX_Extension"]; } set { this["EX_Extension"] = value; } }
		}

		/// <summary>File (DIR), SQL Server (SQL) and Oracle (ORC) backups; each row fills the columns of its kind.</summary>
		public class BACKUPDataTable : DataTable
		{
			public BACKUPDataTable() : base("BACKUP")
			{
				// Only BC_ID, BC_SC_ID and BC_FT_ID are ints. Flags such as BC_Zip, BC_Incremental
				// and BC_DRincludeSub are stored as strings.
				AddColumns(this, "#BC_ID", "BC_Name", "BC_Destination", "#BC_SC_ID", "BC_Type", "BC_Zip",
					"BC_DBdatabase", "BC_DBusername", "BC_DBpass", "BC_DBtool",
					"BC_DRsource", "#BC_FT_ID", "BC_Incremental", "BC_DRincludeSub");
			}
		}

		/// <summary>The schedules; each row fills the columns of its type (SC_Type).</summary>
		public class SCHEDULEDataTable : DataTable
		{
			public SCHEDULEDataTable() : base("SCHEDULE")
			{
				// SC_ID, SC_W_Day and SC_M_Day are ints, and every date and time is a string.
				// Columns that a row's type does not use are left DBNull.
				AddColumns(this, "#SC_ID", "SC_Name", "SC_Type", "SC_D_Time", "SC_O_Date", "SC_O_Time",
					"#SC_W_Day", "SC_W_Time", "SC_WM_Days", "SC_WM_Time", "#SC_M_Day", "SC_M_Time");
			}

			protected override Type GetRowType() { return typeof(SCHEDULERow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SCHEDULERow(builder); }
		}

		public class SCHEDULERow : DataRow
		{
			internal SCHEDULERow(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// These properties are read-only, so writes go through the indexer. Reading a column
			/// left DBNull throws InvalidCastException, so read only the columns that match
			/// SC_Type.
			/// </summary>
			public int SC_ID { get { return (int)this["SC_ID"]; } }
			public string SC_Name { get { return (string)this["SC_Name"]; } }
			public string SC_Type { get { return (string)this["SC_Type"]; } }
			public string SC_D_Time { get { return (string)this["SC_D_Time"]; } }
			public string SC_O_Date { get { return (string)this["SC_O_Date"]; } }
			public string SC_O_Time { get { return (string)this["SC_O_Time"]; } }
			public int SC_W_Day { get { return (int)this["SC_W_Day"]; } }
			public string SC_W_Time { get { return (string)this["SC_W_Time"]; } }
			public string SC_WM_Days { get { return (string)this["SC_WM_Days"]; } }
			public string SC_WM_Time { get { return (string)this["SC_WM_Time"]; } }
			public int SC_M_Day { get { return (int)this["SC_M_Day"]; } }
			public string SC_M_Time { get { return (string)this["SC_M_Time"]; } }
		}

		/// <summary>The settings as name/value pairs.</summary>
		public class SETINGSDataTable : DataTable
		{
			public SETINGSDataTable() : base("SETINGS")
			{
				// There is no key or unique constraint, so nothing stops two rows from having the
				// same SE_Name.
				AddColumns(this, "SE_Name", "SE_Value");
			}

			/// <summary>
			/// Create the row with this, set SE_Name and SE_Value, and then add it with
			/// AddSETINGSRow.
			/// </summary>
			public SETINGSRow NewSETINGSRow() { return (SETINGSRow)NewRow(); }
			public void AddSETINGSRow(SETINGSRow row) { Rows.Add(row); }

			protected override Type GetRowType() { return typeof(SETINGSRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SETINGSRow(builder); }
		}

		public class SETINGSRow : DataRow
		{
			internal SETINGSRow(DataRowBuilder builder) : base(builder) { }

			public string SE_Name { get { return (string)this["SE_Name"]; } set { this["SE_Name"] = value; } }
			public string SE_Value { get { return (string)this["SE_Value"]; } set { this["SE_Value"] = value; } }
		}
	}
}
