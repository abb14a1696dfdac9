using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace PolyGo
{
	public class AboutForm : Form
	{
		public AboutForm()
		{
			InitializeAboutForm();
		}

		private void InitializeAboutForm()
		{
			// ShowDialog runs from the constructor, so creating an AboutForm displays it modally
			// and blocks until it closes.
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = Constants.ProgramName;

			Panel aboutPanel = new Panel();
			aboutPanel.Location = new Point(Constants.HorizontalSpace, 20);

			Label label1 = new Label();
			label1.Font = new Font("Arial", 15.75f, FontStyle.Bold, GraphicsUnit.Point);
			label1.Location = new Point(0, 0);
			label1.AutoSize = true;
			label1.Text = Constants.ProgramName;

			Label label2 = new Label();
			label2.Left = label1.Left + Constants.HorizontalSpace;
			label2.Top = label1.Bottom + Constants.VerticalSpace;
			label2.AutoSize = true;
			label2.Text = "Version 1.0";

			Label label3 = new Label();
			label3.Left = label2.Left;
			label3.Top = label2.Bottom + Constants.VerticalSpace;
			label3.Size = new Size(160, 23);
			label3.Text = "Copyright © 2005 Jane Doe";

			Label label4 = new Label();
			label4.Left = label3.Left;
			label4.Top = label3.Bottom + Constants.VerticalSpace;
			label4.Size = new Size(236, 33);
			label4.Text = "For questions, comments and suggestions, please email:";

			Label label5 = new Label();
			label5.Left = label4.Left;
			label5.Top = label4.Bottom;
			label5.AutoSize = true;
			label5.Text = "jane.doe@mail.example";
			label5.ForeColor = Color.Blue;
			label5.Cursor = Cursors.Hand;
			label5.Click += new EventHandler(EmailLabelClickEventHandler);

			aboutPanel.Controls.Add(label1);
			aboutPanel.Controls.Add(label2);
			aboutPanel.Controls.Add(label3);
			aboutPanel.Controls.Add(label4);
			aboutPanel.Controls.Add(label5);
			// The panel is sized to its labels after they are added, since the Find methods
			// measure only controls already in the container.
			aboutPanel.Width = ControlHandling.FindRightControl(aboutPanel);
			aboutPanel.Height = ControlHandling.FindBottomControl(aboutPanel);
				
			Button fullVersionButton = new Button();			
			// This button is never added to the form's controls, so it takes no part in the layout
			// or centering below.
			fullVersionButton.Top = aboutPanel.Bottom + 20;
			fullVersionButton.Text = "Click here to get the full version";
			fullVersionButton.Width = ControlHandling.GetStringWidth(fullVersionButton, " Click here to get the full version ");
			fullVersionButton.Cursor = Cursors.Hand;
			fullVersionButton.BackColor = Color.Gold;
			fullVersionButton.Click += new System.EventHandler(FullVersionButtonClickEventHandler);

			this.Controls.Add(aboutPanel);

			Button button1 = new Button();
			button1.DialogResult = DialogResult.OK;
			// Placed below everything already on the form; the panel must be added before this
			// line for its height to count.
			button1.Top = ControlHandling.FindBottomControl(this) + 20;
			button1.Text = "OK";
			this.Controls.Add(button1);

			// Margins of 24 and 20 are added around the outermost control before centering.
			this.ClientSize = new Size(ControlHandling.FindRightControl(this) + 24, ControlHandling.FindBottomControl(this) + 20);
			// Centering uses the form width set just above, so it must run after ClientSize is
			// assigned.
			ControlHandling.HorizontalCenterControls(this);

			this.ShowDialog();
		}

		protected void FullVersionButtonClickEventHandler(System.Object sender, System.EventArgs e)
		{
			Process.Start("http://www.author-site.example/PolyGo.html");
		}

		protected void EmailLabelClickEventHandler(System.Object sender, System.EventArgs e)
		{
			Process.Start("mailto:jane.doe@mail.example");		
		}
	}
}
