/*
 * A modal dialog that loads the two popup preferences from RegistryManager into check boxes when
 * it is built, keeps the secondary-screen box enabled only while the popup box is checked, and
 * writes both values back through RegistryManager.setPreferences on OK. Cancel closes without
 * writing anything. Each button closes and disposes the form itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LectCommAddIn
{
    /// <summary>
    /// Dialog to edit the popup preferences.
    /// </summary>
    public class PropertiesForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox showPopupCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox secondaryScreenCheckbox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			this.showPopupCheckBox.Checked = RegistryManager.isPopupEnabled();
			this.secondaryScreenCheckbox.Checked = RegistryManager.useSecondaryScreen();
			// Needed because assigning Checked = false above raises no CheckedChanged event when
			// the box is already unchecked, so the handler would not disable the secondary box for
			// a stored 0.
			this.secondaryScreenCheckbox.Enabled = this.showPopupCheckBox.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
			this.showPopupCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.secondaryScreenCheckbox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.showPopupCheckBox.Font = new System.Drawing.Font(
				"Microsoft Sans Serif", 8.25F,
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.showPopupCheckBox.Location = new System.Drawing.Point(16, 8);
			this.showPopupCheckBox.Name = "showPopupCheckBox";
			this.showPopupCheckBox.Size = new System.Drawing.Size(224, 32);
			this.showPopupCheckBox.TabIndex = 0;
			this.showPopupCheckBox.Text = "Show student questions popup window";
			this.showPopupCheckBox.CheckedChanged += new System.EventHandler(
				this.showPopupCheckBox_CheckedChanged);
			this.okButton.Location = new System.Drawing.Point(176, 72);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(
				this.okButton_Click);
			this.cancelButton.Location = new System.Drawing.Point(256, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(
				this.cancelButton_Click);
			this.secondaryScreenCheckbox.Location = new System.Drawing.Point(
				32, 40);
			this.secondaryScreenCheckbox.Name = "secondaryScreenCheckbox";
			this.secondaryScreenCheckbox.Size = new System.Drawing.Size(
				240, 24);
			this.secondaryScreenCheckbox.TabIndex = 3;
			this.secondaryScreenCheckbox.Text =
				"Show also on secondary screen (if present)";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 104);
			this.ControlBox = false;
			this.Controls.Add(this.secondaryScreenCheckbox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.showPopupCheckBox);
			this.FormBorderStyle =
				System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertiesForm";
			this.Text = "Riverside Lecture Communicator Add-in";
			this.ResumeLayout(false);
		}
        #endregion

		private void okButton_Click(object sender, System.EventArgs e) {
			// Only written here; the running popup thread is not touched, and
			// PopupManager.updateStatus rereads these values at the next SlideShowBegin.
			RegistryManager.setPreferences(this.showPopupCheckBox.Checked,
				this.secondaryScreenCheckbox.Checked);
			this.Close();
			this.Dispose();
		}

		private void cancelButton_Click(object sender, System.EventArgs e) {
			this.Close();
			this.Dispose();
		}

		/// <summary>
		/// Disabling the box does not clear it, so OK still saves its current Checked value.
		/// </summary>
		private void showPopupCheckBox_CheckedChanged(object sender,
				System.EventArgs e) {
			this.secondaryScreenCheckbox.Enabled =
				this.showPopupCheckBox.Checked;
		}
    }
}
