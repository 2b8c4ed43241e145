// Stand-in for Hans Blomme's balloon-tip NotifyIcon component (third party, served by no
// registry): the members the program uses, handed on to Windows Forms' own NotifyIcon.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HansBlomme.Windows.Forms
{
	public class NotifyIcon : Component
	{
		public delegate void DoubleClickEventHandler(object sender, EventArgs e);

		private System.Windows.Forms.NotifyIcon m_niIcon = new System.Windows.Forms.NotifyIcon();

		public event DoubleClickEventHandler DoubleClick;

		public NotifyIcon(IContainer container)
		{
			container.Add(this);
			m_niIcon.DoubleClick += delegate (object sender, EventArgs e)
			{
				if (DoubleClick != null) DoubleClick(this, e);
			};
		}

		public Icon Icon
		{
			get { return m_niIcon.Icon; }
			set { m_niIcon.Icon = value; }
		}

		public ContextMenu ContextMenu
		{
			get { return m_niIcon.ContextMenu; }
			set { m_niIcon.ContextMenu = value; }
		}

		public string Text
		{
			get { return m_niIcon.Text; }
			set { m_niIcon.Text = value; }
		}

		public bool Visible
		{
			get { return m_niIcon.Visible; }
			set { m_niIcon.Visible = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) m_niIcon.Dispose();
			base.Dispose(disposing);
		}
	}
}
