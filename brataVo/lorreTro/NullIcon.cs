using System.Drawing;

namespace brataVo.lorreTro
{
	/// <summary>
	/// A wrapper for the icon that allows null icons
	/// </summary>
	public class NullIcon
	{
		/// <summary>The internal icon</summary>
		private Icon m_iIcon = null;

		/// <summary>
		/// Get or set the internal icon
		/// </summary>
		public Icon Icon
		{
			get { return m_iIcon; }
			set { m_iIcon = value ;}
		}

		/// <summary>
		/// Implicitly converts to an icon
		/// </summary>
		/// <param name="ni">The nullIcon to convert</param>
		/// <returns>An icon</returns>
		public static implicit operator Icon (NullIcon ni)
		{
			// A null wrapper and a wrapper holding no icon both convert to null.
			if (ni!=null)
				return ni.Icon;
			else
				return null;
		}

		/// <summary>
		/// Implicitly converts from an icon
		/// </summary>
		/// <param name="i">The icon to convert</param>
		/// <returns>An icon</returns>
		public static implicit operator NullIcon (Icon i)
		{
			// A null icon becomes a null reference, not an empty wrapper.
			if (i!=null)
			{
				NullIcon ni = new NullIcon();
				ni.Icon = i;
				return ni;
			}
			else
				return null;
		}
	}
}
