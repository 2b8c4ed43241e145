/*
 * A DataSet with two fixed tables. The constructor creates each table, which adds its own columns,
 * and registers it in Tables, while the read-only properties keep references to the same
 * instances. Rows go in through each table's Add method, whose arguments fill the columns by
 * position.
 */
using System.Data;

namespace brataVo.talmeRen.syraDex
{
	/// <summary>
	/// The rows of frmFileBackup's two combo boxes: the schedules, and the file types with their
	/// image index.
	/// </summary>
	public class ComboSchema : DataSet
	{
		public ComboSchema()
		{
			Tables.Add(SchedulesCombo = new SchedulesComboDataTable());
			Tables.Add(FileTypeCombo = new FileTypeComboDataTable());
		}

		public SchedulesComboDataTable SchedulesCombo { get; }
		public FileTypeComboDataTable FileTypeCombo { get; }

		public class SchedulesComboDataTable : DataTable
		{
			public SchedulesComboDataTable() : base("SchedulesCombo")
			{
				// Rows.Add fills columns in the order they were added here, so this order must
				// match the argument order of AddSchedulesComboRow.
				TextColumn = Columns.Add("Text", typeof(string));
				ValueColumn = Columns.Add("Value", typeof(int));
			}

			public DataColumn TextColumn { get; }
			public DataColumn ValueColumn { get; }

			public void AddSchedulesComboRow(string Text, int Value)
			{
				Rows.Add(Text, Value);
			}
		}

		public class FileTypeComboDataTable : DataTable
		{
			public FileTypeComboDataTable() : base("FileTypeCombo")
			{
				TextColumn = Columns.Add("Text", typeof(string));
				ValueColumn = Columns.Add("Value", typeof(int));
				ImageIndexColumn = Columns.Add("ImageIndex", typeof(int));
			}

			public DataColumn TextColumn { get; }
			public DataColumn ValueColumn { get; }
			public DataColumn ImageIndexColumn { get; }

			public void AddFileTypeComboRow(string Text, int Value, int ImageIndex)
			{
				Rows.Add(Text, Value, ImageIndex);
			}
		}
	}
}
