// Stand-in for PowerPoint and its interop assembly (Microsoft.Office.Interop.PowerPoint): a small
// Windows Forms host with a menu bar and plain slide shows, which loads the add-in named on its
// command line as PowerPoint does at its startup. Only the members that the add-in, this host
// and the tests use.
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// The application's event interface, named to find its connection point.
	/// </summary>
	[Guid("0109189C-92A3-4052-8EAA-9DCB666D36DD")]
	public interface EApplication
	{
	}

	public class Presentation
	{
	}

	/// <summary>
	/// A slide show with no slides: a plain window over the primary screen, ended by Esc or,
	/// as at the end of a show, by a click.
	/// </summary>
	public class SlideShowWindow : Form
	{
		public SlideShowWindow()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = Screen.PrimaryScreen.Bounds;
			this.BackColor = Color.Black;
			this.Text = "Slide Show";
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
			base.OnKeyDown(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			Close();
			base.OnMouseClick(e);
		}
	}

	public class SlideShowWindows
	{
		internal ArrayList windows = new ArrayList();

		public int Count
		{
			get { return windows.Count; }
		}

		/// <summary>
		/// Counted from 1.
		/// </summary>
		public SlideShowWindow this[int index]
		{
			get { return (SlideShowWindow)windows[index - 1]; }
		}
	}

	/// <summary>
	/// The connection point of EApplication. It delivers each event as IDispatch would: to the
	/// method of every advised sink that carries the event's DispId.
	/// </summary>
	class ApplicationEvents : UCOMIConnectionPoint
	{
		private Hashtable sinks = new Hashtable();
		private int lastCookie = 0;

		public void Advise(Object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++lastCookie;
			sinks[pdwCookie] = pUnkSink;
		}

		internal void Fire(int dispId, Object argument)
		{
			foreach (Object sink in new ArrayList(sinks.Values))
				foreach (MethodInfo method in sink.GetType().GetMethods())
				{
					DispIdAttribute id = (DispIdAttribute)Attribute.GetCustomAttribute(method, typeof(DispIdAttribute));
					if (id != null && id.Value == dispId)
						method.Invoke(sink, new Object[] { argument });
				}
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = typeof(EApplication).GUID;
		}

		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
		{
			throw new NotImplementedException();
		}

		public void Unadvise(int dwCookie)
		{
			sinks.Remove(dwCookie);
		}

		public void EnumConnections(out UCOMIEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}
	}

	public class Application : UCOMIConnectionPointContainer
	{
		private const int SLIDE_SHOW_BEGIN = 2011;
		private const int SLIDE_SHOW_END = 2014;

		/// <summary>
		/// The host's main window; closing it shuts the host down.
		/// </summary>
		public readonly Form MainWindow = new Form();
		private MenuStrip menuBar = new MenuStrip();
		private SlideShowWindows slideShowWindows = new SlideShowWindows();
		private ApplicationEvents events = new ApplicationEvents();
		private Presentation presentation = new Presentation();
		private ArrayList addIns = new ArrayList();

		[STAThread]
		static void Main(String[] args)
		{
			Application application = new Application();
			foreach (String path in args)
				application.LoadAddIns(path, ext_ConnectMode.ext_cm_Startup);
			System.Windows.Forms.Application.Run(application.MainWindow);
		}

		public Application()
		{
			menuBar.Items.Add(new ToolStripMenuItem("Tools"));
			ToolStripMenuItem slideShow = new ToolStripMenuItem("Slide Show");
			slideShow.DropDownItems.Add("View Show", null, new EventHandler(ViewShow_Click));
			menuBar.Items.Add(slideShow);
			MainWindow.Text = "PowerPoint (stand-in)";
			MainWindow.ClientSize = new Size(480, 320);
			MainWindow.Controls.Add(menuBar);
			MainWindow.MainMenuStrip = menuBar;
			MainWindow.FormClosing += new FormClosingEventHandler(MainWindow_FormClosing);
		}

		public CommandBars CommandBars
		{
			get { return new CommandBars(menuBar); }
		}

		public SlideShowWindows SlideShowWindows
		{
			get { return slideShowWindows; }
		}

		/// <summary>
		/// Creates each public IDTExtensibility2 class of the assembly at path and connects it.
		/// At the host's startup it then tells it that startup is complete; later, it does not.
		/// </summary>
		public void LoadAddIns(String path, ext_ConnectMode connectMode)
		{
			Array custom = new Object[0];
			foreach (Type type in Assembly.LoadFrom(path).GetExportedTypes())
			{
				if (type.IsAbstract || !typeof(IDTExtensibility2).IsAssignableFrom(type))
					continue;
				IDTExtensibility2 addIn = (IDTExtensibility2)Activator.CreateInstance(type);
				addIns.Add(addIn);
				addIn.OnConnection(this, connectMode, null, ref custom);
				if (connectMode == ext_ConnectMode.ext_cm_Startup)
					addIn.OnStartupComplete(ref custom);
			}
		}

		public void UnloadAddIns(ext_DisconnectMode disconnectMode)
		{
			Array custom = new Object[0];
			foreach (IDTExtensibility2 addIn in addIns)
				addIn.OnDisconnection(disconnectMode, ref custom);
			addIns.Clear();
		}

		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			if (riid != typeof(EApplication).GUID)
				throw new ArgumentException("No connection point for " + riid);
			ppCP = events;
		}

		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		private void ViewShow_Click(Object sender, EventArgs e)
		{
			SlideShowWindow window = new SlideShowWindow();
			window.FormClosed += new FormClosedEventHandler(SlideShowWindow_FormClosed);
			window.Show();
			slideShowWindows.windows.Add(window);
			events.Fire(SLIDE_SHOW_BEGIN, window);
		}

		private void SlideShowWindow_FormClosed(Object sender, FormClosedEventArgs e)
		{
			slideShowWindows.windows.Remove(sender);
			events.Fire(SLIDE_SHOW_END, presentation);
		}

		private void MainWindow_FormClosing(Object sender, FormClosingEventArgs e)
		{
			// A running show ends before the host quits.
			foreach (SlideShowWindow window in slideShowWindows.windows.ToArray())
				window.Close();
			Array custom = new Object[0];
			foreach (IDTExtensibility2 addIn in addIns)
				addIn.OnBeginShutdown(ref custom);
			UnloadAddIns(ext_DisconnectMode.ext_dm_HostShutdown);
		}
	}
}
