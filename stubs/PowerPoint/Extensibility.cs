// Stand-in for the Extensibility interop assembly: the interface through which the host
// (Application.LoadAddIns) loads and unloads the add-in. Only the members used here.
using System;

namespace Extensibility
{
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup,
		ext_cm_Startup
	}

	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown,
		ext_dm_UserClosed
	}

	public interface IDTExtensibility2
	{
		void OnConnection(Object application, ext_ConnectMode connectMode, Object addInInst, ref Array custom);
		void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom);
		void OnStartupComplete(ref Array custom);
		void OnBeginShutdown(ref Array custom);
	}
}
