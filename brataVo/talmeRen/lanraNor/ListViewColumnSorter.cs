using System.Windows.Forms;
using System.Collections;

namespace brataVo.talmeRen.lanraNor
{
	/// <summary>
	/// Examples regarding how to order into the ListView control.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		/// <summary>
		/// Specifies the column to be sorted
		/// </summary>
		private int ColumnToSort;
		/// <summary>
		/// Specifies the order in which to sort (i.e. 'Ascending').
		/// </summary>
		private SortOrder OrderOfSort;
		/// <summary>
		/// Case insensitive comparer object
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;
				
		/// <summary>
		/// Class constructor.  Initializes various elements
		/// </summary>
		public ListViewColumnSorter()
		{
			// Initialize the column to '0'
			ColumnToSort = 0;

			// Initialize the sort order to 'none'
			OrderOfSort = SortOrder.None;

			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(object x, object y)
		{
			// Only the text of column SortColumn is compared. Both arguments must be ListViewItems
			// that have that many subitems. The comparison ignores case, so "abc" and "ABC" tie,
			// and numbers compare as text, so "10" sorts before "9".
			int compareResult;
			ListViewItem listviewX, listviewY;
			
			// Cast the objects to be compared to ListViewItem objects
			listviewX = (ListViewItem)x;
			// With SortOrder.None every pair ties, so sorting puts the items in no defined order.
			listviewY = (ListViewItem)y;
			
			// Compare the two items
			compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

			// Calculate correct return value based on object comparison
			if (OrderOfSort == SortOrder.Ascending)
			{
				// Ascending sort is selected, return normal result of compare operation
				return compareResult;
			}
			else if (OrderOfSort == SortOrder.Descending)
			{
				// Descending sort is selected, return negative result of compare operation
				return (-compareResult);
			}
			else
			{
				// Return '0' to indicate they are equal
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation
		/// </summary>
		public int SortColumn
		{
			// This is a subitem index, where 0 is the item's own text. It is read on every
			// comparison, so a change applies from the next sort.
			get { return ColumnToSort;	}
			set { ColumnToSort = value;	}
		}

		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending')
		/// </summary>
		public SortOrder Order
		{
			// Descending negates the comparison result instead of swapping the arguments.
			get { return OrderOfSort;	}
			set { OrderOfSort = value;	}
		}
	}
}
