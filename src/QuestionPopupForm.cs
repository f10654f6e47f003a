using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LectCommAddIn
{
	/// <summary>
	/// Question popup window.
	/// </summary>
	public class QuestionPopupForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Public so the notice text can be set from outside the form.
		/// </summary>
		public System.Windows.Forms.Label questionLabel;
		private System.Windows.Forms.PictureBox logoBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A null screen leaves the form at its default location, since StartPosition is Manual.
        /// </summary>
        public QuestionPopupForm(Screen screenToUse)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			this.setScreen( screenToUse );
        }


		/// <summary>
		///    Moves the popup to the bottom-right corner of a screen.
		/// </summary>
		public void setScreen(Screen screenToUse)
		{
			if (screenToUse == null)
				return;

			// WorkingArea leaves out the taskbar, wherever it is docked.
			Rectangle workingArea = screenToUse.WorkingArea;
			// Keeps a 30-pixel margin from the right and bottom edges. For example, a form 200
			// wide on a working area whose Right is 1920 gets left = 1920 - 200 - 30 = 1690.
			int left = workingArea.Right  - this.Width  - 30;
			int top  = workingArea.Bottom - this.Height - 30;
			// In screen coordinates, as WorkingArea is.
			this.Location = new Point(left, top);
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
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(
				typeof(QuestionPopupForm));
			this.questionLabel = new System.Windows.Forms.Label();
			this.logoBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			this.questionLabel.Font = new System.Drawing.Font(
				"Microsoft Sans Serif", 11.25F,
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.questionLabel.Location = new System.Drawing.Point(24, 8);
			this.questionLabel.Name = "questionLabel";
			this.questionLabel.Size = new System.Drawing.Size(168, 24);
			this.questionLabel.TabIndex = 0;
			this.questionLabel.Text = "9999 student questions";
			this.questionLabel.TextAlign =
				System.Drawing.ContentAlignment.MiddleCenter;
			this.logoBox.Image = (
				(System.Drawing.Image)resources.GetObject(
				"logoBox.Image"));
			this.logoBox.Location = new System.Drawing.Point(8, 8);
			this.logoBox.Name = "logoBox";
			this.logoBox.Size = new System.Drawing.Size(16, 16);
			this.logoBox.TabIndex = 1;
			this.logoBox.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(186, 34);
			this.ControlBox = false;
			this.Controls.Add(this.logoBox);
			this.Controls.Add(this.questionLabel);
			this.FormBorderStyle =
				System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuestionPopupForm";
			this.ShowInTaskbar = false;
			this.StartPosition =
				System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion

    }
}
