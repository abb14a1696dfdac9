/*
 * Builds and shows a modal about box: a panel of stacked labels with the program name and contact
 * details, and an OK button that closes it. Layout is computed, not fixed. Each label is placed
 * below the previous one, the panel and then the form are sized from their children's extents
 * through ControlHandling, and the top-level controls are centred horizontally last. Clicking the
 * blue label opens the system's mail handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace PolyGo
{
	public class AboutForm : Form
	{
		/// <summary>
		/// Constructing the form also displays it: InitializeAboutForm ends in ShowDialog, so the
		/// constructor does not return until the user closes the dialog.
		/// </summary>
		public AboutForm()
		{
			InitializeAboutForm();
		}

		private void InitializeAboutForm()
		{
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = Constants.ProgramName;

			Panel aboutPanel = new Panel();
			aboutPanel.Location = new Point(Constants.HorizontalSpace, 20);

			Label nameLabel = new Label();
			nameLabel.Font = new Font("Arial", 15.75f, FontStyle.Bold, GraphicsUnit.Point);
			nameLabel.Location = new Point(0, 0);
			nameLabel.AutoSize = true;
			nameLabel.Text = Constants.ProgramName;

			Label versionLabel = new Label();
			// Each label is positioned from the Bottom of the one above, so the labels must be
			// built in this order.
			versionLabel.Left = nameLabel.Left + Constants.HorizontalSpace;
			versionLabel.Top = nameLabel.Bottom + Constants.VerticalSpace;
			versionLabel.AutoSize = true;
			versionLabel.Text = "Version 1.0";

			Label copyrightLabel = new Label();
			copyrightLabel.Left = versionLabel.Left;
			copyrightLabel.Top = versionLabel.Bottom + Constants.VerticalSpace;
			copyrightLabel.Size = new Size(160, 23);
			copyrightLabel.Text = "Copyright © 2005 Jane Doe";

			Label contactLabel = new Label();
			contactLabel.Left = copyrightLabel.Left;
			contactLabel.Top = copyrightLabel.Bottom + Constants.VerticalSpace;
			contactLabel.Size = new Size(236, 33);
			contactLabel.Text = "For questions, comments and suggestions, please email:";

			Label emailLabel = new Label();
			emailLabel.Left = contactLabel.Left;
			emailLabel.Top = contactLabel.Bottom;
			emailLabel.AutoSize = true;
			emailLabel.Text = "jane.doe@mail.example";
			emailLabel.ForeColor = Color.Blue;
			emailLabel.Cursor = Cursors.Hand;
			emailLabel.Click += new EventHandler(EmailLabelClickEventHandler);

			aboutPanel.Controls.Add(nameLabel);
			aboutPanel.Controls.Add(versionLabel);
			aboutPanel.Controls.Add(copyrightLabel);
			aboutPanel.Controls.Add(contactLabel);
			aboutPanel.Controls.Add(emailLabel);
			// With the children in place, the panel grows to their furthest right and bottom
			// edges; an empty panel would get zero size.
			aboutPanel.Width = ControlHandling.FindRightControl(aboutPanel);
			aboutPanel.Height = ControlHandling.FindBottomControl(aboutPanel);
				
			Button fullVersionButton = new Button();			
			fullVersionButton.Top = aboutPanel.Bottom + 20;
			fullVersionButton.Text = "Click here to get the full version";
			fullVersionButton.Width = ControlHandling.GetStringWidth(fullVersionButton, " Click here to get the full version ");
			fullVersionButton.Cursor = Cursors.Hand;
			fullVersionButton.BackColor = Color.Gold;
			fullVersionButton.Click += new System.EventHandler(FullVersionButtonClickEventHandler);

			this.Controls.Add(aboutPanel);

			Button okButton = new Button();
			okButton.DialogResult = DialogResult.OK;
			// The OK button goes 20 pixels below the lowest control already on the form, which
			// here is the panel; DialogResult.OK makes a click close the modal dialog.
			okButton.Top = ControlHandling.FindBottomControl(this) + 20;
			okButton.Text = "OK";
			this.Controls.Add(okButton);

			// The client area is sized to the rightmost and lowest controls plus margins before
			// centring, because centring reads the form's final width.
			this.ClientSize = new Size(ControlHandling.FindRightControl(this) + 24, ControlHandling.FindBottomControl(this) + 20);
			ControlHandling.HorizontalCenterControls(this);

			this.ShowDialog();
		}

		protected void FullVersionButtonClickEventHandler(System.Object sender, System.EventArgs e)
		{
			Process.Start("http://www.author-site.example/PolyGo.html");
		}

		/// <summary>
		/// The mailto URI is handed to the shell, which opens the default mail program with the
		/// address filled in.
		/// </summary>
		protected void EmailLabelClickEventHandler(System.Object sender, System.EventArgs e)
		{
			Process.Start("mailto:jane.doe@mail.example");		
		}
	}
}
