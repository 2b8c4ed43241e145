using System.Windows.Forms;

namespace brataVo.lorreTro
{
	/// <summary>
	/// Contains common database functions
	/// </summary>
	public class DBCommon
	{
		#region Methods

		/// <summary>
		/// Gets the current id for a table
		/// </summary>
		/// <param name="psTableName">The name of the table</param>
		/// <returns>The id available for the table</returns>
		public static int GetID(string psTableName)
		{
			// Always returns -1, whatever table name is passed.
			return -1;
		}
		#endregion
	}
}
