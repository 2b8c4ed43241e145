/*
 * Owner-draws a ComboBox whose rows show an optional image from an ImageList beside the item text.
 * OnDrawItem reads each row twice, once for the DisplayMember text and once for the
 * ImageIndexMember value, through FilterItemOnProperty. It reads from the DataSource's
 * CurrencyManager when bound and from Items otherwise. The image is scaled to the row height and
 * goes on the right, mirrored, when RightToLeft is Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace ImageComboBox
{
	[ToolboxBitmap(typeof(ImageComboBox), "ComboBMP.bmp")]
	[Designer(typeof(ControlDesigner))]
	[ToolboxItem(true)]
	public class ImageComboBox : ComboBox
	{		
		/// <summary>
		/// Null, or an index outside its image count, makes rows draw as text alone. The setter
		/// only stores the list, so a change shows on the next redraw.
		/// </summary>
		private ImageList imageList = null;

		private string imageIndexMember = null;

		public ImageComboBox()
		{
			// Owner drawing is what makes OnDrawItem run for each row; the DefaultValue on
			// DrawMode matches this so the designer does not write it out.
			this.DrawMode = DrawMode.OwnerDrawFixed;
		}
		[DefaultValue(DrawMode.OwnerDrawFixed)]
		public new DrawMode DrawMode 
		{
			get
			{
				return base.DrawMode;
			}
			set
			{
				base.DrawMode = value;
			}
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem (e);

			// Skips the no-selection index -1 and any index past the item count. MeasureString's
			// float size is truncated to whole pixels.
			if (e.Index >= 0 && this.Items.Count > 0 && e.Index < this.Items.Count)
			{
				SizeF size = e.Graphics.MeasureString(this.Items[e.Index].ToString(), this.Font);
				e.ItemHeight = (int)size.Height;
				e.ItemWidth = (int)size.Width;
			}		
		}
	
		/// <summary>
		/// Finds the named property ignoring case, in the bound list's item properties when a
		/// manager is given or on the item itself. It returns that property's value, or the item
		/// unchanged when the item is null, the field is empty, no property matches or the lookup
		/// throws.
		/// </summary>
		protected object FilterItemOnProperty(object item, string field, CurrencyManager mng)
		{
			if (item != null && field.Length>0 )
			{
				
				try
				{
					PropertyDescriptor pd;
					if ( mng!=null )
						pd = mng.GetItemProperties().Find(field, true);
					else
						pd = TypeDescriptor.GetProperties(item).Find(field, true);
						
					if ( pd!=null )
						item = pd.GetValue(item);
				}
				catch( Exception )
				{
				}
			}
			return item;
		}
	
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			e.DrawFocusRectangle();
			e.DrawBackground();
			
			StringFormat drawFormat = new StringFormat();
			drawFormat.FormatFlags = StringFormatFlags.NoWrap;
			Brush textBrush = new SolidBrush(e.ForeColor);

			// For index -1 the control's Text is drawn, and imgIndex stays 0, so the first image
			// is shown.
			string text = this.Text;
			int imgIndex=0;
			if (e.Index>=0)
			{
				BindingMemberInfo bmi = new BindingMemberInfo(this.DisplayMember);
				// Without a DataSource the plain items are drawn; the same row index is used for
				// both the text and the image member.
				CurrencyManager lm = this.DataSource==null ? null : (CurrencyManager)this.BindingContext[this.DataSource, bmi.BindingPath];
				object item = lm==null ? this.Items[e.Index] : lm.List[e.Index];
				object val = FilterItemOnProperty(item, bmi.BindingField, lm);
				text = val.ToString();					

				
				// An empty ImageIndexMember leaves the item itself as the value, so an int item
				// serves as its own image index.
				bmi = new BindingMemberInfo(this.ImageIndexMember);
				lm = this.DataSource==null ? null : (CurrencyManager)this.BindingContext[this.DataSource, bmi.BindingPath];
				item = lm==null ? this.Items[e.Index] : lm.List[e.Index];
				val = FilterItemOnProperty(item, bmi.BindingField, lm);
				// The image member must resolve to a boxed int; any other value, or the row left
				// unchanged because the member was not found, draws the text only.
				imgIndex = val is int ? (int)val : -1;
			}

			if( this.ImageList!=null && imgIndex>=0 &&
				imgIndex<this.ImageList.Images.Count)
			{
				Image image = this.ImageList.Images[imgIndex];
				// Square image one pixel under the row height, e.g. a 16-pixel row gives 15 by 15.
				Bitmap bmp = new Bitmap(image, e.Bounds.Height-1, e.Bounds.Height-1);
	
				int height=bmp.Height, width=bmp.Width;
	
				// Adjust rectangles for pictures and text on RightToLeft side.
				int PADDING=1;
				RectangleF newRectangleF;
				Rectangle newImageRect;
				if (this.RightToLeft == RightToLeft.Yes)
				{
					bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
		
					drawFormat.Alignment = StringAlignment.Far;
					// With Bounds X=0, Width=100 and a 15-pixel image, the text box starts at -1
					// and is 84 wide, right-aligned.
					newRectangleF = new RectangleF(e.Bounds.X-PADDING, 
						                      e.Bounds.Y, 
							              e.Bounds.Width-width-PADDING,
						                      e.Bounds.Height);
	
					// Same example puts the image at X=1+85=86, flush with the right edge.
					newImageRect = new Rectangle(e.Bounds.X+PADDING+(e.Bounds.Width - width), 
						                     e.Bounds.Y,
							             width,
						                     height);
				}
				else
				{
					drawFormat.Alignment = StringAlignment.Near;
					// Same example in left-to-right puts the text at X=16, width 84, after the
					// image at X=1.
					newRectangleF = new RectangleF(e.Bounds.X+width+PADDING, 
						                    e.Bounds.Y, 
							            e.Bounds.Width-width-PADDING,
						                    e.Bounds.Height);
					newImageRect = new Rectangle(e.Bounds.X+PADDING, 
						                   e.Bounds.Y,
							           width,
						                   height);
				}
			
				e.Graphics.DrawImage(bmp, newImageRect);
				// A new scaled bitmap is made on every draw, so it is released right after use.
				bmp.Dispose();
				e.Graphics.DrawString(text, 
					       this.Font, 
					       textBrush, 
						 newRectangleF,
					       drawFormat);
			}
			else
			{
				if (this.RightToLeft == RightToLeft.Yes)
					drawFormat.Alignment = StringAlignment.Far;
				else
					drawFormat.Alignment = StringAlignment.Near;
	
				// With no image the text gets the full row bounds.
				e.Graphics.DrawString(text, 
					       	     this.Font, 
						     textBrush, 
						     new RectangleF(e.Bounds.X, 
							e.Bounds.Y, 
							e.Bounds.Width,
							e.Bounds.Height),
						    drawFormat);
			}
			// The brush and format are created per draw and released here.
			textBrush.Dispose();
			drawFormat.Dispose();
		}
		#region Custom Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		[Browsable(true)]
		[Description("Indicates the property to use as for the actual image index for the items in the control.")]
		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value;}
		}
		
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Indicates the property to use as for the actual image index for the items in the control.")]
		[Category("Data")]
		public string ImageIndexMember
		{
			get { return this.imageIndexMember; }
			set { this.imageIndexMember = value;}
		}
		#endregion	
	}
}
