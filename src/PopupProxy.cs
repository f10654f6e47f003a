using System;
using System.Collections;
using System.Windows.Forms;

namespace LectCommAddIn {
  /// <summary>
  /// Holds the question popups of the running slide show, one a screen, and shows or hides them
  /// from any thread.
  /// </summary>
  public class PopupProxy {
    /// <summary>
    /// Created by InitPopups on the host's thread; null until it has run.
    /// </summary>
    private static QuestionPopupForm[] popups = null;


    /// <summary>      
    ///    Creates the popups on the calling thread: one on the primary screen and, if wanted,
    ///    one on each other screen. Those of an earlier slide show are disposed.
    /// </summary>
    public static void InitPopups(bool useSecondaryScreen) {
      if (popups != null)
        foreach (QuestionPopupForm popup in popups)
          popup.Dispose();

      ArrayList forms = new ArrayList();
      forms.Add(new QuestionPopupForm(Screen.PrimaryScreen));
      if (useSecondaryScreen)
        foreach (Screen screen in Screen.AllScreens)
          if (!screen.Primary)
            forms.Add(new QuestionPopupForm(screen));
      // The handles are created now, so that the poll thread can reach the popups by Invoke.
      foreach (QuestionPopupForm popup in forms) {
        IntPtr handle = popup.Handle;
      }
      popups = (QuestionPopupForm[])forms.ToArray(typeof(QuestionPopupForm));
    }

    /// <summary>      
    ///    Shows the text in every popup.
    /// </summary>
    public static void ShowPopup(String text) {
      QuestionPopupForm[] shown = popups;
      if (shown == null)
        return;
      // All popups live on the thread of the first.
      shown[0].Invoke(new MethodInvoker(delegate {
        foreach (QuestionPopupForm popup in shown) {
          popup.questionLabel.Text = text;
          popup.Show();
        }
      }));
    }

    /// <summary>      
    ///    Hides the popups that are shown.
    /// </summary>
    public static void HidePopupIfShown() {
      QuestionPopupForm[] shown = popups;
      if (shown == null)
        return;
      shown[0].Invoke(new MethodInvoker(delegate {
        foreach (QuestionPopupForm popup in shown)
          if (popup.Visible)
            popup.Hide();
      }));
    }
  }
}
