/*
 * Marks a property as a table column and optionally names the column. GetName returns that name,
 * or the property name when none is given, or null for a null descriptor.
 */
using System;
using System.ComponentModel;

namespace brataVo.lorreTro.syraDex.ulAttributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class DBFieldAttribute : Attribute
	{
		public string DBFieldName
		{
			get 
			{
				return m_sDBFieldName;
			}
			set
			{
				m_sDBFieldName = value;
			}
		}

		private string m_sDBFieldName = null;
		
		public DBFieldAttribute()
		{
		}

		public DBFieldAttribute(string psDBFieldName)
		{
			m_sDBFieldName = psDBFieldName;
		}

		public static string GetName(PropertyDescriptor pd)
		{
			if(pd != null)
			{
				string sRes = pd.Name;
        
				// When the attribute is absent or its name is null, the property name is kept.
				if(pd.Attributes[new DBFieldAttribute().GetType()] is DBFieldAttribute oAtt)
				{
					if(oAtt.DBFieldName != null)
						sRes = oAtt.DBFieldName;
				}
				return sRes;
			}
			return null;
		}
	}
}
