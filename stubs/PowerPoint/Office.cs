// Stand-in for the Office interop assembly (Microsoft.Office.Core): command bars that wrap the
// host window's real menu bar, so that an item added here is a real, clickable menu item.
// Only the members used here.
using System;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
	public enum MsoControlType
	{
		msoControlButton
	}

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars
	{
		private MenuStrip menuBar;

		public CommandBars(MenuStrip menuBar)
		{
			this.menuBar = menuBar;
		}

		public CommandBar ActiveMenuBar
		{
			get { return new CommandBar(menuBar.Items); }
		}
	}

	/// <summary>
	/// A bar of controls: the menu bar, or the drop-down of a menu.
	/// </summary>
	public class CommandBar
	{
		private ToolStripItemCollection items;

		public CommandBar(ToolStripItemCollection items)
		{
			this.items = items;
		}

		public CommandBarControls Controls
		{
			get { return new CommandBarControls(items); }
		}
	}

	public class CommandBarControls
	{
		private ToolStripItemCollection items;

		public CommandBarControls(ToolStripItemCollection items)
		{
			this.items = items;
		}

		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// The control with this caption; if there is none, it throws.
		/// </summary>
		public CommandBarControl this[String caption]
		{
			get
			{
				foreach (ToolStripItem item in items)
					if (item.Text == caption)
						return CommandBarControl.For(item);
				throw new ArgumentException("No control with the caption " + caption);
			}
		}

		/// <summary>
		/// Adds a clickable item, a button, at the end. The host keeps no menus across runs, so
		/// every control is temporary; id, parameter and before are not used.
		/// </summary>
		public CommandBarControl Add(Object type, Object id, Object parameter, Object before, Object temporary)
		{
			ToolStripMenuItem item = new ToolStripMenuItem();
			items.Add(item);
			return CommandBarControl.For(item);
		}
	}

	public class CommandBarControl
	{
		protected ToolStripItem item;

		internal CommandBarControl(ToolStripItem item)
		{
			this.item = item;
		}

		/// <summary>
		/// The one wrapper of a menu item, kept in its Tag: a menu on the menu bar is a popup,
		/// any other item a button.
		/// </summary>
		internal static CommandBarControl For(ToolStripItem item)
		{
			if (item.Tag == null)
			{
				if (item.Owner is MenuStrip)
					item.Tag = new CommandBarPopup(item);
				else
					item.Tag = new CommandBarButton(item);
			}
			return (CommandBarControl)item.Tag;
		}

		public String Caption
		{
			get { return item.Text; }
			set { item.Text = value; }
		}

		public void Delete()
		{
			item.Owner.Items.Remove(item);
		}
	}

	public class CommandBarPopup : CommandBarControl
	{
		internal CommandBarPopup(ToolStripItem item) : base(item)
		{
		}

		public CommandBarControls Controls
		{
			get { return new CommandBarControls(((ToolStripMenuItem)item).DropDownItems); }
		}
	}

	public class CommandBarButton : CommandBarControl
	{
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		internal CommandBarButton(ToolStripItem item) : base(item)
		{
			item.Click += new EventHandler(item_Click);
		}

		private void item_Click(Object sender, EventArgs e)
		{
			bool cancel = false;
			if (Click != null)
				Click(this, ref cancel);
		}
	}
}
