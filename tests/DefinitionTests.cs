/*
 * Drives the File Types page and its dialog: adding, renaming and deleting a file type. After each
 * step the test rereads BackupXML.xml to see that the FILE_TYPE row and its EXTENSIONS rows follow
 * the list. Box types characters into belreLio.belreLio one key at a time, to show which keys the
 * extension box and the name box refuse and which messages they raise. The last test shows the
 * dialog refusing an extension not written as *.ext.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;
using Xunit;

public class DefinitionTests
{
	private static BackupXML Saved()
	{
		BackupXML saved = new BackupXML();
		saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
		return saved;
	}

	private static void Select(ListView list, string text)
	{
		// Exactly the item with that text ends up selected and every other item is cleared, so
		// handlers acting on the selection see one item.
		foreach (ListViewItem item in list.Items) item.Selected = item.Text == text;
	}

	[Fact]
	public void FileTypeIsCreatedEditedDeletedAndKept()
	{
		App.Run(delegate
		{
			frmFileTypes page = frmFileTypes.Singleton;
			App.Open(page);
			ListView list = (ListView)App.Field(page, "lvFileTypes");
			string icon = Path.Combine(App.Folder, "icon.png");
			new Bitmap(16, 16).Save(icon);
			App.Answer("frmFileType", delegate (Form dialog)
			{
				frmFileType fileType = (frmFileType)dialog;
				fileType.Name = "Documents";
				App.Set(fileType, "tbFileTypeExtension", "*.txt;*.doc");
				fileType.IconName = icon;
				fileType.IconImage = new Bitmap(icon);
				dialog.DialogResult = DialogResult.OK;
			});
			App.Click(page, "tobFileTypes_ButtonClick", "btnAddFileType");
			FileType created = list.Items.Cast<FileType>().Single(f => f.Name == "Documents");
			// The extension text "*.txt;*.doc" is kept as two extensions, in the order typed.
			Assert.Equal(new[] { "*.txt", "*.doc" }, created.Extensions.Cast<string>());
			BackupXML saved = Saved();
			Assert.Equal("Documents", saved.FILE_TYPE.Rows.Cast<BackupXML.FILE_TYPERow>().Single(r => r.FT_ID == created.ID).FT_Name);
			// The extensions are linked to the file type by EX_FT_ID, one row each.
			Assert.Equal(new[] { "*.txt", "*.doc" }, saved.EXTENSIONS.Rows.Cast<BackupXML.EXTENSIONSRow>().Where(r => r.EX_FT_ID == created.ID).Select(r => r.EX_Extension));

			Select(list, "Documents");
			App.Answer("frmFileType", delegate (Form dialog) { ((frmFileType)dialog).Name = "Texts"; dialog.DialogResult = DialogResult.OK; });
			App.Call(page, "lvFileTypes_DoubleClick", list, System.EventArgs.Empty);
			Assert.Equal("Texts", Saved().FILE_TYPE.Rows.Cast<BackupXML.FILE_TYPERow>().Single(r => r.FT_ID == created.ID).FT_Name);

			Select(list, "Texts");
			App.AnswerMessage(DialogResult.OK);
			App.Click(page, "tobFileTypes_ButtonClick", "btnDeleteFileType");
			// Deleting asks for confirmation first; the queued OK accepts it.
			Assert.Equal("Are you sure you want to delete item ?", App.Messages.Single());
			Assert.DoesNotContain(created, list.Items.Cast<FileType>());
			Assert.DoesNotContain(Saved().FILE_TYPE.Rows.Cast<BackupXML.FILE_TYPERow>(), r => r.FT_ID == created.ID);
		});
	}

	/// <summary>
	/// Box feeds each character through OnKeyPress and appends it only when the control leaves it
	/// unhandled, then moves the caret to the end, as typing does.
	/// </summary>
	private class Box : belreLio.belreLio
	{
		public Box Type(string keys)
		{
			foreach (char key in keys)
			{
				KeyPressEventArgs press = new KeyPressEventArgs(key);
				OnKeyPress(press);
				if (!press.Handled) { Text += key; SelectionStart = Text.Length; }
			}
			return this;
		}
	}

	[Fact]
	public void ExtensionBoxTakesTheMaskAndTheNameBoxRefusesFileNameCharacters()
	{
		App.Run(delegate
		{
			Assert.Equal("*.txt;*.doc", new Box { ExtensionOnly = true }.Type("*.txt;*.doc").Text);
			App.AnswerMessage(DialogResult.OK);
			App.AnswerMessage(DialogResult.OK);
			// Typing "a*x.a" keeps "*", "." and the last "a" but drops the first "a" and the "x".
			// Each of the two refused keys raises a message, which is why two answers are queued.
			Assert.Equal("*.a", new Box { ExtensionOnly = true }.Type("a*x.a").Text);
			App.AnswerMessage(DialogResult.OK);
			// The ":" is refused in a name, leaving "ab.c" and raising the third message.
			Assert.Equal("ab.c", new Box().Type("a:b.c").Text);
			Assert.Equal(3, App.Messages.Count);
			Assert.StartsWith("A File Type name can not contain", App.Messages[2]);
		});
	}

	[Fact]
	public void FileTypeDialogRefusesAnExtensionThatIsNotStarDotExt()
	{
		App.Run(delegate
		{
			frmFileTypes page = frmFileTypes.Singleton;
			App.Open(page);
			// "doc" lacks the *. form, so OK raises the message and the dialog opens again; the
			// second answer cancels it, and no new file type is added.
			App.Answer("frmFileType", delegate (Form dialog) { App.Set(dialog, "tbFileTypeExtension", "*.txt;doc"); dialog.DialogResult = DialogResult.OK; });
			App.AnswerMessage(DialogResult.OK);
			App.Answer("frmFileType", delegate (Form dialog) { dialog.DialogResult = DialogResult.Cancel; });
			App.Click(page, "tobFileTypes_ButtonClick", "btnAddFileType");
			Assert.Equal("Each extension must be written as *.ext, for example *.txt.", App.Messages.Single());
			Assert.DoesNotContain(((ListView)App.Field(page, "lvFileTypes")).Items.Cast<FileType>(), f => f.Name == "New File Type");
		});
	}
}
