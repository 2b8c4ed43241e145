using System.Collections;

namespace brataVo.lorreTro
{
	/// <summary>
	/// A extended collection that allows null icons
	/// </summary>
	public class IconCollection: ArrayList
	{
		/// <summary>
		/// Get or set a null icon
		/// </summary>
		public new NullIcon this[int index] 
		{ 
			// An element that is not a NullIcon reads as null because of the as cast.
			get {return base[index] as NullIcon;} 
			set {base[index]= value; }
		}
	}
}
