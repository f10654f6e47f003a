using System;
using Extensibility;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;

namespace LectCommAddIn
{
    /// <summary>
    /// Abstract only to prevent instances; it holds static menu helpers.
    /// </summary>
    public abstract class PowerPointUI
    {
        private const String MENU_ITEM_NAME = "Riverside Lecture Communicator Add-in...";
        private static CommandBarButton MenuItem;

        public static void MenuItem_Click( CommandBarButton cmdBarbutton, ref bool cancel )
        {
            // Modal. Saved preferences take effect at the next slide show start, not in a running
            // one.
            new PropertiesForm().ShowDialog();
        }

        /// <summary>      
        ///    Adds the add-in's menu item to the Tools menu.
        /// </summary>
        public static void CreateMenu(PowerPoint.Application application) {
            CommandBarPopup tools = (CommandBarPopup)
                application.CommandBars.ActiveMenuBar.Controls["Tools"];
            // Temporary, so the host does not keep the item once it quits.
            MenuItem = (CommandBarButton) tools.Controls.Add(
                MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                Type.Missing, true);
            MenuItem.Caption = MENU_ITEM_NAME;
            MenuItem.Click +=
                new _CommandBarButtonEvents_ClickEventHandler(MenuItem_Click);
        }

        /// <summary>      
        ///    Deletes the add-in's menu item from the Tools menu.
        /// </summary>
        public static void DeleteMenu(PowerPoint.Application application) {
            try {
                // Any failure, such as no Tools menu or the item already gone, is swallowed so
                // unloading continues.
                CommandBarPopup tools = (CommandBarPopup)
                    application.CommandBars.ActiveMenuBar.Controls["Tools"];
                tools.Controls[MENU_ITEM_NAME].Delete();
                // The Tools menu is removed only if this item was its last entry.
                if (tools.Controls.Count == 0)
                    tools.Delete();
            }
            catch (Exception ) {
            }
        }

   }
}
