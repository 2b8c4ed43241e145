using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;

namespace brataVo.lorreTro
{
	/// <summary>
	/// Provides extended features to operate icons
	/// </summary>
	public class IconList : Component
	{
		#region Attributes
		/// <summary>Contains all icons</summary>
		private IconCollection m_icIcon = new IconCollection();
		#endregion 

		#region Properties
		/// <summary>
		/// An index at or past the end gives null instead of throwing. An empty placeholder also
		/// converts to a null icon.
		/// </summary>
		private Icon GetForIcon(int i)
		{
			if( m_icIcon!=null && m_icIcon.Count>i )
				return (Icon) m_icIcon[i];
			else
				return null;
		}
		/// <summary>
		/// Pads with empty placeholders so any slot can be set. Setting Icon3 on an empty list
		/// leaves 4 entries, and the first three hold no icon.
		/// </summary>
		private void SetForIcon(int i,Icon value)
		{
			while( m_icIcon.Count < i+1 )
				m_icIcon.Add( new NullIcon() );
			// The icon goes through the implicit conversion to NullIcon, so assigning null stores
			// a null entry.
			m_icIcon[i] = value;
		}

		/// <summary>
		/// Get or set the first icon
		/// </summary>
		[DefaultValue(null),Category("Appearance")
		,Bindable(true)
		]
		public Icon Icon0
		{
			get { return GetForIcon( 0 ); }
			set{ SetForIcon( 0,value ); }
		}

		/// <summary>
		/// Get or set the second icon
		/// </summary>
		[DefaultValue(null),Category("Appearance")
		 ,Bindable(true)
		]
		public Icon Icon1
		{
			get	{return GetForIcon( 1 );}
			set	{SetForIcon( 1,value );		}
		}

		/// <summary>
		/// Get or set the third icon
		/// </summary>
		[DefaultValue(null),Category("Appearance")
		 ,Bindable(true)
		]
		public Icon Icon2
		{
			get	{return GetForIcon( 2 );}
			set	{SetForIcon( 2,value );		}
		}

		/// <summary>
		/// Get or set the fourth icon
		/// </summary>
		[DefaultValue(null),Category("Appearance")
		 ,Bindable(true)
		]
		public Icon Icon3
		{
			get	{return GetForIcon( 3 );}
			set	{SetForIcon( 3,value );		}
		}

		/// <summary>
		/// Get or set the fifth icon
		/// </summary>
		[DefaultValue(null),Category("Appearance")
		 ,Bindable(true)
		]
		public Icon Icon4
		{
			get	{return GetForIcon( 4 );}
			set	{SetForIcon( 4,value );		}
		}

		/// <summary>
		/// Get or set a Icon given an index. -1 is "no icon"
		/// </summary>
		public Icon this[int index]
		{
			get 
			{
				// Any out-of-range index, including -1, reads as no icon.
				if (index<0 || index>=m_icIcon.Count)
					return null;
				else
					return (Icon)m_icIcon[index];
			}
			set
			{
				// Unlike the IconN setters, this one never grows the list and ignores out-of-range
				// indexes.
				if (index>=0 && index<m_icIcon.Count)
					m_icIcon[index] = value;
			}
		}
		
		/// <summary>
		/// Get or set the icon collection
		/// </summary>
		[Editor(typeof(ArrayEditor),typeof(CollectionEditor))]
		public IconCollection Icons
		{
			get { return m_icIcon; }
			set { m_icIcon = value; }
		}
		#endregion
	}
}
