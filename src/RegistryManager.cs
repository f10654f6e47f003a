/*
 * Keeps two on/off preferences under one per-user registry key, creating the key when it is
 * missing. Values are written as 1 or 0, and readers default to 1, so both preferences count as on
 * until setPreferences first stores them.
 */
using System;
using Microsoft.Win32;

namespace LectCommAddIn
{
  public class RegistryManager {
    private const String REGISTRY_KEY =
        "Software\\Microsoft\\Office\\PowerPoint\\Addins\\" +
        "LectCommAddIn.Connect";
    private const String POPUP_VALUE = "QuestionPopup";
    private const String SECONDARY_SCREEN_VALUE = "UseSecondaryScreen";


	/// <summary>      
    ///    Sets preferences from arguments.
    /// </summary>    
	public static void setPreferences(bool popupEnabled, bool useSecondaryScreen) {
      RegistryKey subKey =
          Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, true);
      if (subKey == null)
        subKey = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY);
      // An int argument is stored as a DWORD, which the readers cast back to int.
      subKey.SetValue(POPUP_VALUE, popupEnabled ? 1 : 0);
      subKey.SetValue(SECONDARY_SCREEN_VALUE, useSecondaryScreen ? 1 : 0);
      subKey.Close();
	}

    /// <summary>      
    ///    Returns whether question popup window is enabled.
    /// </summary>    
    public static bool isPopupEnabled() {
      RegistryKey subKey =
      Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, false);
      // Creating the key here leaves it empty, so GetValue below falls back to its default.
      if (subKey == null)
        subKey = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY);
      // Any positive stored value counts as on: 0 gives false, 2 gives true, and a missing value
      // gives 1, so true.
      Object val = subKey.GetValue(POPUP_VALUE, 1);
      subKey.Close();
      return (int)val > 0;
    }
    
    /// <summary>      
    ///   Returns whether the user wants to display the popup also
    ///   on a secondary screen.
    /// </summary>    
    public static bool useSecondaryScreen() {
      RegistryKey subKey =
      Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, false);
      if (subKey == null)
        subKey = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY);
      Object val = subKey.GetValue(SECONDARY_SCREEN_VALUE, 1);
      subKey.Close();
      return (int)val > 0;
    }
  }
}
