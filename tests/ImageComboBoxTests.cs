/*
 * Checks when ImageComboBox draws a picture. DrawRow builds a one-row combo box, bound to a
 * DataTable or holding a plain item, with a one-image red ImageList. It draws item 0 onto a white
 * 100 × 16 canvas through Probe and returns the pixel at (6, 6). A red pixel there means the image
 * was drawn.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class ImageComboBoxTests
{
	class Probe : ImageComboBox.ImageComboBox
	{
		/// <summary>
		/// Probe exposes the protected OnDrawItem so a test can draw an item onto its own Graphics.
		/// </summary>
		public void Draw(DrawItemEventArgs e) { OnDrawItem(e); }
	}

	static Color DrawRow(int imageIndex, string imageIndexMember = "ImageIndex", bool bound = true)
	{
		DataTable table = new DataTable();
		table.Columns.Add("Text", typeof(string));
		table.Columns.Add("ImageIndex", typeof(int));
		table.Rows.Add("row", imageIndex);
		ImageList images = new ImageList();
		Bitmap red = new Bitmap(16, 16);
		using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
		images.Images.Add(red);

		Probe combo = new Probe();
		// A BindingContext is needed for DataSource binding on a control that is never shown on a
		// form.
		combo.BindingContext = new BindingContext();
		if (bound)
		{
			combo.DataSource = table;
			combo.DisplayMember = "Text";
			combo.ValueMember = "Text";
		}
		else
			combo.Items.Add("row");
		combo.ImageIndexMember = imageIndexMember;
		combo.ImageList = images;

		Bitmap canvas = new Bitmap(100, 16);
		using (Graphics g = Graphics.FromImage(canvas))
		{
			g.Clear(Color.White);
			combo.Draw(new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 16), 0,
				DrawItemState.None, Color.Black, Color.White));
		}
		return canvas.GetPixel(6, 6);
	}

	[Fact]
	public void DrawsThePictureItsImageIndexNamesAndTextOnlyOutsideTheList()
	{
		Assert.Equal(Color.Red.ToArgb(), DrawRow(0).ToArgb());
		// Index 1 names no image in a one-image list, so only text is drawn.
		Assert.NotEqual(Color.Red.ToArgb(), DrawRow(1).ToArgb());
	}

	[Fact]
	public void DrawsTextOnlyForPlainItemsOrAnImageMemberThatIsNotThere()
	{
		// A plain item with no image member, and a member naming no column, both draw text only.
		Assert.NotEqual(Color.Red.ToArgb(), DrawRow(0, null, false).ToArgb());
		Assert.NotEqual(Color.Red.ToArgb(), DrawRow(0, "Missing").ToArgb());
	}
}
