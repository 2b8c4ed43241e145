// Stand-in for the Crownwood "Magic" controls library (third party, served by no registry): only
// the members the program uses. The tab control and its pages hand on to Windows Forms' own
// TabControl and TabPage; GLabel is a label painted over a gradient.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crownwood.Magic.Common
{
	public enum VisualStyle
	{
		IDE,
		Plain
	}
}

namespace Crownwood.Magic.Controls
{
	public class TabPage : System.Windows.Forms.TabPage
	{
		/// <summary>The text on the page's tab.</summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public bool Selected
		{
			get { return Parent is System.Windows.Forms.TabControl && ((System.Windows.Forms.TabControl)Parent).SelectedTab == this; }
			set { if (value && Parent is System.Windows.Forms.TabControl) ((System.Windows.Forms.TabControl)Parent).SelectedTab = this; }
		}
	}

	public class TabPageCollection
	{
		private System.Windows.Forms.TabControl.TabPageCollection m_tpcPages;

		internal TabPageCollection(System.Windows.Forms.TabControl.TabPageCollection ptpcPages)
		{
			m_tpcPages = ptpcPages;
		}

		public void AddRange(TabPage[] pages)
		{
			m_tpcPages.AddRange(pages);
		}

		public int IndexOf(TabPage page)
		{
			return m_tpcPages.IndexOf(page);
		}

		public void Remove(TabPage page)
		{
			m_tpcPages.Remove(page);
		}
	}

	public class TabControl : System.Windows.Forms.TabControl
	{
		public enum HideTabsModes
		{
			ShowAlways
		}

		private Crownwood.Magic.Controls.TabPageCollection m_tpcPages;

		public TabControl()
		{
			m_tpcPages = new Crownwood.Magic.Controls.TabPageCollection(base.TabPages);
		}

		/// <summary>Raised when another tab is selected.</summary>
		public event EventHandler SelectionChanged;

		public HideTabsModes HideTabsMode { get; set; }

		public Crownwood.Magic.Common.VisualStyle Style { get; set; }

		public bool PositionTop
		{
			get { return Alignment == System.Windows.Forms.TabAlignment.Top; }
			set { Alignment = value ? System.Windows.Forms.TabAlignment.Top : System.Windows.Forms.TabAlignment.Bottom; }
		}

		public new TabPage SelectedTab
		{
			get { return base.SelectedTab as TabPage; }
			set { base.SelectedTab = value; }
		}

		public new Crownwood.Magic.Controls.TabPageCollection TabPages
		{
			get { return m_tpcPages; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}
	}

	/// <summary>A label whose background runs from BeginColor to EndColor.</summary>
	public class GLabel : System.Windows.Forms.Label
	{
		public GLabel(IContainer container)
		{
			container.Add(this);
		}

		public Color BeginColor { get; set; }

		public Color EndColor { get; set; }

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0) return;
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BeginColor, EndColor, LinearGradientMode.Horizontal))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}
}
