/*
 * Binds objects to editor forms and to DataTable rows by reflection. Editable, itself a
 * ListViewItem, copies every ExchangeValue property to the same-named form property before
 * ShowDialog, and copies it back after OK. DBEditable finds the row whose DBID column equals the
 * object's ID, then writes each DBField property into that row or removes the row. Subclasses must
 * set AssociatedForm in ResetAssociatedForm, and set m_dtDBTable, before these run.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using brataVo.lorreTro.syraDex.ulAttributes;

namespace brataVo.lorreTro.syraDex
{
	public abstract class Editable : ListViewItem
	{
		protected Form AssociatedForm = null;
		protected DataTable m_dtDBTable = null;
		protected bool m_bIsNew = false;

		protected Editable()
		{
		}

		protected abstract void ResetAssociatedForm();
		/// <summary>
		/// OK copies the form values back and writes them to the table. Cancel on a new object
		/// deletes its row, so an item that is never confirmed does not remain.
		/// </summary>
		public virtual void ShowEditor()
		{
			ResetAssociatedForm();
			SetValues();
			if(AssociatedForm.ShowDialog() == DialogResult.OK)
			{
				GetValues();
				UpdateValues();
			} 
			else
			{
				if(m_bIsNew) 
					DeleteValues();
			}			
		}

		/// <summary>
		/// Reads each ExchangeValue property from the form property named by
		/// ExchangeValueAttribute.GetName. A missing form property throws, so the form and the
		/// object must declare matching names.
		/// </summary>
		protected virtual void GetValues()
		{
			PropertyDescriptorCollection oPropCol = TypeDescriptor.GetProperties(this, new Attribute[]{new ExchangeValueAttribute()});

			if(AssociatedForm == null)
				throw new Exception("No form associated!");

			PropertyDescriptorCollection oFormProperties = TypeDescriptor.GetProperties(AssociatedForm);

			for(int i = 0 ; i < oPropCol.Count ; i++)
			{
				PropertyDescriptor oPropDesc = oPropCol[i];

				string sValue = ExchangeValueAttribute.GetName(oPropDesc);

				PropertyDescriptor oFormPropDesc = oFormProperties[sValue];

				if(oFormPropDesc == null)
					throw new Exception("Property " + sValue + " not defined in the form!");

				object oTFormValue = oFormPropDesc.GetValue(AssociatedForm);

				oPropDesc.SetValue(this, oTFormValue);
			}
		}

		/// <summary>
		/// Mirror of GetValues: pushes the object's values into the form.
		/// </summary>
		protected virtual void SetValues()
		{
			PropertyDescriptorCollection oPropCol = TypeDescriptor.GetProperties(this, new Attribute[]{new ExchangeValueAttribute()});

			if(AssociatedForm == null)
				throw new Exception("No form associated!");

			PropertyDescriptorCollection oFormProperties = TypeDescriptor.GetProperties(AssociatedForm);

			for(int i = 0 ; i < oPropCol.Count ; i++)
			{
				PropertyDescriptor oPropDesc = oPropCol[i];

				string sValue = ExchangeValueAttribute.GetName(oPropDesc);

				PropertyDescriptor oFormPropDesc = oFormProperties[sValue];

				if(oFormPropDesc == null)
					throw new Exception("Property " + sValue + " not defined in the form!");

				object oTFormValue = oPropDesc.GetValue(this);

				oFormPropDesc.SetValue(AssociatedForm, oTFormValue);
			}
		}

		protected virtual void InsertValues()
		{
		}

		protected virtual void UpdateValues()
		{			
		}

		public virtual void DeleteValues()
		{
		}

		public virtual void SaveData()
		{
		}
	}

	public abstract class DBEditable : Editable
	{	
		public bool Deleted
		{
			get 
			{
				return m_bIsDeleted;
			}
			set
			{
				m_bIsDeleted = value;
			}
		}

		protected bool m_bIsDeleted = false;
		
		public DBEditable()
		{
		}	

		/// <summary>
		/// Takes the first property carrying DBIDAttribute and reads its value as an int. It then
		/// scans the rows for that ID and overwrites every DBField column of the first match. With
		/// no DBID property or no matching row nothing is written, yet SaveData still runs.
		/// </summary>
		protected override void UpdateValues()
		{
			PropertyDescriptorCollection pdColl = TypeDescriptor.GetProperties(this);
			string sDBIDName = null;
			int iDBID = -1;

			foreach(PropertyDescriptor oPropDesc in pdColl)
			{
				foreach(Attribute oTAttr in oPropDesc.Attributes)
				{
					if(oTAttr is DBIDAttribute)
					{
						sDBIDName = DBIDAttribute.GetName(oPropDesc);
						iDBID = (int)oPropDesc.GetValue(this);
						break;
					}
				}
				if(sDBIDName != null)
				{
					break;
				}
			}
			if(sDBIDName != null)
			{
				foreach(DataRow oTRow in m_dtDBTable.Rows)
				{
					// Both the row's ID cell and the property must hold an int; the cast throws
					// otherwise, including on a DBNull cell.
					if((int)oTRow[sDBIDName] == iDBID)
					{
						foreach(PropertyDescriptor oPropDesc in pdColl)
						{
							foreach(Attribute oTAttr in oPropDesc.Attributes)
							{
								if(oTAttr is DBFieldAttribute)
								{
									string sDBField = DBFieldAttribute.GetName(oPropDesc);
									object oTValue = oPropDesc.GetValue(this);
									oTRow[sDBField] = oTValue;
								}
							}
						}
						break;
					}
				}
			}

			SaveData();
		}

		/// <summary>
		/// Builds a new row from the DBID property and every DBField property, appends it and
		/// saves. Getter-only DBField properties are read too, so computed columns get filled.
		/// </summary>
		protected override void InsertValues()
		{
			DataRow oTDataRow = m_dtDBTable.NewRow();
			PropertyDescriptorCollection pdColl = TypeDescriptor.GetProperties(this);
			foreach(PropertyDescriptor oPropDesc in pdColl)
			{
				foreach(Attribute oTAttr in oPropDesc.Attributes)
				{
					if(oTAttr is DBIDAttribute)
					{
						string sDBIDName = DBIDAttribute.GetName(oPropDesc);
						oTDataRow[sDBIDName] = oPropDesc.GetValue(this);
					}
					else if(oTAttr is DBFieldAttribute)
					{
						string sDBField = DBFieldAttribute.GetName(oPropDesc);
						object oTValue = oPropDesc.GetValue(this);
						oTDataRow[sDBField] = oTValue;
					}
				}
			}
			m_dtDBTable.Rows.Add(oTDataRow);

			SaveData();
		}

		/// <summary>
		/// Removes the first row whose ID matches, then saves and flags the object deleted even
		/// when no row matched.
		/// </summary>
		public override void DeleteValues()
		{
			PropertyDescriptorCollection pdColl = TypeDescriptor.GetProperties(this);
			string sDBIDName = null;
			int iDBID = -1;

			foreach(PropertyDescriptor oPropDesc in pdColl)
			{
				foreach(Attribute oTAttr in oPropDesc.Attributes)
				{
					if(oTAttr is DBIDAttribute)
					{
						sDBIDName = DBIDAttribute.GetName(oPropDesc);
						iDBID = (int)oPropDesc.GetValue(this);
						break;
					}
				}
				if(sDBIDName != null)
				{
					break;
				}
			}
			if(sDBIDName != null)
			{
				foreach(DataRow oTRow in m_dtDBTable.Rows)
				{
					if((int)oTRow[sDBIDName] == iDBID)
					{
						// The break right after Remove ends the foreach, which would otherwise
						// fail on its next step because the Rows collection has changed.
						m_dtDBTable.Rows.Remove(oTRow);
						break;
					}
				}
			}

			SaveData();
			m_bIsDeleted = true;
		}
	}
}
