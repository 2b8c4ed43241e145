using System.Windows.Forms;
using System.Drawing;

namespace brataVo.lorreTro
{
	/// <summary>
	/// Provides a ListViewItem to allow hover effects
	/// </summary>
	public class ListViewItemHover : ListViewItem
	{
		/// <summary>Contains if is Hover</summary>
		private bool m_bHoverOn = true;
		/// <summary>The index of the image to show</summary>
		private int m_iNormalImageIndex=-1;
		/// <summary>The index of the image to show while hover</summary>
		private int m_iHoverImageIndex=-1;

		/// <summary>
		/// Creates an empty ListViewItemHover
		/// </summary>
		public ListViewItemHover()
		{
		}

		/// <summary>
		/// Creates a ListViewItemHover with the Text and the images specified. Configuration included
		/// </summary>
		/// <param name="psText">The item text</param>
		/// <param name="piImageIndex">The normal image</param>
		/// <param name="piHoverImageIndex">The hover image</param>
		public ListViewItemHover(string psText, int piImageIndex, int piHoverImageIndex)
		{
			//Initializate the font and the colors for this item
			Font fTextFont = new Font(FontFamily.GenericSansSerif,8.25F,FontStyle.Bold);
			this.Font = fTextFont;
			this.ForeColor = Color.FromKnownColor(KnownColor.HotTrack);

			this.Text = psText;
			m_iNormalImageIndex = piImageIndex;
			m_iHoverImageIndex = piHoverImageIndex;

			// The hover flag starts true, so this call passes its check and applies the normal
			// image. Without it ImageIndex would stay unset.
			this.NormalEfect();
		}

		/// <summary>
		/// Set the item to Hover mode. Also restors OTHER items to normal mode.
		/// </summary>
		public void HoverEfect()
		{
			//hover the item if is not
			if (m_bHoverOn==false)
			{
				// Needs the item to be in a ListView already, because the loop below walks that
				// view's items.
				m_bHoverOn = true;
				this.ImageIndex = m_iHoverImageIndex;

				//Restore all othes items
				foreach (ListViewItem lvi in this.ListView.Items)
				{
					// Plain ListViewItems are skipped, and every other hover item returns to
					// normal, so at most one stays in hover.
					if (lvi is ListViewItemHover && lvi!=this)
					{
						(lvi as ListViewItemHover).NormalEfect();
					}
				}
			}
		}
		/// <summary>
		/// Set the item to normal mode
		/// </summary>
		public void NormalEfect()
		{
			//Normalize if is hover
			if (m_bHoverOn==true)
			{
				m_bHoverOn = false;
				this.ImageIndex = m_iNormalImageIndex;
			}
		}

		/// <summary>
		/// Get or set the normal icon index
		/// </summary>
		public int NormalIconIndex
		{
			// Changing an index does not update ImageIndex until the next switch between normal
			// and hover.
			get { return m_iNormalImageIndex;}
			set { m_iNormalImageIndex = value;}
		}

		/// <summary>
		/// Get or set the hover icon index
		/// </summary>
		public int HoverIconIndex
		{
			get { return m_iHoverImageIndex;}
			set { m_iHoverImageIndex = value;}
		}
	}
}
