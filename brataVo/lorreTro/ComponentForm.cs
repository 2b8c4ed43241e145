using System.Windows.Forms;
using System.Drawing;

namespace brataVo.lorreTro
{
	/// <summary>
	/// A base form for tab pages
	/// </summary>
	public class ComponentForm : Form
	{
		/// <summary>
		/// An standar constructor
		/// </summary>
		public ComponentForm()
		{
			Location = new Point(0,0);
			FormBorderStyle=FormBorderStyle.None;
			// A non-top-level, borderless form at the origin can be placed inside another control
			// such as a tab page.
			TopLevel = false;
			WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// Privade method to initialize the component
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "ComponentForm";
		}

		/// <summary>
		/// Virtual method to do actions when the form show
		/// </summary>
		public virtual void OnShow()
		{

		}

		/// <summary>
		/// Virtual method to do actions when the form hides
		/// </summary>
		public virtual void OnHide()
		{

		}
	}
}
