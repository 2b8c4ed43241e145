/*
 * Marks a property to be copied to and from the form property of the same name, or the one named
 * by ValueName when given. ValueName has no setter, so it is fixed at construction.
 */
using System;
using System.ComponentModel;

namespace brataVo.lorreTro.syraDex.ulAttributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class ExchangeValueAttribute : Attribute
	{
		public string ValueName
		{
			get 
			{
				return m_sValueName;
			}
		}

		private string m_sValueName = null;
		
		public ExchangeValueAttribute()
		{
		}

		public ExchangeValueAttribute(string psValueName)
		{
			m_sValueName = psValueName;
		}

		public static string GetName(PropertyDescriptor pd)
		{
			if(pd != null)
			{
				string sRes = pd.Name;
				
				// An explicit ValueName wins only when it is non-null; otherwise the property's
				// own name is used.
				if(pd.Attributes[new ExchangeValueAttribute().GetType()] is ExchangeValueAttribute oAtt)
				{
					if(oAtt.ValueName != null)
						sRes = oAtt.ValueName;
				}
				return sRes;
			}
			return null;
		}
	}
}
