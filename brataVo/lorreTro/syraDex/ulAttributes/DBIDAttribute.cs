/*
 * Marks the property that holds a row's key column. UpdateValues and DeleteValues match rows on
 * the first such property, and GetName resolves the column name the same way DBFieldAttribute
 * does.
 */
using System;
using System.ComponentModel;

namespace brataVo.lorreTro.syraDex.ulAttributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class DBIDAttribute : Attribute
	{
		public string DBIDName
		{
			get 
			{
				return m_sDBIDName;
			}
			set
			{
				m_sDBIDName = value;
			}
		}

		private string m_sDBIDName = null;
		
		public DBIDAttribute()
		{
		}

		public DBIDAttribute(string psDBIDName)
		{
			m_sDBIDName = psDBIDName;
		}

		public static string GetName(PropertyDescriptor pd)
		{
			if(pd != null)
			{
				string sRes = pd.Name;
        
				// Falls back to the property name when no explicit name is set.
				if(pd.Attributes[new DBIDAttribute().GetType()] is DBIDAttribute oAtt)
				{
					if(oAtt.DBIDName != null)
						sRes = oAtt.DBIDName;
				}
				return sRes;
			}
			return null;
		}
	}
}
