using System;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace LectCommAddIn
{
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	[GuidAttribute("74D80AD0-12BE-4BB1-8FB9-16C817282276"),
		ProgIdAttribute("LectCommAddIn.Connect")]
	public class Connect : Object, Extensibility.IDTExtensibility2
	{
		/// <summary>
		/// Static so PopupManager can reach the host; it stays null until OnConnection has run.
		/// </summary>
		public static PowerPoint.Application applicationObject;
		private static Object addInInstance;

		public Connect()
		{
		}

        /// <summary>      
        ///     Implements the OnConnection method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in is being loaded.
        /// </summary>
		public void OnConnection(Object application, ext_ConnectMode connectMode, Object addInInst, ref System.Array custom)
		{
			applicationObject = (PowerPoint.Application)application;
			addInInstance = addInInst;

			// At host startup the host calls OnStartupComplete itself. When the add-in is loaded
			// later, it does not, so it is called here to still build the menu and register for
			// slide show events.
			if (connectMode != ext_ConnectMode.ext_cm_Startup)
				OnStartupComplete(ref custom);
		}
   
        /// <summary>      
        ///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in is being unloaded.
        /// </summary>
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
			PowerPointUI.DeleteMenu( applicationObject );
			PopupManager.Uninitialize();
		}

        /// <summary>      
        ///     Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        ///     Receives notification that the collection of Add-ins has changed.
        /// </summary>
		public void OnAddInsUpdate(ref System.Array custom)
		{
			
		}

        /// <summary>      
        ///     Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        ///     Receives notification that the Add-in has finished loading.
        /// </summary>
		public void OnStartupComplete(ref System.Array custom)
		{
			PowerPointUI.CreateMenu( applicationObject );
			// Registers the slide show event sink once per connection.
			PopupManager.Initialize();
		}


		/// <summary>
		///      Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///      Receives notification that the application is being unloaded.
		/// </summary>
		public void OnBeginShutdown(ref System.Array custom)
		{			
		}
	}
}
