using System;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace LectCommAddIn {
  /// <summary>
  /// Instances exist only as the COM event sink. DispId 2011 and 2014 map the two handlers to
  /// SlideShowBegin and SlideShowEnd. Everything else is static.
  /// </summary>
  public class PopupManager {
    /// <summary>
    /// The file is expected to hold just a whole number: the count of waiting questions.
    /// </summary>
    private static String INFO_FILE =
        System.IO.Path.GetTempPath() + ".#lectcomm_stud_qst";
    private static bool isEnabled = false;
    private static Thread popupThread = null;
    /// <summary>
    /// Poll interval in milliseconds: 10 seconds.
    /// </summary>
    private const int UPDATE_INTERVAL = 10000;
    /// <summary>
    /// Where Initialize registered the sink, and its cookie, for Uninitialize.
    /// </summary>
    private static System.Runtime.InteropServices.UCOMIConnectionPoint connectionPoint = null;
    private static int cookie;


    /// <summary>      
    ///    Thread to check and show info window about student questions.
    /// </summary>
    private static void popupLoop() {
      try {
        while (true) {
          PowerPoint.SlideShowWindows windows;
          try {
            windows = Connect.applicationObject.SlideShowWindows;
            // Reading Count forces the COM call to fail inside this try rather than at the check
            // below.
            int i = windows.Count;
          }
          catch (COMException) {
            // Screen saver is running! Wait until it's finished.
            Thread.Sleep(UPDATE_INTERVAL);
            continue;
          }
          if (windows.Count == 0)
            PopupProxy.HidePopupIfShown();
          else {           
            int nofQuestions = getNofQuestions();
            // A value of -1 (file missing, unreadable or not a number) leaves the notice as it is.
            // For example, 1 gives "1 student question" and 3 gives "3 student questions".
            if (nofQuestions > 0)
              PopupProxy.ShowPopup(nofQuestions + " student question" +
                                  (nofQuestions==1 ? "" : "s"));
            else if (nofQuestions == 0)
              PopupProxy.HidePopupIfShown();
          }
          // Also reached after a hide, so the loop polls every 10 seconds for the whole show.
          Thread.Sleep(UPDATE_INTERVAL);
        }
      }
      catch (ThreadAbortException) {
      }
      catch(Exception ex) {
        // Any other exception ends the loop, and it does not restart until StartPopupThread runs
        // again.
        MessageBox.Show("Error in Riverside Lecture Communicator Add-in:\n\n"+
                        ex.ToString());
      }
    }

    /// <summary>
    ///    Method to start or stop thread depending on whether a presentation
    ///    is running and the popup is enabled.
    /// </summary>
    public static void updateStatus() {
      // The preference is re-read on every call, so dialog changes apply from the next slide show
      // start.
      isEnabled = RegistryManager.isPopupEnabled();
      if (isEnabled &&
          Connect.applicationObject.SlideShowWindows.Count > 0) {
        // Runs before the thread starts, so it comes before the loop's first ShowPopup.
        PopupProxy.InitPopups(RegistryManager.useSecondaryScreen());
        StartPopupThread();
      }
      else
        StopPopupThread();
    }


    /// <summary>
    ///    Initializes the popup manager.
    /// </summary>
    public static void Initialize() {
      // Get the connection point container for the connection point.
      System.Runtime.InteropServices.UCOMIConnectionPointContainer connectionPointContainer =
        (System.Runtime.InteropServices.UCOMIConnectionPointContainer)Connect.applicationObject;

      // Set the COM interface Guid of the event handler that we want.
      System.Guid applicationSinkGuid =
        typeof(PowerPoint.EApplication).GUID;

      // Find the connection point.
      System.Runtime.InteropServices.UCOMIConnectionPoint applicationConnectionPoint;
      connectionPointContainer.FindConnectionPoint(ref applicationSinkGuid, out applicationConnectionPoint);

      // Pass an event handler instance to the connection point.
      // This PopupManager class implements the application's
      // slide show event handlers.
      // A fresh PopupManager receives the events; its static state is shared.
      applicationConnectionPoint.Advise(new PopupManager(), out cookie);    
      connectionPoint = applicationConnectionPoint;
    }

    /// <summary>
    ///    Stops the thread and unregisters the sink that Initialize registered.
    /// </summary>
    public static void Uninitialize() {
      StopPopupThread();
      if (connectionPoint != null)
        connectionPoint.Unadvise(cookie);
      connectionPoint = null;
    }


    /// <summary>
    /// Event handler for SlideShowBegin PowerPoint event.
    /// </summary>
    [DispId(2011)]
    public void SlideShowBegin(PowerPoint.SlideShowWindow Wn) {
      updateStatus();
    }

    /// <summary>
    /// Event handler for SlideShowEnd PowerPoint event.
    /// </summary>
	[DispId(2014)]
	public void SlideShowEnd(PowerPoint.Presentation Pres) {
      // Stops the loop regardless of the preference.
      StopPopupThread();
    }

    /// <summary>
    /// Starts the thread to check and show info window.
    /// </summary>
    public static void StartPopupThread() {
      // A second SlideShowBegin while a show is running must not start a second loop.
      if (popupThread != null && popupThread.IsAlive)
        return;

      popupThread = new Thread(new ThreadStart(popupLoop));		
      popupThread.Start();      
    }

    /// <summary>
    /// Stops the thread to check and show info window.
    /// </summary>
    public static void StopPopupThread() {
      if (popupThread == null)
        return;
      popupThread.Abort();
      // Cleared so the next StartPopupThread creates a new thread.
      popupThread = null;
      PopupProxy.HidePopupIfShown();
    }

    /// <summary>
    /// Gets number of questions read from info file.
    /// </summary>
    private static int getNofQuestions() {      
      if (!File.Exists(INFO_FILE))
        return -1;

      StreamReader sr = null;
      String content = "";
      try {
        sr = File.OpenText(INFO_FILE);
        content = sr.ReadToEnd();
      }
      catch (Exception) {
        // An open or read failure counts as unknown, the same as a missing file.
        return -1;
      }
      // A failure on close is ignored; the content is already read.
      try {
        if (sr != null)
          sr.Close();
      } catch (Exception) {
      }      

      try {
        // Surrounding whitespace is accepted, so "3\n" gives 3. An empty or non-numeric file gives
        // -1.
        return Int32.Parse(content);
      }
      catch (Exception) {
        return -1;
      }
    }


  }
}
