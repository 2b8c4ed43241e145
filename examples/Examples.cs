/*
 * Runs one of three demonstrations, picked by the first command-line argument. The two window
 * demos build their controls and pass them to Show, which blocks in a message loop until the
 * window closes. The recording demo builds a folder tree under the temporary folder, records it
 * through Record, and lists what then lies in the first recorder's folder.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The README's examples: "imagecombobox", "belrelio" (each a window; close it to end) and
/// "obrorio" (records a small folder tree on the recorder stand-in's disc folder).
/// </summary>
static class Examples
{
	[STAThread]
	static void Main(string[] args)
	{
		// With no argument, the empty string falls to the default case and the usage line is
		// printed.
		switch (args.Length > 0 ? args[0] : "")
		{
			case "imagecombobox": ImageComboBoxExample(); break;
			case "belrelio": BelreLioExample(); break;
			case "obrorio": ObrorioExample(); break;
			default: Console.WriteLine("usage: Examples.exe imagecombobox|belrelio|obrorio"); break;
		}
	}

	/// <summary>A combo bound to a table whose ImageIndex column picks a picture from an image list.</summary>
	static void ImageComboBoxExample()
	{
		DataTable fileTypes = new DataTable();
		fileTypes.Columns.Add("Text", typeof(string));
		fileTypes.Columns.Add("Value", typeof(int));
		fileTypes.Columns.Add("ImageIndex", typeof(int));
		fileTypes.Rows.Add("Documents", 1, 0);
		fileTypes.Rows.Add("Pictures", 2, 1);
		// The image list gets only two pictures, at indices 0 and 1, so this row's index 5 points
		// past them.
		fileTypes.Rows.Add("No picture", 3, 5);
		ImageList pictures = new ImageList();
		foreach (Color color in new[] { Color.SteelBlue, Color.Orange })
		{
			Bitmap picture = new Bitmap(16, 16);
			// The Graphics is disposed right after filling, before the bitmap goes into the list.
			using (Graphics g = Graphics.FromImage(picture)) g.Clear(color);
			pictures.Images.Add(picture);
		}
		ImageComboBox.ImageComboBox combo = new ImageComboBox.ImageComboBox();
		combo.DropDownStyle = ComboBoxStyle.DropDownList;
		combo.DataSource = fileTypes;
		combo.DisplayMember = "Text";
		combo.ValueMember = "Value";
		// Names the column whose value picks each row's picture from ImageList.
		combo.ImageIndexMember = "ImageIndex";
		combo.ImageList = pictures;
		combo.SetBounds(10, 10, 200, 21);
		combo.SelectedValueChanged += delegate { Console.WriteLine("Selected " + combo.Text); };
		Show("ImageComboBox", combo);
	}

	/// <summary>An extension list box (*.txt;*.doc) and a file type name box.</summary>
	static void BelreLioExample()
	{
		belreLio.belreLio extensions = new belreLio.belreLio();
		extensions.ExtensionOnly = true;
		extensions.SetBounds(120, 10, 160, 20);
		belreLio.belreLio name = new belreLio.belreLio();
		name.SetBounds(120, 40, 160, 20);
		Label extensionsLabel = new Label { Text = "Extensions", Bounds = new Rectangle(10, 12, 100, 20) };
		Label nameLabel = new Label { Text = "File type name", Bounds = new Rectangle(10, 42, 100, 20) };
		Show("belreLio", extensions, name, extensionsLabel, nameLabel);
	}

	static void Show(string title, params Control[] controls)
	{
		Form form = new Form { Text = title, ClientSize = new Size(300, 80) };
		form.Controls.AddRange(controls);
		// Application.Run returns only once the form closes, so each window demo ends with its
		// window.
		Application.Run(form);
	}

	/// <summary>Records a small folder tree through Record on the first recorder.</summary>
	static void ObrorioExample()
	{
		string source = Path.Combine(Path.GetTempPath(), "obrorio-example", "20240101120000");
		Directory.CreateDirectory(Path.Combine(source, "docs"));
		File.WriteAllText(Path.Combine(source, "readme.txt"), "hello");
		File.WriteAllText(Path.Combine(source, "docs", "notes.txt"), "notes");

		obrorio.Record record = new obrorio.Record();
		// Only the second progress value and the stage are printed; P0 shows 0.5 as 50 percent.
		record.UpdateProgressBar = delegate (double small, double big, string stage) { Console.WriteLine("{0,4:P0} {1}", big, stage); };
		record.BurnComplete = delegate (int status) { Console.WriteLine("Burn complete, status " + status); };
		// Init is called before Recorders is read or Burn is called.
		record.Init();
		for (int i = 0; i < record.Recorders.Count; i++)
			Console.WriteLine("Recorder {0}: {1}, {2} bytes free", i, record.Recorders[i].DeviceName, record.Recorders[i].FreeSpace);

		obrorio.Folder root = new obrorio.Folder();
		root.AddSubFolderRecursively(source, "20240101120000");
		record.Burn(root, "EXAMPLE");
		// The text before the first space of the first recorder's name is taken as the folder
		// whose files are listed, down through every subfolder.
		string disc = record.Recorders[0].DeviceName.Split(' ')[0];
		foreach (string file in Directory.GetFiles(disc, "*", SearchOption.AllDirectories))
			Console.WriteLine("On the disc: " + file);
	}
}
