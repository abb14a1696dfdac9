using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace PolyGo
{
	/// <summary>
	/// This is the main class for the PolyGo program,
	/// which appears to the user as a window in which
	/// geometric fractals can be drawn
	/// </summary>
	public class PolyGo : Form
	{
		/// <summary>
		/// Contains all the form drawing information to
		/// be used for the pattern
		/// </summary>
		private DrawingScheme drawingScheme;

		/// <summary>
		/// Abstract geometric representation of the pattern
		/// </summary>
		private Pattern pattern;

		/// <summary>
		/// Panel holding the controls for the interface window
		/// </summary>
		private Panel controlPanel;

		/// <summary>
		/// Height of the control panel
		/// </summary>
		private int controlPanelHeight;

		/// <summary>
		/// Bitmap on which the geometric pattern is rendered
		/// </summary>
		private Bitmap bitmap;

		/// <summary>
		/// Picture box on which the bitmap is displayed
		/// </summary>
		private PictureBox displayPictureBox;

		/// <summary>
		/// Panel holding the picture box whith the available
		/// viewing space
		/// </summary>
		private Panel displayPanel;

		/// <summary>
		/// Button to save the geometric abstraction as a file
		/// </summary>
		private Button saveButton;

		/// <summary>
		/// Button to copy the rendered patters as a bitmap or JPEG
		/// image to the system clipboard
		/// </summary>
		private Button copyButton;

		/// <summary>
		/// NumericUpDown control to set the number of sides of the
		/// polygon which is iterated into the geometric pattern
		/// </summary>
		private NumericUpDown numSidesNumericUpDown;

		/// <summary>
		/// Textbox to control the scale of the pattern
		/// </summary>
		private TextBox scaleTextBox;

		/// <summary>
		/// Textbox to control the rotation of the pattern
		/// </summary>
		private TextBox rotateTextBox;

		/// <summary>
		/// Panel to hold the controls to adjust the lengths of
		/// the sides of the generating polygon
		/// </summary>
		private Panel sidesPanel;

		/// <summary>
		/// Panel to hold the controls to adjust the angles of
		/// the  generating polygon
		/// </summary>
		private Panel anglesPanel;

		/// <summary>
		/// Radio button to indicate relative polygon displacements
		/// </summary>
		private RadioButton relativeDisplacementRadioButton;

		/// <summary>
		/// Radio button to indicate fixed polygon displacements
		/// </summary>
		private RadioButton fixedDisplacementRadioButton;

		/// <summary>
		/// Radio button to indicate clockwise iteration of the
		/// geometric pattern
		/// </summary>
		private RadioButton clockwiseRadioButton;

		/// <summary>
		/// Radio button to indicate counterclockwise iteration of
		/// the geometric pattern
		/// </summary>
		private RadioButton counterClockwiseRadioButton;

		/// <summary>
		/// Input box to adjust the displacement of the pattern
		/// </summary>
		private NumericUpDown displacementNumericUpDown;

		/// <summary>
		/// Label to indicate the displacement unit (e.g. "Pixels")
		/// </summary>
		private Label displacementUnitsLabel;

		/// <summary>
		/// Panel to display the depth-specific controls, which are not relevant when the infinite depth controls are selected
		/// </summary>
		private Panel depthLabelPanel;

		/// <summary>
		/// NumericUpDown control to set maximum iterative depth of the pattern
		/// </summary>
		private NumericUpDown depthNumericUpDown;

		/// <summary>
		/// Checkbox to indicate infinite pattern depth
		/// </summary>
		private CheckBox depthInfiniteCheckBox;

		/// <summary>
		/// Groupbox holding the line controls
		/// </summary>
		private GroupBox lineGroupBox;

		/// <summary>
		/// Panel holding the colors associated with line color
		/// </summary>
		private Panel lineColorsPanel;

		/// <summary>
		/// ComboBox holding the line color modes
		/// </summary>
		private ComboBox lineColorModeComboBox;

		/// <summary>
		/// Button to add new line colors
		/// </summary>
		private Button addLineColorButton;

		/// <summary>
		/// Button to remove line colors
		/// </summary>
		private Button removeLineColorButton;

		/// <summary>
		/// Panel holding the line width controls
		/// </summary>
		private Panel lineWidthPanel;

		/// <summary>
		/// NumericUpDown control to set the width in pixels of lines
		/// </summary>
		private NumericUpDown lineWidthNumericUpDown;

		/// <summary>
		/// Groupbox holding the fill controls
		/// </summary>
		private GroupBox fillGroupBox;

		/// <summary>
		/// Panel holding the colors associated with fill color
		/// </summary>
		private Panel fillColorsPanel;

		/// <summary>
		/// ComboBox holding the fill color modes
		/// </summary>
		private ComboBox fillColorModeComboBox;

		/// <summary>
		/// Button to add new fill colors
		/// </summary>
		private Button addFillColorButton;

		/// <summary>
		/// Button to remove fill colors
		/// </summary>
		private Button removeFillColorButton;

		/// <summary>
		/// Button to display the background color, and if pressed, open a dialog to select the background color
		/// </summary>
		private Button backgroundColorButton;

		/// <summary>
		/// Checkbox to select/deselect a the inner fill
		/// </summary>
		private CheckBox innerFillCheckBox;

		/// <summary>
		/// Panel to hold the inner fill color controls
		/// </summary>
		private Panel innerFillColorPanel;

		/// <summary>
		/// Button to display the inner fill color and call the color dialog if clicked
		/// </summary>
		private Button innerFillColorButton;

		/// <summary>
		/// Container object
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Specifies which vertex/point is being dragged with the cursor
		/// </summary>
		int draggingVertex = Constants.InactiveVertex;

		/// <summary>
		/// Specifies whether the polygon is currently being modified
		/// </summary>
		bool modifyingPolygon = false;

		/// <summary>
		/// Default constructor method for the class
		/// </summary>
		public PolyGo()
		{
			// InitializeComponent also starts a new default pattern, so the form always has a
			// pattern and scheme to draw.
			this.InitializeComponent();
		}

		/// <summary>
		/// Constructor method which, given a path to a file to be opened,
		/// opens and loads the contents of the file into the program
		/// </summary>
		/// <param name="arg">Argument supplied to the program from the command line (the path of the file to be opened)</param>
		public PolyGo(string arg)
		{
			this.InitializeComponent();

			// These are placeholders that OpenFile replaces through its ref parameters.
			Polygon polygon = new Polygon(1);
			DrawingScheme ds = new DrawingScheme(3);
			try
			{
				// Open the data file from the given path
				FileHandling.OpenFile(arg, ref polygon, ref ds);

				// Save the newly loaded drawing scheme from file
				this.drawingScheme = ds;

				// Generate the pattern
				this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

				// Populate the control panel accordingly
				this.PopulateControlPanel();

				// And draw the pattern
				this.DrawPattern();
			}
			catch
			{
				// If loading fails, the default pattern set up by InitializeComponent remains on
				// screen.
				MessageBox.Show("Problem Opening File!", "PolyGo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes the form component
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ClientSize = new Size((Screen.GetBounds(this).Width > 1100) ? 1000 : 700, (Screen.GetBounds(this).Height > 900) ? 800 : 500);
			this.Text = "PolyGo";
			this.Icon = new Icon(Application.StartupPath + @"\PolyGo.ico");

			// create each panel that composes the left-hand control section
			this.controlPanel = new Panel();
			controlPanel.Location = new Point(0, 0);
			controlPanel.Width = this.ClientSize.Width;
			controlPanel.AutoScroll = true;
			controlPanel.Cursor = Cursors.Arrow;

			GroupBox buttonGroupBox = new GroupBox();
			buttonGroupBox.Location = new Point(0, 0);
			buttonGroupBox.Width = 99;

			// the newButton creates a new pattern
			Button newButton = new Button();
			newButton.Bounds = new Rectangle(Constants.HorizontalSpace, Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			newButton.Text = "New";
			newButton.BackColor = Constants.ButtonColor;
			newButton.Click += new EventHandler(this.NewButtonClickEventHandler);

			// the openButton opens previous PolyGo (*.poly) files from disk
			Button openButton = new Button();
			openButton.Bounds = new Rectangle(Constants.HorizontalSpace, newButton.Bottom + Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			openButton.Text = "Open";
			openButton.BackColor = Constants.ButtonColor;
			openButton.Click += new EventHandler(this.OpenButtonClickEventHandler);

			// the saveButton saves the current pattern in either a JPEG, BMP or PolyGo proprietary data format
			this.saveButton = new Button();
			this.saveButton.Bounds = new Rectangle(Constants.HorizontalSpace, openButton.Bottom + Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			this.saveButton.Text = "Save";
			this.saveButton.BackColor = Constants.ButtonColor;
			this.saveButton.Click += new EventHandler(this.SaveButtonClickEventHandler);

			// the copyButton copys the current pattern to the clipboard as an image
			this.copyButton = new Button();
			this.copyButton.Bounds = new Rectangle(Constants.HorizontalSpace, this.saveButton.Bottom + Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			this.copyButton.Text = "Copy";
			this.copyButton.BackColor = Constants.ButtonColor;
			this.copyButton.Click += new EventHandler(this.CopyButtonClickEventHandler);

			// the helpButton opens the help file in pdf format
			Button helpButton = new Button();
			helpButton.Bounds = new Rectangle(Constants.HorizontalSpace, this.copyButton.Bottom + Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			helpButton.Text = "Help";
			helpButton.BackColor = Constants.ButtonColor;
			helpButton.Click += new EventHandler(this.HelpButtonClickEventHandler);

			// the aboutButton outputs the about information
			Button aboutButton = new Button();
			aboutButton.Bounds = new Rectangle(Constants.HorizontalSpace, helpButton.Bottom + Constants.ButtonVerticalSpace, Constants.ButtonWidth, Constants.ButtonHeight);
			aboutButton.Text = "About";
			aboutButton.BackColor = Constants.ButtonColor;
			aboutButton.Click += new EventHandler(this.AboutButtonClickEventHandler);

			buttonGroupBox.Controls.Add(newButton);
			buttonGroupBox.Controls.Add(openButton);
			buttonGroupBox.Controls.Add(this.saveButton);
			buttonGroupBox.Controls.Add(this.copyButton);
			buttonGroupBox.Controls.Add(helpButton);
			buttonGroupBox.Controls.Add(aboutButton);
			buttonGroupBox.Height = ControlHandling.FindHighestControl(buttonGroupBox) + 18;
			buttonGroupBox.BackColor = Constants.ButtonGroupBoxColor;
			controlPanel.Controls.Add(buttonGroupBox);

			GroupBox geometryGroupBox = new GroupBox();
			geometryGroupBox.Location = new Point(buttonGroupBox.Right, 0);

			// the numSidesPanel contains controls which modify the number of sides of the base polygon
			Panel numSidesPanel = new Panel();
			numSidesPanel.Top = 20;

			Label numSidesLabel = new Label();
			numSidesLabel.Text = "Number of Sides:";
			numSidesLabel.AutoSize = true;
			numSidesLabel.Location = new Point(0, 0);

			this.numSidesNumericUpDown = new NumericUpDown();
			this.numSidesNumericUpDown.Location = new Point(numSidesLabel.Right, numSidesLabel.Top);
			this.numSidesNumericUpDown.Width = ControlHandling.GetStringWidth(this.numSidesNumericUpDown, "00");
			this.numSidesNumericUpDown.Minimum = 3;
			this.numSidesNumericUpDown.Maximum = 99;
			this.numSidesNumericUpDown.ValueChanged += new EventHandler(this.numSidesNumericUpDownValueChangedEventHandler);
			this.numSidesNumericUpDown.LostFocus += new EventHandler(this.numSidesNumericUpDownValueChangedEventHandler);

			numSidesPanel.Controls.Add(numSidesLabel);
			numSidesPanel.Controls.Add(this.numSidesNumericUpDown);
			numSidesPanel.Height = ControlHandling.FindHighestControl(numSidesPanel);
			numSidesPanel.Width = this.numSidesNumericUpDown.Right;

			// the scalePanel contains the scale controls, which modify the scale of the geometric pattern
			Panel scalePanel = new Panel();
			scalePanel.Top = numSidesPanel.Bottom + 30;

			Label scaleLabel = new Label();
			scaleLabel.Text = "Scale: ";
			scaleLabel.AutoSize = true;
			scaleLabel.Location = new Point(0, 0);

			Label scaleAmountLabel = new Label();
			scaleAmountLabel.Text = "X";
			scaleAmountLabel.AutoSize = true;
			scaleAmountLabel.Location = new Point(scaleLabel.Right, scaleLabel.Top);

			this.scaleTextBox = new TextBox();
			this.scaleTextBox.Text = "1";
			this.scaleTextBox.Width = ControlHandling.GetStringWidth(this.scaleTextBox, "00");
			this.scaleTextBox.Top = scaleLabel.Top;
			this.scaleTextBox.Left = scaleAmountLabel.Right;
			scaleAmountLabel.BackColor = this.scaleTextBox.BackColor; 

			Button scaleButton = new Button();
			scaleButton.Size = new Size(Constants.ScaleButtonWidth, Constants.ScaleButtonHeight);
			scaleButton.Text = "Go";
			scaleButton.Location = new Point(this.scaleTextBox.Right + Constants.HorizontalSpace, scaleLabel.Top);
			scaleButton.BackColor = Constants.ButtonColor;
			scaleButton.Click += new EventHandler(this.ScaleButtonClickEventHandler);

			scalePanel.Controls.Add(scaleLabel);
			scalePanel.Controls.Add(scaleAmountLabel);
			scalePanel.Controls.Add(this.scaleTextBox);
			scalePanel.Controls.Add(scaleButton);
			scalePanel.Width = ControlHandling.FindRightControl(scalePanel);
			scalePanel.Height = ControlHandling.FindHighestControl(scalePanel);
			ControlHandling.VerticalCenterControls(scalePanel);

			Button maximizeButton = new Button();
			maximizeButton.Top = scalePanel.Bottom + Constants.VerticalSpace;
			maximizeButton.Size = new Size(Constants.MaximizeButtonWidth, Constants.MaximizeButtonHeight);
			maximizeButton.Text = "Maximize";
			maximizeButton.BackColor = Constants.ButtonColor;
			maximizeButton.Click += new EventHandler(MaximizeButtonClickEventHandler);

			// the rotatePanel contains the rotate controls, which modify the rotation of the geometric pattern
			Panel rotatePanel = new Panel();
			rotatePanel.Top = maximizeButton.Bottom + 30;

			Label rotateLabel = new Label();
			rotateLabel.Text = "Rotate: ";
			rotateLabel.AutoSize = true;
			rotateLabel.Location = new Point(0, 0);

			this.rotateTextBox = new TextBox();
			this.rotateTextBox.Text = "0";
			this.rotateTextBox.Width = ControlHandling.GetStringWidth(this.rotateTextBox, "00");
			this.rotateTextBox.Top = rotateLabel.Top;
			this.rotateTextBox.Left = rotateLabel.Right;

			Label degreesLabel = new Label();
			degreesLabel.Text = " Deg.";
			degreesLabel.AutoSize = true;
			degreesLabel.Location = new Point(this.rotateTextBox.Right, rotateLabel.Top);

			Button rotateButton = new Button();
			rotateButton.Size = new Size(Constants.RotateButtonWidth, Constants.RotateButtonHeight);
			rotateButton.Text = "Go";
			rotateButton.Location = new Point(degreesLabel.Right + Constants.HorizontalSpace, rotateLabel.Top);
			rotateButton.BackColor = Constants.ButtonColor;
			rotateButton.Click += new EventHandler(RotateButtonClickEventHandler);

			rotatePanel.Controls.Add(rotateLabel);
			rotatePanel.Controls.Add(degreesLabel);
			rotatePanel.Controls.Add(this.rotateTextBox);
			rotatePanel.Controls.Add(rotateButton);
			rotatePanel.Width = ControlHandling.FindRightControl(rotatePanel);
			rotatePanel.Height = ControlHandling.FindHighestControl(rotatePanel);
			ControlHandling.VerticalCenterControls(rotatePanel);

			geometryGroupBox.Controls.Add(numSidesPanel);
			geometryGroupBox.Controls.Add(scalePanel);
			geometryGroupBox.Controls.Add(maximizeButton);
			geometryGroupBox.Controls.Add(rotatePanel);
			geometryGroupBox.Width = ControlHandling.FindWidestControl(geometryGroupBox) + 24;
			geometryGroupBox.Height = ControlHandling.FindBottomControl(geometryGroupBox) + Constants.VerticalSpace;
			geometryGroupBox.BackColor = Constants.GeometryGroupBoxColor;
			ControlHandling.HorizontalCenterControls(geometryGroupBox);
			controlPanel.Controls.Add(geometryGroupBox);

			GroupBox lengthAngleGroupBox = new GroupBox();
			lengthAngleGroupBox.Location = new Point(geometryGroupBox.Right, 0);

			GroupBox sidesGroupBox = new GroupBox();
			sidesGroupBox.Top = 20;
			sidesGroupBox.Width = 126 + SystemInformation.VerticalScrollBarWidth;
			sidesGroupBox.Height = 110;
			sidesGroupBox.Text = "Sides (Pixels)";

			// controlPanel that contains the length controls of the original polygon
			this.sidesPanel = new Panel();
			this.sidesPanel.AutoScroll = true;
			this.sidesPanel.Width = sidesGroupBox.Width - 24;
			this.sidesPanel.Height = sidesGroupBox.Height - 30;
			this.sidesPanel.Left = Constants.HorizontalSpace;
			this.sidesPanel.Top = 20;

			sidesGroupBox.Controls.Add(this.sidesPanel);

			GroupBox anglesGroupBox = new GroupBox();
			anglesGroupBox.Top = sidesGroupBox.Bottom + Constants.VerticalSpace;
			anglesGroupBox.Width = 126 + SystemInformation.VerticalScrollBarWidth;
			anglesGroupBox.Height = 110;
			anglesGroupBox.Text = "Angles (Degrees)";

			// controlPanel that contains the angle controls of the original polygon
			this.anglesPanel = new Panel();
			this.anglesPanel.AutoScroll = true;
			this.anglesPanel.Width = anglesGroupBox.Width - 24;
			this.anglesPanel.Height = anglesGroupBox.Height - 30;
			this.anglesPanel.Left = Constants.HorizontalSpace;
			this.anglesPanel.Top = 20;

			anglesGroupBox.Controls.Add(anglesPanel);

			lengthAngleGroupBox.Controls.Add(sidesGroupBox);
			lengthAngleGroupBox.Controls.Add(anglesGroupBox);

			lengthAngleGroupBox.Width = ControlHandling.FindWidestControl(lengthAngleGroupBox) + 24;
			lengthAngleGroupBox.Height = ControlHandling.FindBottomControl(lengthAngleGroupBox) + Constants.VerticalSpace;
			ControlHandling.HorizontalCenterControls(lengthAngleGroupBox);
			lengthAngleGroupBox.BackColor = Constants.GeometryGroupBoxColor;
			controlPanel.Controls.Add(lengthAngleGroupBox);

			GroupBox directionGroupBox = new GroupBox();
			directionGroupBox.Location = new Point(lengthAngleGroupBox.Right, 0);

			// the displacementPanel contains the controls to change the distance the iterations are from the iterant polygon
			GroupBox displacementGroupBox = new GroupBox();
			displacementGroupBox.Top = 20;
			displacementGroupBox.Text = "Displacement";

			this.relativeDisplacementRadioButton = new RadioButton();
			this.relativeDisplacementRadioButton.Location = new Point(Constants.HorizontalSpace, 20);
			this.relativeDisplacementRadioButton.Text = "Relative";
			this.relativeDisplacementRadioButton.Checked = true;

			this.fixedDisplacementRadioButton = new RadioButton();
			this.fixedDisplacementRadioButton.Location = new Point(this.relativeDisplacementRadioButton.Left, this.relativeDisplacementRadioButton.Bottom);
			this.fixedDisplacementRadioButton.Text = "Fixed";

			this.relativeDisplacementRadioButton.CheckedChanged += new EventHandler(this.DisplacementRadioButtonsCheckedChangedEventHandler);
			this.fixedDisplacementRadioButton.CheckedChanged += new EventHandler(this.DisplacementRadioButtonsCheckedChangedEventHandler);

			Panel displacementPanel = new Panel();
			displacementPanel.Top = this.fixedDisplacementRadioButton.Bottom + Constants.VerticalSpace;			

			this.displacementNumericUpDown = new NumericUpDown();
			this.displacementNumericUpDown.Location = new Point(0, 0);
			this.displacementNumericUpDown.Minimum = 1;
			this.displacementNumericUpDown.Maximum = 99;
			this.displacementNumericUpDown.Width = ControlHandling.GetStringWidth(this.displacementNumericUpDown, "000");
			this.displacementNumericUpDown.ValueChanged += new EventHandler(this.displacementNumericUpDownValueChangedEventHandler);
			this.displacementNumericUpDown.LostFocus += new EventHandler(this.displacementNumericUpDownValueChangedEventHandler);

			this.displacementUnitsLabel = new Label();
			this.displacementUnitsLabel.AutoSize = true;
			this.displacementUnitsLabel.Text = " Percent";
			this.displacementUnitsLabel.Location = new Point(this.displacementNumericUpDown.Right, 0);

			displacementPanel.Controls.Add(this.displacementNumericUpDown);
			displacementPanel.Controls.Add(this.displacementUnitsLabel);
			displacementPanel.Size = new Size(this.displacementUnitsLabel.Right, ControlHandling.FindBottomControl(displacementPanel));
			ControlHandling.VerticalCenterControls(displacementPanel);

			displacementGroupBox.Controls.Add(this.relativeDisplacementRadioButton);
			displacementGroupBox.Controls.Add(this.fixedDisplacementRadioButton);
			displacementGroupBox.Controls.Add(displacementPanel);

			displacementGroupBox.Width = ControlHandling.FindWidestControl(displacementGroupBox) + 24;
			displacementGroupBox.Height = ControlHandling.FindBottomControl(displacementGroupBox) + Constants.VerticalSpace;
			ControlHandling.HorizontalCenterControls(displacementGroupBox);

			// the directionPanel contains the controls which alter the direction of the iterations
			GroupBox directionSubGroupBox = new GroupBox();
			directionSubGroupBox.Text = "Direction";

			this.clockwiseRadioButton = new RadioButton();
			this.clockwiseRadioButton.Location = new Point(Constants.HorizontalSpace, 20);
			this.clockwiseRadioButton.Text = "Clockwise";
			this.clockwiseRadioButton.Checked = true;

			this.counterClockwiseRadioButton = new RadioButton();
			this.counterClockwiseRadioButton.Location = new Point(this.clockwiseRadioButton.Left, this.clockwiseRadioButton.Bottom);
			this.counterClockwiseRadioButton.Text = "Counterclockwise";
			this.counterClockwiseRadioButton.Width = ControlHandling.GetStringWidth(this.counterClockwiseRadioButton, " Counterclockwise ");
			this.clockwiseRadioButton.CheckedChanged += new EventHandler(this.DirectionRadioButtonsCheckedChangedEventHandler);
			this.counterClockwiseRadioButton.CheckedChanged += new EventHandler(this.DirectionRadioButtonsCheckedChangedEventHandler);

			directionSubGroupBox.Location = new Point(Constants.HorizontalSpace, displacementGroupBox.Bottom + Constants.VerticalSpace);
			directionSubGroupBox.Controls.Add(this.clockwiseRadioButton);
			directionSubGroupBox.Controls.Add(this.counterClockwiseRadioButton);
			directionSubGroupBox.Width = ControlHandling.FindWidestControl(directionSubGroupBox) + 24;
			directionSubGroupBox.Height = this.clockwiseRadioButton.Height + this.counterClockwiseRadioButton.Height + 30;

			// controlPanel that contains the controls for the output depth and two radio buttons, one to specify
			// whether the pattern depth is infinite, or specific
			Panel depthPanel = new Panel();
			depthPanel.Top = directionSubGroupBox.Bottom + Constants.VerticalSpace;

			this.depthLabelPanel = new Panel();
			this.depthLabelPanel.Top = 0;

			Label depthLabel = new Label();
			depthLabel.Text = "Depth: ";
			depthLabel.AutoSize = true;
			depthLabel.Location = new Point(0, 0);

			this.depthNumericUpDown = new NumericUpDown();
			this.depthNumericUpDown.Minimum = 1;
			this.depthNumericUpDown.Maximum = 10000;
			this.depthNumericUpDown.Value = 100;
			this.depthNumericUpDown.Width = ControlHandling.GetStringWidth(this.depthNumericUpDown, "000");
			this.depthNumericUpDown.Location = new Point(depthLabel.Right, depthLabel.Top);
			this.depthNumericUpDown.ValueChanged += new EventHandler(this.DepthControlsChangedEventHandler);
			this.depthNumericUpDown.LostFocus += new EventHandler(this.DepthControlsChangedEventHandler);

			Label iterationsLabel = new Label();
			iterationsLabel.Text = " Iterations";
			iterationsLabel.AutoSize = true;
			iterationsLabel.Location = new Point(this.depthNumericUpDown.Right, depthLabel.Top);

			this.depthLabelPanel.Controls.Add(depthLabel);
			this.depthLabelPanel.Controls.Add(this.depthNumericUpDown);
			this.depthLabelPanel.Controls.Add(iterationsLabel);
			this.depthLabelPanel.Height = this.depthNumericUpDown.Height;
			this.depthLabelPanel.Width = iterationsLabel.Right;
			ControlHandling.VerticalCenterControls(this.depthLabelPanel);

			this.depthInfiniteCheckBox = new CheckBox();
			this.depthInfiniteCheckBox.Text = "Infinite";
			this.depthInfiniteCheckBox.Width = ControlHandling.GetStringWidth(this.depthInfiniteCheckBox, " Infinite ");
			this.depthInfiniteCheckBox.Top = this.depthLabelPanel.Bottom;
			this.depthInfiniteCheckBox.CheckedChanged += new EventHandler(this.DepthControlsChangedEventHandler);

			depthPanel.Controls.Add(this.depthLabelPanel);
			depthPanel.Controls.Add(this.depthInfiniteCheckBox);
			depthPanel.Width = ControlHandling.FindWidestControl(depthPanel);
			depthPanel.Height = ControlHandling.FindBottomControl(depthPanel);
			ControlHandling.HorizontalCenterControls(depthPanel);

			// add the GroupBoxes to the controlPanel
			directionGroupBox.Controls.Add(displacementGroupBox);
			directionGroupBox.Controls.Add(directionSubGroupBox);
			directionGroupBox.Controls.Add(depthPanel);
			directionGroupBox.Width = ControlHandling.FindWidestControl(directionGroupBox) + 24;
			directionGroupBox.Height = ControlHandling.FindBottomControl(directionGroupBox) + Constants.VerticalSpace;
			ControlHandling.HorizontalCenterControls(directionGroupBox);
			directionGroupBox.BackColor = Constants.GeometryGroupBoxColor;
			controlPanel.Controls.Add(directionGroupBox);

			// initialize the previously declared lineGroupBox
			this.lineGroupBox = new GroupBox();
			lineGroupBox.Location = new Point(directionGroupBox.Right, 0);
			lineGroupBox.Text = "Line";

			// the lineColorModePanel contains a box which determines the type of coloring scheme used on the lines of the pattern
			Panel lineColorModePanel = new Panel();
			lineColorModePanel.Top = 20;

			Label colorSchemeLabel = new Label();
			colorSchemeLabel.Text = "Color Scheme: ";
			colorSchemeLabel.AutoSize = true;
			colorSchemeLabel.Location = new Point(0, 0);

			this.lineColorModeComboBox = new ComboBox();
			foreach (string colorModeDescription in DrawingScheme.ColorModeDescription) this.lineColorModeComboBox.Items.Add(colorModeDescription);
			Graphics graphicsMeasure = this.lineColorModeComboBox.CreateGraphics();
			float maxWidth = 0; float thisWidth;
			foreach (string item in lineColorModeComboBox.Items)
			{
				thisWidth = graphicsMeasure.MeasureString(item, this.lineColorModeComboBox.Font).Width;
				if (thisWidth > maxWidth) maxWidth = thisWidth;
			}
			graphicsMeasure.Dispose();
			this.lineColorModeComboBox.Width = (int)maxWidth + SystemInformation.VerticalScrollBarWidth;
			this.lineColorModeComboBox.Top = colorSchemeLabel.Bottom;
			this.lineColorModeComboBox.Location = new Point(colorSchemeLabel.Left, colorSchemeLabel.Bottom);
			this.lineColorModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.lineColorModeComboBox.SelectedIndexChanged += new EventHandler(this.ColorModeChangedEventHandler);

			lineColorModePanel.Controls.Add(colorSchemeLabel);
			lineColorModePanel.Controls.Add(this.lineColorModeComboBox);
			lineColorModePanel.Width = ControlHandling.FindWidestControl(lineColorModePanel);
			lineColorModePanel.Height = this.lineColorModeComboBox.Bottom;

			// initialize the Panel which will contain the buttons which control the color of the lines in the pattern
			this.lineColorsPanel = new Panel();
			this.lineColorsPanel.AutoScroll = true;
			this.lineColorsPanel.Top = lineColorModePanel.Bottom + Constants.VerticalSpace;
			this.lineColorsPanel.Width = 108 + SystemInformation.VerticalScrollBarWidth;
			this.lineColorsPanel.Height = 100;
			this.lineColorsPanel.BorderStyle = BorderStyle.Fixed3D;

			// contains the buttons which add and remove line colors
			Panel lineColorsButtonPanel = new Panel();
			lineColorsButtonPanel.Top = this.lineColorsPanel.Bottom + Constants.VerticalSpace;

			this.addLineColorButton = new Button();
			this.removeLineColorButton = new Button();
			this.addLineColorButton.Text = "+";
			this.removeLineColorButton.Text = "-";
			this.addLineColorButton.BackColor = Constants.ButtonColor;
			this.removeLineColorButton.BackColor = Constants.ButtonColor;
			this.addLineColorButton.Font = new Font(addLineColorButton.Font.FontFamily, 16, FontStyle.Bold);
			this.removeLineColorButton.Font = this.addLineColorButton.Font;
			this.addLineColorButton.Size = new Size(Constants.ColorAddRemoveWidth, Constants.ColorAddRemoveHeight);
			this.removeLineColorButton.Size = this.addLineColorButton.Size;
			this.addLineColorButton.Location = new Point(0, 0);
			this.removeLineColorButton.Location = new Point(this.addLineColorButton.Right, this.addLineColorButton.Top);
			this.addLineColorButton.Enabled = false;
			this.removeLineColorButton.Enabled = false;
			this.addLineColorButton.Click += new EventHandler(this.AddColorButtonClickEventHandler);
			this.removeLineColorButton.Click += new EventHandler(this.RemoveColorButtonClickEventHandler);

			lineColorsButtonPanel.Size = new Size(this.removeLineColorButton.Right, Constants.ColorAddRemoveHeight);
			lineColorsButtonPanel.Controls.Add(this.addLineColorButton);
			lineColorsButtonPanel.Controls.Add(this.removeLineColorButton);

			this.lineWidthPanel = new Panel();
			lineWidthPanel.Top = lineColorsButtonPanel.Bottom + 20;

			// the lineWidthPanel contains the line width controls
			Label lineWidthLabel = new Label();
			lineWidthLabel.Text = "Width: ";
			lineWidthLabel.AutoSize = true;
			lineWidthLabel.Location = new Point(0, 0);

			this.lineWidthNumericUpDown = new NumericUpDown();
			this.lineWidthNumericUpDown.Minimum = 1;
			this.lineWidthNumericUpDown.Maximum = 99;
			this.lineWidthNumericUpDown.Value = 1;
			this.lineWidthNumericUpDown.Width = ControlHandling.GetStringWidth(this.lineWidthNumericUpDown, "00");
			this.lineWidthNumericUpDown.Location = new Point(lineWidthLabel.Right, lineWidthLabel.Top);
			this.lineWidthNumericUpDown.ValueChanged += new EventHandler(this.LineWidthNumericUpDownValueChangedEventHandler);
			this.lineWidthNumericUpDown.LostFocus += new EventHandler(this.LineWidthNumericUpDownValueChangedEventHandler);

			Label lineWidthUnitsLabel = new Label();
			lineWidthUnitsLabel.Text = " Pixels";
			lineWidthUnitsLabel.AutoSize = true;
			lineWidthUnitsLabel.Location = new Point(this.lineWidthNumericUpDown.Right, lineWidthLabel.Top);

			this.lineWidthPanel.Controls.Add(lineWidthLabel);
			this.lineWidthPanel.Controls.Add(this.lineWidthNumericUpDown);
			this.lineWidthPanel.Controls.Add(lineWidthUnitsLabel);
			this.lineWidthPanel.Height = this.lineWidthNumericUpDown.Height + Constants.VerticalSpace;
			this.lineWidthPanel.Width = lineWidthUnitsLabel.Right;
			ControlHandling.VerticalCenterControls(this.lineWidthPanel);

			this.lineGroupBox.Controls.Add(lineColorModePanel);
			this.lineGroupBox.Controls.Add(this.lineColorsPanel);
			this.lineGroupBox.Controls.Add(lineColorsButtonPanel);
			this.lineGroupBox.Controls.Add(this.lineWidthPanel);
			this.lineGroupBox.Width = ControlHandling.FindWidestControl(this.lineGroupBox) + 24;
			ControlHandling.HorizontalCenterControls(this.lineGroupBox);
			this.lineGroupBox.Height = ControlHandling.FindBottomControl(this.lineGroupBox) + Constants.VerticalSpace;

			this.lineGroupBox.BackColor = Constants.LineGroupBoxColor;
			controlPanel.Controls.Add(this.lineGroupBox);

			// initialize GroupBox which will contain the fill controls
			this.fillGroupBox = new GroupBox();
			fillGroupBox.Location = new Point(this.lineGroupBox.Right, 0);
			fillGroupBox.Text = "Fill";

			// contain the controls which control the fill colors
			Panel fillColorModePanel = new Panel();
			fillColorModePanel.Top = 20;

			Label fillColorSchemeLabel = new Label();
			fillColorSchemeLabel.Text = "Color Scheme: ";
			fillColorSchemeLabel.AutoSize = true;
			fillColorSchemeLabel.Location = new Point(0, 0);

			this.fillColorModeComboBox = new ComboBox();
			foreach (string colorModeDescription in DrawingScheme.ColorModeDescription) this.fillColorModeComboBox.Items.Add(colorModeDescription);
			graphicsMeasure = this.fillColorModeComboBox.CreateGraphics();
			maxWidth = 0;
			foreach (string item in fillColorModeComboBox.Items)
			{
				thisWidth = graphicsMeasure.MeasureString(item, this.fillColorModeComboBox.Font).Width;
				if (thisWidth > maxWidth) maxWidth = thisWidth;
			}
			graphicsMeasure.Dispose();
			this.fillColorModeComboBox.Width = (int)maxWidth + SystemInformation.VerticalScrollBarWidth;
			this.fillColorModeComboBox.Top = fillColorSchemeLabel.Bottom;
			this.fillColorModeComboBox.Location = new Point(fillColorSchemeLabel.Left, fillColorSchemeLabel.Bottom);
			this.fillColorModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.fillColorModeComboBox.SelectedIndexChanged += new EventHandler(this.ColorModeChangedEventHandler);

			fillColorModePanel.Controls.Add(fillColorSchemeLabel);
			fillColorModePanel.Controls.Add(this.fillColorModeComboBox);
			fillColorModePanel.Width = ControlHandling.FindWidestControl(fillColorModePanel);
			fillColorModePanel.Height = this.fillColorModeComboBox.Bottom;

			// The fillColorsPanel store the colors currently in use for the background and fill colors
			this.fillColorsPanel = new Panel();
			this.fillColorsPanel.AutoScroll = true;
			this.fillColorsPanel.Bounds = this.lineColorsPanel.Bounds;
			this.fillColorsPanel.BorderStyle = BorderStyle.Fixed3D;

			// contains the buttons which add and remove fill colors
			Panel fillColorsButtonPanel = new Panel();
			fillColorsButtonPanel.Top = this.fillColorsPanel.Bottom + Constants.VerticalSpace;

			this.addFillColorButton = new Button();
			this.removeFillColorButton = new Button();
			this.addFillColorButton.Text = "+";
			this.removeFillColorButton.Text = "-";
			this.addFillColorButton.BackColor = Constants.ButtonColor;
			this.removeFillColorButton.BackColor = Constants.ButtonColor;
			this.addFillColorButton.Font = new Font(addFillColorButton.Font.FontFamily, 16, FontStyle.Bold);
			this.removeFillColorButton.Font = this.addFillColorButton.Font;
			this.addFillColorButton.Size = new Size(Constants.ColorAddRemoveWidth, Constants.ColorAddRemoveHeight);
			this.removeFillColorButton.Size = this.addFillColorButton.Size;
			this.addFillColorButton.Location = new Point(0, 0);
			this.removeFillColorButton.Location = new Point(this.addFillColorButton.Right, this.addFillColorButton.Top);
			this.addFillColorButton.Enabled = false;
			this.removeFillColorButton.Enabled = false;
			this.addFillColorButton.Click += new EventHandler(this.AddColorButtonClickEventHandler);
			this.removeFillColorButton.Click += new EventHandler(this.RemoveColorButtonClickEventHandler);

			fillColorsButtonPanel.Size = new Size(this.removeFillColorButton.Right, Constants.ColorAddRemoveHeight);
			fillColorsButtonPanel.Controls.Add(this.addFillColorButton);
			fillColorsButtonPanel.Controls.Add(this.removeFillColorButton);

			// contains the background color button
			Panel backgroundColorPanel = new Panel();
			backgroundColorPanel.Top = fillColorsButtonPanel.Bottom + 20;

			Label backgroundColorLabel = new Label();
			backgroundColorLabel.Text = "Background: ";
			backgroundColorLabel.AutoSize = true;
			backgroundColorLabel.Location = new Point(0, 0);

			this.backgroundColorButton = new Button();
			this.backgroundColorButton.Bounds = new Rectangle(backgroundColorLabel.Right, 0, Constants.ColorButtonWidth, Constants.ColorButtonHeight);
			this.backgroundColorButton.Cursor = Cursors.Hand;
			this.backgroundColorButton.Click += new EventHandler(this.BackgroundColorButtonClickEventHandler);

			backgroundColorPanel.Controls.Add(backgroundColorLabel);
			backgroundColorPanel.Controls.Add(this.backgroundColorButton);
			backgroundColorPanel.Width = this.backgroundColorButton.Right;
			backgroundColorPanel.Height = ControlHandling.FindBottomControl(backgroundColorPanel);

			Panel innerFillPanel = new Panel();
			innerFillPanel.Top = backgroundColorPanel.Bottom + Constants.VerticalSpace;

			// the inner fill controls, which color the middle area from which the "child" polygons are constructed
			this.innerFillCheckBox = new CheckBox();
			this.innerFillCheckBox.Location = new Point(0, 0);
			this.innerFillCheckBox.Width = ControlHandling.GetStringWidth(this.innerFillCheckBox, "");
			this.innerFillCheckBox.CheckedChanged += new EventHandler(this.InnerFillCheckBoxCheckedChangedEventHandler);

			this.innerFillColorPanel = new Panel();
			this.innerFillColorPanel.Location = new Point(this.innerFillCheckBox.Right, this.innerFillCheckBox.Top);

			Label innerFillColorLabel = new Label();
			innerFillColorLabel.Text = "Inner Fill: ";
			innerFillColorLabel.AutoSize = true;
			innerFillColorLabel.Location = new Point(0, 0);

			this.innerFillColorButton = new Button();
			this.innerFillColorButton.Bounds = new Rectangle(innerFillColorLabel.Right, 0, Constants.ColorButtonWidth, Constants.ColorButtonHeight);
			this.innerFillColorButton.Cursor = Cursors.Hand;
			this.innerFillColorButton.Click += new EventHandler(this.InnerFillColorButtonClickEventHandler);

			this.innerFillColorPanel.Controls.Add(innerFillColorLabel);
			this.innerFillColorPanel.Controls.Add(this.innerFillColorButton);
			this.innerFillColorPanel.Width = this.innerFillColorButton.Right;
			this.innerFillColorPanel.Height = ControlHandling.FindBottomControl(this.innerFillColorPanel);
			ControlHandling.VerticalCenterControls(this.innerFillColorPanel);

			innerFillPanel.Controls.Add(this.innerFillCheckBox);
			innerFillPanel.Controls.Add(this.innerFillColorPanel);
			innerFillPanel.Width = this.innerFillColorPanel.Right;
			innerFillPanel.Height = ControlHandling.FindBottomControl(innerFillPanel);
			ControlHandling.VerticalCenterControls(innerFillPanel);

			this.fillGroupBox.Controls.Add(fillColorModePanel);
			this.fillGroupBox.Controls.Add(this.fillColorsPanel);
			this.fillGroupBox.Controls.Add(fillColorsButtonPanel);
			this.fillGroupBox.Controls.Add(backgroundColorPanel);
			this.fillGroupBox.Controls.Add(innerFillPanel);

			this.fillGroupBox.Width = ControlHandling.FindWidestControl(this.fillGroupBox) + 24;
			ControlHandling.HorizontalCenterControls(this.fillGroupBox);
			this.fillGroupBox.Height = ControlHandling.FindBottomControl(this.fillGroupBox) + Constants.VerticalSpace;

			controlPanel.Controls.Add(this.fillGroupBox);
			this.fillGroupBox.BackColor = Constants.FillGroupBoxColor;

			// set all the controls to the same height
			int controlHeight = ControlHandling.FindHighestControl(controlPanel);
			foreach (Control theControl in controlPanel.Controls) theControl.Height = controlHeight;

			// the controlPanelHeight is the height of the left panel, to know when the panel has jutted out of the visible range
			this.controlPanelHeight = controlHeight + SystemInformation.HorizontalScrollBarHeight;
			controlPanel.Height = this.controlPanelHeight;

			// initialize the displayPanel which will hold the visible geometric pattern
			this.displayPanel = new Panel();
			this.displayPanel.Bounds = new Rectangle(new Point(0, controlPanel.Height), new Size(this.ClientSize.Width, this.ClientSize.Height - controlPanel.Height));
			this.displayPanel.AutoScroll = true;

			// initialize the PictureBox which will display the bitmap
			this.displayPictureBox = new PictureBox();
			this.displayPictureBox.Location = this.displayPanel.ClientRectangle.Location;
			this.displayPanel.Controls.Add(this.displayPictureBox);

			this.Controls.Add(controlPanel);
			this.Controls.Add(this.displayPanel);
			this.Resize += new EventHandler(this.ResizeEventHandler);

			this.StartNewPattern();

			displayPictureBox.MouseMove += new MouseEventHandler(this.MouseMoveEventHandler);
			displayPictureBox.MouseDown += new MouseEventHandler(this.MouseDownEventHandler);
			displayPictureBox.MouseUp += new MouseEventHandler(this.MouseUpEventHandler);
		}

		/// <summary>
		/// Event handler for the resize event, ensuring that the pattern is redrawn
		/// on resize and that scrollbars correctly disappear when the window is resized
		/// to a larger size
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void ResizeEventHandler(object sender, EventArgs e)
		{
			// Implements the following procedure so that the invisible scroll bars aren't left over after resizing
			this.displayPanel.AutoScroll = false;
			// AutoScroll was switched off just before and is switched back on after these size
			// changes. Between those two steps the panels are resized to the new client area. The
			// control panel never grows taller than its own content height, and the display panel
			// gets whatever height is left.
			this.controlPanel.Width = this.ClientSize.Width;
			this.controlPanel.Height = Math.Min(this.ClientSize.Height, this.controlPanelHeight);
			this.displayPanel.Width = this.ClientSize.Width;
			this.displayPanel.Height = this.ClientSize.Height - this.controlPanel.Height;
			this.displayPanel.AutoScroll = true;
			this.displayPictureBox.Cursor = Cursors.Arrow;
			// The picture box keeps its size on resize; only its position is recomputed. The
			// pattern is not regenerated here.
			this.CenterBitmap();
		}

		/// <summary>
		/// Event handler for the cursor moving over the display panel
		/// which determines whether or not the current cursor position
		/// is at one of the vertex points of the displayed pattern,
		/// and adjusts the cursor accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Extended mouse properties</param>
		protected void MouseMoveEventHandler(object sender, MouseEventArgs e)
		{
			// While a vertex is being dragged the cursor is left alone, so the drag cursor set on
			// mouse down stays in place. CursorOnVertex returns a value greater than 0 only when
			// the point is on a vertex.
			if (this.draggingVertex == Constants.InactiveVertex)
				if (Geometry.CursorOnVertex(this.pattern.Polygon, new PointF(e.X, e.Y)) > 0)
					this.displayPictureBox.Cursor = Constants.OnVertexCursor;
				else
					this.displayPictureBox.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Checks whether the mouse down event occurs at a moveable point and,
		/// if so, sets the draggingVertex process properties and the cursor accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Extended mouse properties</param>
		protected void MouseDownEventHandler(object sender, MouseEventArgs e)
		{
			// The vertex number is stored for later mouse moves. A result of 0 or less means no
			// vertex was hit, and the cursor is left unchanged.
			this.draggingVertex = Geometry.CursorOnVertex(this.pattern.Polygon, new PointF(e.X, e.Y));
			if (this.draggingVertex > 0)
				this.displayPictureBox.Cursor = Constants.DragCursor;
		}

		/// <summary>
		/// Clears the draggingVertex process flag for the current vertex,
		/// because the mouse is no longer clicked
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Extended mouse properties</param>
		protected void MouseUpEventHandler(object sender, MouseEventArgs e)
		{
			// Releasing the button always ends the drag, whatever the mouse is over.
			this.draggingVertex = Constants.InactiveVertex;
		}

		/// <summary>
		/// Event handler which is called when the "new" button is pressed
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void NewButtonClickEventHandler(object sender, EventArgs e)
		{
			this.StartNewPattern();
		}

		/// <summary>
		/// Event handler which is called when the "save" button is pressed,
		/// which saves the displayed pattern to disk
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void SaveButtonClickEventHandler(object sender, EventArgs e)
		{
			// Generates a new save file dialog
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			// And filters the default extensions for the application
			saveFileDialog.Title = "Save";
			// The format is chosen by the extension, in any letter case. Anything other than ".bmp",
			// ".jpg" or ".jpeg" is saved as pattern data.
			saveFileDialog.DefaultExt = "poly";
			saveFileDialog.Filter = "PolyGo Files (*.poly)|*.poly|24-bit Bitmap (*.bmp)|*.bmp|JPEG (*.jpg, *.jpeg)|*.jpg;*.jpeg|All Files|*.*";

			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Get the extension from the path
					string extension = Path.GetExtension(saveFileDialog.FileName).ToLower();

					// If it's (a) a bitmap, (b) a JPG or (c) or something else, perform the respective operation
					if (extension == ".bmp")
						FileHandling.SaveFile(saveFileDialog.FileName, bitmap, "bmp");
					else if (extension == ".jpg" || extension == ".jpeg")
						FileHandling.SaveFile(saveFileDialog.FileName, bitmap, "jpg");
					else
						FileHandling.SaveFile(saveFileDialog.FileName, pattern.Polygon, this.drawingScheme);
				}
				catch
				{
					MessageBox.Show("Problem Saving File!", "PolyGo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Event handler which is called when the "open" button is pressed,
		/// which opens a PolyGo (*.poly) file from disk
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void OpenButtonClickEventHandler(object sender, EventArgs e)
		{
			// Generates an open file dialog
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			// And filters it to the proper extensions
			openFileDialog.Title = "Open";
			openFileDialog.DefaultExt = "poly";
			openFileDialog.Filter = "PolyGo Files|*.poly|All Files|*.*";

			// Cancelling the dialog leaves the current pattern unchanged.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Declares a polygon to load the file contents into
				Polygon polygon = new Polygon(1);

				// Declares a drawing scheme to load the file contents into
				DrawingScheme ds = new DrawingScheme(3);
				// drawingScheme is replaced before the pattern is regenerated, so if a later step
				// throws, the scheme and the pattern can end up out of step.
				try
				{
					// Opens the file at the specified path
					FileHandling.OpenFile(openFileDialog.FileName, ref polygon, ref ds);

					// Saves the newly loaded drawing scheme from file
					this.drawingScheme = ds;

					// Generates the pattern
					this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

					// Populates the control panel accordingly
					this.PopulateControlPanel();

					// And draws the pattern
					this.DrawPattern();
				}
				catch
				{
					MessageBox.Show("Problem Opening File!", "PolyGo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
    
		/// <summary>
		/// Event handler which is called when the "copy" button is pressed,
		/// which copies the current pattern into the global clipboard
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void CopyButtonClickEventHandler(object sender, EventArgs e)
		{
			// Copies the current bitmap to the system clipboard
			Clipboard.SetDataObject(this.bitmap);
		}

		/// <summary>
		/// Event handler which is called when the "help" button is pressed,
		/// which starts the appropriate help pdf in the help app
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void HelpButtonClickEventHandler(object sender, EventArgs e)
		{
			// The PDF opens in whatever application the system has associated with that file type.
			// If there is none, or the file is missing, the warning is shown instead.
			try
			{
				// Sends a process start command, which opens the help file
				Process.Start(Application.StartupPath + @"\PolyGo Help.pdf");
			}
			catch
			{
				MessageBox.Show("Problem Opening Help File!", "PolyGo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Event handler which is called when the "about" button is pressed,
		/// which displays the info about PolyGo and information about registration
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void AboutButtonClickEventHandler(object sender, EventArgs e)
		{
			// Opens the about PolyGo form
			AboutForm aboutForm = new AboutForm();
		}

		/// <summary>
		/// Event handler which is called when the number of sides of the pattern control is changed,
		/// which adjusts and redraws the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void numSidesNumericUpDownValueChangedEventHandler(object sender, EventArgs e)
		{
			// If the value actually changed
			int newValue = (int)Math.Round(this.numSidesNumericUpDown.Value);
			// This guard is needed because the handler is wired to both ValueChanged and
			// LostFocus. PopulateGeometryPanel also writes this control's Value. Without the
			// guard, each of these would rebuild the polygon from scratch and discard any custom
			// side lengths and angles.
			if (newValue != this.drawingScheme.NumSides)
			{
				// Set the new number of sides
				this.drawingScheme.NumSides = newValue;

				// Generate a new 'base' polygon of the appropriate size
				Polygon polygon = Geometry.GenerateRegularPolygon(this.drawingScheme.NumSides, this.GetMaxSize());

				// Redraw the pattern with the new polygon data
				this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

				// Adjust the control panel with the new values
				this.PopulateControlPanel();
				// A new side count replaces the polygon with a regular one, so every side and
				// angle control must be rebuilt before drawing.
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when the scale control button is pressed,
		/// which scales the pattern by the inputted amount
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void ScaleButtonClickEventHandler(object sender, EventArgs e)
		{
			// Only factors from 0.1 to 10 inclusive are applied. Anything else resets the text box
			// to "1" and leaves the pattern untouched.
			float scaleFactor = ControlHandling.ConvertStringToFloat(this.scaleTextBox.Text);

			// If it's in the specified bounds
			if (scaleFactor >= Constants.MinimumScaling && scaleFactor <= Constants.MaximumScaling)
			{
				// Scale the generating polygon (currently selected) by the specified amount
				Polygon scaledPolygon = Geometry.ScalePolygon(this.pattern.Polygon, scaleFactor);

				// Check its validity, then scale the pattern
				if (Geometry.CheckPolygonValidity(scaledPolygon))
				{
					this.pattern = Geometry.GeneratePattern(scaledPolygon, this.drawingScheme);
					// A full geometry refresh is needed because scaling changes every side length
					// shown in the side controls.
					this.PopulateGeometryPanel();
					this.DrawPattern();
				}
				// Otherwise, reset the scale
				else
				{
					// A scaled polygon that fails the validity check is discarded. The current
					// pattern is kept and the box is reset.
					this.scaleTextBox.Text = "1";
				}
			}
			// Otherwise, reset the scale
			else
			{
				this.scaleTextBox.Text = "1";
			}
		}

		/// <summary>
		/// Event handler which is called when the maximize button is pressed,
		/// which scales the pattern as big as the viewing area permits
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void MaximizeButtonClickEventHandler(object sender, EventArgs e)
		{
			// Find the comparitive width and height amounts
			float scaleX = (float)(this.displayPanel.Width - SystemInformation.VerticalScrollBarWidth) / this.bitmap.Size.Width;
			// The factor is taken against the bitmap, which already includes the 1.2 margin, so
			// the new bitmap comes out about the size of the visible panel. Example: (700 − 17) /
			// 480 ≈ 1.42 across and (400 − 17) / 360 ≈ 1.06 down; the smaller value, 1.06, is used
			// so both directions fit. The horizontal scrollbar height is subtracted down.
			float scaleY = (float)(this.displayPanel.Height - SystemInformation.HorizontalScrollBarHeight) / this.bitmap.Size.Height;

			// Find the smaller of the two (the closest amount to the edge of the visible window area)
			float scaleFactor = Math.Min(scaleX, scaleY);
			
			// Scale the selected polygon by the proper amount
			Polygon scaledPolygon = Geometry.ScalePolygon(this.pattern.Polygon, scaleFactor);

			// Check its validity, then scale the pattern
			if (Geometry.CheckPolygonValidity(scaledPolygon))
			{
				// The result of Maximize passes through the same validity check as a manual scale,
				// so an invalid result leaves the pattern unchanged.
				this.pattern = Geometry.GeneratePattern(scaledPolygon, this.drawingScheme);
				this.PopulateGeometryPanel();
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when the rotation button is pressed,
		/// which rotates the pattern by the inputted amount
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void RotateButtonClickEventHandler(object sender, EventArgs e)
		{
			// Gets the value inputted
			float degrees = ControlHandling.ConvertStringToFloat(this.rotateTextBox.Text);
			// Only angles strictly between −360 and 360 are accepted. Anything outside resets the
			// box to "0" without rotating.
			if (degrees > -360f && degrees < 360f)
			{
				// Rotate the selected polygon by the specified degrees
				Polygon polygon = Geometry.RotatePolygon(this.pattern.Polygon, degrees);

				// Regenerate the pattern
				this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

				// And redraw the pattern
				this.DrawPattern();
			}
			else
			{
				// Otherwise, reset the control values
				this.rotateTextBox.Text = "0";
			}
		}

		/// <summary>
		/// Event handler which is called when the angle and length controls are contacted,
		/// adjusting the polygons side length or angle accordingly, and redraw the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void SideControlNumericUpDownClickEventHandler(object sender, EventArgs e)
		{
			// Because one generic event handler is called from all of the length controls, need to get that the specified control was called
			NumericUpDown controlCalled = (NumericUpDown)sender;

			// Gets the side number associated with the control
			int sideNumber = Convert.ToInt32(controlCalled.Name);

			// If the control value does not equal the original value, and if not currently in the process of modifying the
			// side values as they are requested to change
			if ((float)controlCalled.Value != Geometry.GetSideLength(this.pattern.Polygon, sideNumber) && this.modifyingPolygon == false)
			{
				// Get the desired polygon by modifying the specified side
				Polygon polygon = Geometry.ChangeOneSideOfPolygon(this.pattern.Polygon, sideNumber, (float)controlCalled.Value);
		
				// If the new side creates a valid polygon
				if (Geometry.CheckPolygonValidity(polygon))
				{
					// Note that the current polygon has been modified, and so the change cannot be made again
					this.modifyingPolygon = true;

					// Regenerate the pattern using the new polygon
					this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

					// Re-populate the control panel (as the actual value may have been different than what was set)
					this.PopulateGeometryPanel();

					// Redraw the pattern
					this.DrawPattern();

					// Clear the flag
					this.modifyingPolygon = false;
				}
				else
				{
					// Otherwise, don't redraw the pattern, but just re-populate the control panel
					this.PopulateGeometryPanel();
				}
			}
		}

		/// <summary>
		/// Event handler which is called when the angle and length controls are contacted,
		/// adjusting the polygons side length or angle accordingly, and redraw the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void AngleControlNumericUpDownClickEventHandler(object sender, EventArgs e)
		{
			// Because one generic event handler is called from all of the length controls, need to get that the specified control was called
			NumericUpDown controlCalled = (NumericUpDown)sender;

			// Gets the angle number associated with the control
			int angleNumber = Convert.ToInt32(controlCalled.Name);

			// If the control value does not equal the original value, and if not currently in the process of modifying the
			// side values as they are requested to change
			if ((float)controlCalled.Value != Geometry.GetAngle(this.pattern.Polygon, angleNumber) && this.modifyingPolygon == false)
			{
				// Get the desired polygon by modifying the specified angle
				Polygon polygon = Geometry.ChangeOneAngleOfPolygon(this.pattern.Polygon, angleNumber, (float)controlCalled.Value);
		
				// If the new side creates a valid polygon
				if (Geometry.CheckPolygonValidity(polygon)) 
				{
					// Note that the current polygon has been modified, and so the change cannot be made again
					this.modifyingPolygon = true;

					// Regenerate the pattern using the new polygon
					this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

					// Re-populate the control panel (as the actual value may have been different than what was set)
					this.PopulateGeometryPanel();

					// Redraw the pattern
					this.DrawPattern();

					// Clear the flag
					this.modifyingPolygon = false;
				}
				else
				{
					// Otherwise, don't redraw the pattern, but just re-populate the control panel
					this.PopulateGeometryPanel();
				}
			}
		}

		/// <summary>
		/// Event handler which is called when the displacement radiobuttons are changed,
		/// altering the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void DisplacementRadioButtonsCheckedChangedEventHandler(object sender, EventArgs e)
		{
			// Sets the value in the drawingScheme, and adjusts the values of the controls accordingly (for example, if it uses pixels, it can handle larger values)
			// then generate the pattern
			if (this.relativeDisplacementRadioButton.Checked == true)
			{
				// Switching radio buttons raises CheckedChanged on both buttons, so this handler
				// runs twice per switch. Both runs read the current Checked state, so they set the
				// same mode.
				this.drawingScheme.DisplacementMode = DrawingScheme.DisplacementType.Relative;
				this.displacementUnitsLabel.Text = " Percent";
				// Relative displacement is a percentage, so it is capped at 99.
				this.displacementNumericUpDown.Maximum = 99;
			}
			else if (this.fixedDisplacementRadioButton.Checked == true)
			{
				this.drawingScheme.DisplacementMode = DrawingScheme.DisplacementType.Fixed;
				this.displacementUnitsLabel.Text = " Pixels";
				// Fixed displacement is in pixels, so it allows up to 999.
				this.displacementNumericUpDown.Maximum = 999;
			}

			// Regenerate the pattern
			this.pattern = Geometry.GeneratePattern(this.pattern.Polygon, this.drawingScheme);

			// and redraw the pattern
			this.DrawPattern();
		}

		/// <summary>
		/// Event handler which is called when the displacement control is changed,
		/// altering the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void displacementNumericUpDownValueChangedEventHandler(object sender, EventArgs e)
		{
			// Sets the displacement to the specified amount in the displacementNumericUpDown control if different
			if ((float)this.displacementNumericUpDown.Value != this.drawingScheme.Displacement)
			{
				// Sets the displacement in the drawingScheme with the specified value
				this.drawingScheme.Displacement = (float)this.displacementNumericUpDown.Value;

				// Regenerate the pattern
				this.pattern = Geometry.GeneratePattern(this.pattern.Polygon, this.drawingScheme);

				// And redraw the pattern
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when the direction radiobuttons are changed,
		/// altering the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void DirectionRadioButtonsCheckedChangedEventHandler(object sender, EventArgs e)
		{
			// Sets the desired rotation direction
			if (this.clockwiseRadioButton.Checked) drawingScheme.Direction = DrawingScheme.DirectionType.Clockwise;
			else if (counterClockwiseRadioButton.Checked) drawingScheme.Direction = DrawingScheme.DirectionType.CounterClockwise;

			// Regenerate the pattern
			this.pattern = Geometry.GeneratePattern(this.pattern.Polygon, this.drawingScheme);

			// And redraw the pattern
			this.DrawPattern();
		}

		/// <summary>
		/// Event handler which is called when the depth controls are changed,
		/// altering the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void DepthControlsChangedEventHandler(object sender, EventArgs e)
		{
			// If the infinite Depth checkbox is checked, sets the depth to as many as the drawing area will show
			if (this.depthInfiniteCheckBox.Checked) 
			{
				// A MaxDepth of 0 stands for infinite depth. The comparison keeps repeated events
				// from regenerating the pattern again once infinite depth is already set.
				if (this.drawingScheme.MaxDepth > 0) 
				{
					this.drawingScheme.MaxDepth = 0;
					this.pattern = Geometry.GeneratePattern(this.pattern.Polygon, this.drawingScheme);
					// A partial refresh is used so the side and angle controls are not rebuilt.
					// The refresh sets the checkbox again, which re-enters this handler, but the
					// MaxDepth guard stops it there.
					this.PopulateGeometryPanel(false);
					this.DrawPattern();
				}
				
				// Disables changing the numeric depth
				this.depthLabelPanel.Enabled = false;
			} 
			else 
			{
				// Sets the depth to the value in the numeric up/down if different
				if (this.drawingScheme.MaxDepth != (int)this.depthNumericUpDown.Value) 
				{
					// The up/down minimum is 1, so a finite depth can never collide with the 0
					// that marks infinite depth.
					this.drawingScheme.MaxDepth = (int)this.depthNumericUpDown.Value;
					this.pattern = Geometry.GeneratePattern(this.pattern.Polygon, this.drawingScheme);
					this.PopulateGeometryPanel(false);
					this.DrawPattern();
				}
				// Enables changing the numeric depth
				this.depthLabelPanel.Enabled = true;
			}
		}

		/// <summary>
		/// Event handler which is called when the color mode combobox is changed,
		/// altering the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void ColorModeChangedEventHandler(object sender, EventArgs e)
		{
			// To get the sender
			ComboBox senderComboBox = (ComboBox)sender;

			// If it is the line's color mode combo box
			if (senderComboBox == this.lineColorModeComboBox)
			{
				// If its color mode is different from the selection in the combobox
				if (this.lineColorModeComboBox.SelectedIndex != (int)this.drawingScheme.LineColorMode) 
				{
					// Sets the new color mode from the combobox
					this.drawingScheme.LineColorMode = (DrawingScheme.ColorMode)this.lineColorModeComboBox.SelectedIndex;

					// Re-populates the control panel accordingly (i.e. new amounts of buttons depending on mode)
					this.PopulateLinePanel();

					// And redraws the pattern
					this.DrawPattern();
				}
			}
			// If it is the fills color mode combo box
			else if (senderComboBox == this.fillColorModeComboBox) 
			{
				// If its color mode is different from the selection in the combobox
				if (this.fillColorModeComboBox.SelectedIndex != (int)this.drawingScheme.FillColorMode) 
				{
					// Sets the new color mode from the combobox
					this.drawingScheme.FillColorMode = (DrawingScheme.ColorMode)this.fillColorModeComboBox.SelectedIndex;

					// Re-populates the control panel accordingly (i.e. new amounts of buttons depending on mode)
					this.PopulateFillPanel();
          
					// And redraws the pattern
					this.DrawPattern();
				}
			}
		}

		/// <summary>
		/// Event handler which is called when any of the color buttons is clicked,
		/// displaying a color dialog for the specfied color and changing that color
		/// (or them, if in constant color mode)
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void ColorButtonClickEventHandler(object sender, EventArgs e)
		{
			// Gets the calling button
			Button callingButton = (Button)sender;
			// The button's Name holds the colour index that AddColorButton stored when it created
			// the button.
			int colorNumber = Convert.ToInt32(callingButton.Name);

			// Get the appropriate color array (depending on which panel the calling button is located in
			Color[] colors = null;
			// The owning panel decides whether the index refers to the line array or the fill
			// array.
			if (callingButton.Parent == this.lineColorsPanel) colors = this.drawingScheme.LineColor;
			else if (callingButton.Parent == this.fillColorsPanel) colors = this.drawingScheme.FillColor;

			// Get a colour dialog for the specified color
			ColorDialog newColorDialog = new ColorDialog();
			// In one-colour mode the only button has index 0, so it edits colors[0].
			newColorDialog.Color = colors[colorNumber];
			newColorDialog.AllowFullOpen = true;
			newColorDialog.AnyColor = true;
			// Custom colours are kept in the drawing scheme and shared by every colour dialog, so
			// a custom colour picked for a line also shows up for fills and backgrounds.
			newColorDialog.CustomColors = this.drawingScheme.CustomColors;
			newColorDialog.FullOpen = true;

			// If the appropriate button was clicked on
			if (newColorDialog.ShowDialog() == DialogResult.OK)
			{
				// Set the color in the array to the one specified by the control
				colors[colorNumber] = newColorDialog.Color;

				// Save the new custom colors
				this.drawingScheme.CustomColors = newColorDialog.CustomColors;

				// Re-populate the panels with the new colors
				this.PopulateLinePanel();
				// The handler does not track which panel was edited, so it refreshes both.
				this.PopulateFillPanel();

				// And redraw the visible pattern
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when either of the add-color buttons are clicked,
		/// adding a new color appropriately to either the line or fill colors panel
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void AddColorButtonClickEventHandler(object sender, EventArgs e)
		{
			// If the button is the line panel button
			if (sender == this.addLineColorButton)
			{
				// Add a spot to the position for the new color
				Color[] originalColors = this.drawingScheme.LineColor;
				// The array is replaced with a copy one element longer, not resized in place. Code
				// that still holds the old array reference would not see the new colour.
				this.drawingScheme.LineColor = new Color[this.drawingScheme.LineColor.Length + 1];

				// While copying all the original colors into the new array
				for (int i = 0; i < originalColors.Length; i++)
				{
					this.drawingScheme.LineColor[i] = originalColors[i];
				}

				// And providing the next color in the sequence as the default
				int lastNewColor = this.drawingScheme.LineColor.Length - 1;
				// The new colour cycles through the defaults by position. Example: with 4
				// defaults, a sixth colour (index 5) gets default 1.
				this.drawingScheme.LineColor[lastNewColor] = DrawingScheme.DefaultLineColors[lastNewColor % DrawingScheme.DefaultLineColors.Length];

				// Then, re-populate the line panel accordingly
				this.PopulateLinePanel();
			}
			// Else, if it's the fill panel button
			else if (sender == this.addFillColorButton)
			{
				// Add a spot to the position for the new color
				Color[] originalColors = this.drawingScheme.FillColor;
				this.drawingScheme.FillColor = new Color[this.drawingScheme.FillColor.Length + 1];

				// While copying all the original colors into the new array
				for (int i = 0; i < originalColors.Length; i++)
				{
					this.drawingScheme.FillColor[i] = originalColors[i];
				}

				// And providing the next color in the sequence as the default
				int lastNewColor = this.drawingScheme.FillColor.Length - 1;
				this.drawingScheme.FillColor[lastNewColor] = DrawingScheme.DefaultFillColors[lastNewColor % DrawingScheme.DefaultFillColors.Length];

				// Then, re-populate the fill panel accordingly
				this.PopulateFillPanel();
			}
			// Redraws the pattern accordingly
			this.DrawPattern();
		}

		/// <summary>
		/// Event handler which is called when either of the remove-color buttons are clicked,
		/// removing the last color from the appropriate colors panel
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void RemoveColorButtonClickEventHandler(object sender, EventArgs e)
		{
			// If the button is the line panel button
			if (sender == this.removeLineColorButton)
			{
				// Remove the last color in the panel
				Color[] originalColors = this.drawingScheme.LineColor;
				// The remove button is only enabled when there is more than one colour, so this
				// path never leaves the array empty.
				this.drawingScheme.LineColor = new Color[this.drawingScheme.LineColor.Length - 1];

				// While copying all the original colors into the new array except the last one
				for (int i = 0; i < originalColors.Length - 1; i++)
				{
					this.drawingScheme.LineColor[i] = originalColors[i];
				}

				// Then, re-populate the line panel accordingly
				this.PopulateLinePanel();
			}
			// Else, if it's the fill panel button
			else if (sender == this.removeFillColorButton)
			{
				// Remove the last color in the panel
				Color[] originalColors = this.drawingScheme.FillColor;
				this.drawingScheme.FillColor = new Color[this.drawingScheme.FillColor.Length - 1];

				// While copying all the original colors into the new array except the last one
				for (int i = 0; i < originalColors.Length - 1; i++)
				{
					this.drawingScheme.FillColor[i] = originalColors[i];
				}

				// Then, re-populate the fill panel accordingly
				this.PopulateFillPanel();
			}

			// Redraws the pattern accordingly
			this.DrawPattern();
		}

		/// <summary>
		/// Event handler which is called when the line width control's value is changed,
		/// altering the width of the lines in the pattern accordingly
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void LineWidthNumericUpDownValueChangedEventHandler(object sender, EventArgs e)
		{
			// Sets the drawingScheme's line width to the amount specified by the lineWidthNumericUpDown control
			int newValue = (int)this.lineWidthNumericUpDown.Value;
			// The value is compared before it is stored so that LostFocus, which is wired to the
			// same handler, does not redraw the pattern again.
			if (newValue != this.drawingScheme.LineWidth)
			{
				this.drawingScheme.LineWidth = newValue;

				// Redraws the pattern accordingly
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when the background color button is pressed,
		/// displaying the color dialog and setting the drawingscheme color to that specified
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void BackgroundColorButtonClickEventHandler(object sender, EventArgs e)
		{
			// Creates a color dialog
			ColorDialog newColorDialog = new ColorDialog();
			newColorDialog.Color = this.drawingScheme.BackgroundColor;
			newColorDialog.AllowFullOpen = true;
			newColorDialog.AnyColor = true;
			newColorDialog.CustomColors = this.drawingScheme.CustomColors;
			newColorDialog.FullOpen = true;

			// Displays it, and if the user presses okay, sets the new color to that specifed
			if (newColorDialog.ShowDialog() == DialogResult.OK)
			{
				this.drawingScheme.BackgroundColor = newColorDialog.Color;
				this.drawingScheme.CustomColors = newColorDialog.CustomColors;

				// Then, re-populate the fill panel accordingly
				this.PopulateFillPanel();

				// And redraw the pattern
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler called when the inner fill checkbox is checked, 
		/// selecting or deselecting the inner fill
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void InnerFillCheckBoxCheckedChangedEventHandler(object sender, EventArgs e)
		{
			// If it is different than the current selection
			if (this.innerFillCheckBox.Checked != this.drawingScheme.InnerFill)
			{
				// A single assignment sets both the scheme flag and whether the inner fill colour
				// controls are enabled, keeping the two in step.
				this.drawingScheme.InnerFill = this.innerFillColorPanel.Enabled = this.innerFillCheckBox.Checked; // And active or inactivate the inner fill color button
				// And redraw the pattern
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Event handler which is called when the inner fill color button is pressed,
		/// displaying the color dialog and setting the drawingscheme innerFillColor to that specified
		/// </summary>
		/// <param name="sender">Object which calls the event</param>
		/// <param name="e">Default EventArgs parameter</param>
		protected void InnerFillColorButtonClickEventHandler(object sender, EventArgs e)
		{
			// Create the color dialog
			ColorDialog newColorDialog = new ColorDialog();
			newColorDialog.Color = this.drawingScheme.InnerFillColor;
			newColorDialog.AllowFullOpen = true;
			newColorDialog.AnyColor = true;
			newColorDialog.CustomColors = this.drawingScheme.CustomColors;
			newColorDialog.FullOpen = true;

			// Call it, and if the user presses OK, set the color to that specified
			if (newColorDialog.ShowDialog() == DialogResult.OK)
			{
				this.drawingScheme.InnerFillColor = newColorDialog.Color;
				this.drawingScheme.CustomColors = newColorDialog.CustomColors;

				// Then, re-populate the fill panel accordingly
				this.PopulateFillPanel();

				// And redraw the pattern
				this.DrawPattern();
			}
		}

		/// <summary>
		/// Populates all the panels in the control panel accordingly (i.e. accordingting to changed values in the
		/// drawingScheme) without redrawing the pattern
		/// </summary>
		private void PopulateControlPanel()
		{
			// All three panels are rebuilt from drawingScheme and the current pattern, so both
			// must already be set before this is called.
			this.PopulateGeometryPanel();
			this.PopulateLinePanel();
			this.PopulateFillPanel();
		}

		/// <summary>
		/// Populates the GeometryPanel without redrawing the pattern,
		/// performing a fullUpdate by default
		/// </summary>
		private void PopulateGeometryPanel() => this.PopulateGeometryPanel(true);

		/// <summary>
		/// Populates the GeometryPanel without redrawing the pattern with or without a full update,
		/// depending on the parameter value
		/// </summary>
		private void PopulateGeometryPanel(bool fullUpdate)
		{
			// Sets the number of sides control from the drawingScheme
			this.numSidesNumericUpDown.Value = this.drawingScheme.NumSides;

			// Populates these panels if this is a full update
			if (fullUpdate)
			{
				// The side and angle controls are recreated from the pattern each time, which also
				// attaches new handlers. Their Value is assigned before each handler is attached,
				// so building them does not trigger any regeneration.
				this.PopulateSidesPanel();
				this.PopulateAnglesPanel();
			}

			// Populate the values of the displacement panel accordingly
			// If the value is set to "relative", select the "relative" radio button
			if (drawingScheme.DisplacementMode == DrawingScheme.DisplacementType.Relative) this.relativeDisplacementRadioButton.Checked = true;
			// Else, if the value is set to "fixed", select the "fixed" radio button
			else if (drawingScheme.DisplacementMode == DrawingScheme.DisplacementType.Fixed) this.fixedDisplacementRadioButton.Checked = true;
			// The amount comes after the mode, whose radio button sets the control's maximum (99 or 999)
			this.displacementNumericUpDown.Value = (decimal)this.drawingScheme.Displacement;

			// Populate the values of the direction panel accordingly
			// If the value is set to "clockwise", select the "clockwise" radio button
			if (drawingScheme.Direction == DrawingScheme.DirectionType.Clockwise) this.clockwiseRadioButton.Checked = true;
			// Else, if the value is set to "counter clockwise", select the "counter clockwise" radio button
			else if (drawingScheme.Direction == DrawingScheme.DirectionType.CounterClockwise) this.counterClockwiseRadioButton.Checked = true;

			// Populate the values of the depth controls, selecting the appropriate
			// radio buttons if infinite depth
			if (this.drawingScheme.MaxDepth == 0)
			{
				// Checking the box raises DepthControlsChanged. At that point MaxDepth is already
				// 0, so the handler only disables the depth field.
				this.depthInfiniteCheckBox.Checked = true;
				this.depthLabelPanel.Enabled = false;
			}
			else
			// Ortherwise, populating the actual depth values
			{
				// The numeric value is written before the box is unchecked, so the handler sees a
				// depth equal to MaxDepth and does not regenerate.
				this.depthNumericUpDown.Value = this.drawingScheme.MaxDepth;
				this.depthInfiniteCheckBox.Checked = false;
				this.depthLabelPanel.Enabled = true;
			}
		}

		/// <summary>
		/// Populates the LinePanel without redrawing the pattern
		/// </summary>
		private void PopulateLinePanel()
		{
			// Set the line mode combobox to the appropriate value
			this.lineColorModeComboBox.SelectedIndex = (int)this.drawingScheme.LineColorMode;

			// Populate the panel accordingly
			this.PopulateColorsPanel(this.lineColorsPanel, this.addLineColorButton, this.removeLineColorButton, this.drawingScheme.LineColorMode, this.drawingScheme.LineColor);

			// Disables the line width control if no color is selected
			this.lineWidthPanel.Enabled = !(this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.None);
			// And set the value of the line width control accordingly
			this.lineWidthNumericUpDown.Value = this.drawingScheme.LineWidth;
		}

		/// <summary>
		/// Populates the FillPanel without redrawing the pattern
		/// </summary>
		private void PopulateFillPanel()
		{
			// Sets the fill mode combobox to the appropriate value
			this.fillColorModeComboBox.SelectedIndex = (int)drawingScheme.FillColorMode;

			// Populate the panel accordingly
			this.PopulateColorsPanel(this.fillColorsPanel, this.addFillColorButton, this.removeFillColorButton, drawingScheme.FillColorMode, drawingScheme.FillColor);

			// Sets the background buttons color accordingly
			this.backgroundColorButton.BackColor = this.BackColor = this.drawingScheme.BackgroundColor;
			// Enables the inner fill color button if "InnerFill" is enabled
			this.innerFillCheckBox.Checked = this.innerFillColorPanel.Enabled = drawingScheme.InnerFill;
			// Sets the inner fill color button to the appropriate color
			this.innerFillColorButton.BackColor = drawingScheme.InnerFillColor;
		}

		/// <summary>
		/// Redraws the panels that contain the buttons of colors for the specified color scheme
		/// </summary>
		/// <param name="colorsPanel">Panel with the color buttons specified</param>
		/// <param name="addButton">Add button for the panel</param>
		/// <param name="removeButton">Remove button for the panel</param>
		/// <param name="colorMode">Color mode of the panel</param>
		/// <param name="colors">Array of colors contained in the panel</param>
		private void PopulateColorsPanel(Panel colorsPanel, Button addButton, Button removeButton, DrawingScheme.ColorMode colorMode, Color[] colors)
		{
			// Disables the buttons by default
			addButton.Enabled = false;
			// Both buttons start disabled, and in None mode no colour buttons are shown at all.
			removeButton.Enabled = false;

			// Clear the panel
			colorsPanel.Controls.Clear();

			// Displays the colors depending on the color mode specified
			switch (colorMode)
			{
				// In constant color mode, displays one button
				case DrawingScheme.ColorMode.OneColor:
					// One-colour mode shows and uses only colors[0]. Any further entries stay in
					// the array but are ignored.
					this.AddColorButton(colorsPanel, 0, colors[0]);
					break;

				// In one color per side mode, displays a button for each color
				case DrawingScheme.ColorMode.OneSideOneColor:
					// One button is shown per stored colour, with add and remove disabled.
					// DrawPattern looks up a colour by vertex number in this mode, so the array
					// needs at least one entry per side.
					for (int i = 0; i < colors.Length; i++) this.AddColorButton(colorsPanel, i, colors[i]);
					break;

				// In alternating or custom color mode, displays a button for each color
				// and enables both the add and remove buttons when more than
				// one color is being displayed
				case DrawingScheme.ColorMode.OnePolygonOneColor:
				case DrawingScheme.ColorMode.Custom:
					for (int i = 0; i < colors.Length; i++) this.AddColorButton(colorsPanel, i, colors[i]);
					addButton.Enabled = true;
					// At least one colour has to remain, because drawing takes the modulo of the
					// array length.
					if (colors.Length > 1) removeButton.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Given a certain panel, an index and a color, makes a new button 
		/// on the panel to display the given color of the given index
		/// </summary>
		/// <param name="panel">Panel to add the button to</param>
		/// <param name="index">Index of the new button to add</param>
		/// <param name="color">Color of the color to display on the new button</param>
		private void AddColorButton(Panel panel, int index, Color color)
		{
			// The horizontal counter for the placement of the new button
			int horPlace = ((index % Constants.ColorsPerRow) * 32) + Constants.HorizontalSpace;

			// The vertical counter for the placement of the new button
			int vertPlace = ((index / Constants.ColorsPerRow) * 30) + Constants.VerticalSpace;

			// Creates the new button
			Button colorButton = new Button();
			// The buttons form a three-column grid, 32 pixels apart across and 30 pixels down.
			// Example: index 4 is column 1, row 1, at (44, 40).
			colorButton.Bounds = new Rectangle(horPlace, vertPlace, Constants.ColorButtonWidth, Constants.ColorButtonHeight);
			colorButton.Name = index.ToString();
			colorButton.BackColor = color;
			colorButton.Cursor = Cursors.Hand;
			// Adds it to the panel
			panel.Controls.Add(colorButton);
			
			// Adds in the event handler
			colorButton.Click += new EventHandler(this.ColorButtonClickEventHandler);
		}

		/// <summary>
		/// Populates the panel with the length controls
		/// </summary>
		private void PopulateSidesPanel()
		{
			this.sidesPanel.Controls.Clear();

			// Position of the controls
			int horCoord;
			int vertCoord;

			// There is one control per side, in two columns 57 pixels apart and rows 45 pixels
			// apart. Example: side index 3 sits at (57, 45).
			for (int i = 0; i < this.drawingScheme.NumSides; i++)
			{
				horCoord = (i % Constants.SideControlsPerRow) * 57;
				vertCoord = (i / Constants.SideControlsPerRow) * 45;

				// A panel to hold the NumericUpDown and associated labels 
				Panel sidePanel = new Panel();
				sidePanel.Bounds = new Rectangle(horCoord, vertCoord, Constants.SideControlPanelWidth, Constants.SideControlPanelHeight);

				// A label to display the number of the side being indicated
				Label sideNumberLabel = new Label();
				sideNumberLabel.Text = (i + 1).ToString();
				sideNumberLabel.AutoSize = true;

				// The new numericupdown side which adjusts the length of a side
				NumericUpDown sideLength = new NumericUpDown();
				// The Name holds the zero-based side index that the change handler reads back. The
				// label above shows the one-based number.
				sideLength.Name = i.ToString();
				sideLength.Minimum = 1;
				sideLength.Maximum = 9999;
				sideLength.DecimalPlaces = 0;
				// Assigning a length outside 1 to 9999 throws, so the polygon's sides must stay
				// within this range.
				sideLength.Value = (decimal)Geometry.GetSideLength(this.pattern.Polygon, i);
				sideLength.Top = sideNumberLabel.Bottom;
				sideLength.Width = ControlHandling.GetStringWidth(sideLength, "0000");
				sideLength.ValueChanged += new EventHandler(this.SideControlNumericUpDownClickEventHandler);
				sideLength.LostFocus += new EventHandler(this.SideControlNumericUpDownClickEventHandler);

				sidePanel.Controls.Add(sideNumberLabel);
				sidePanel.Controls.Add(sideLength);
				ControlHandling.HorizontalCenterControls(sidePanel);

				this.sidesPanel.Controls.Add(sidePanel);
			}
		}

		/// <summary>
		/// Populates the panel with the angle controls
		/// </summary>
		private void PopulateAnglesPanel()
		{
			this.anglesPanel.Controls.Clear();

			// Position of the controls
			int horCoord;
			int vertCoord;

			for (int i = 0; i < this.drawingScheme.NumSides; i++)
			{
				horCoord = (i % Constants.AngleControlsPerRow) * 57;
				vertCoord = (i / Constants.AngleControlsPerRow) * 45;

				// A panel to hold the NumericUpDown and associated labels 
				Panel anglePanel = new Panel();
				anglePanel.Bounds = new Rectangle(horCoord, vertCoord, Constants.AngleControlPanelWidth, Constants.AngleControlPanelHeight);

				// A label to display the number of the side being indicated
				Label angleNumberLabel = new Label();
				angleNumberLabel.Text = (i + 1).ToString();
				angleNumberLabel.AutoSize = true;

				// The new numericupdown side which adjusts the length of a side
				NumericUpDown angle = new NumericUpDown();
				angle.Name = i.ToString();
				angle.Minimum = Constants.MinimumAngle;
				// Angles are limited to 1 to 179 degrees. Setting Value to a polygon angle outside
				// this range throws.
				angle.Maximum = Constants.MaximumAngle;
				angle.DecimalPlaces = 0;
				angle.Value = (decimal)Geometry.GetAngle(this.pattern.Polygon, i);
				angle.Top = angleNumberLabel.Bottom;
				angle.Width = ControlHandling.GetStringWidth(angle, "0000");
				angle.ValueChanged += new EventHandler(this.AngleControlNumericUpDownClickEventHandler);
				angle.LostFocus += new EventHandler(this.AngleControlNumericUpDownClickEventHandler);

				anglePanel.Controls.Add(angleNumberLabel);
				anglePanel.Controls.Add(angle);
				ControlHandling.HorizontalCenterControls(anglePanel);

				this.anglesPanel.Controls.Add(anglePanel);
			}
		}

		/// <summary>
		/// Generates and draws a new pattern, of the left-hand panel and geometric attributes
		/// are adjusted appropriately
		/// </summary>
		private void StartNewPattern()
		{
			// Generates a new drawing scheme of three sides
			this.drawingScheme = new DrawingScheme(3);

			// Generates the initial polygon
			Polygon polygon = Geometry.GenerateRegularPolygon(this.drawingScheme.NumSides, this.GetMaxSize());

			// Generates the pattern
			this.pattern = Geometry.GeneratePattern(polygon, this.drawingScheme);

			// Populates the controls accordingly
			this.PopulateControlPanel();

			// And draws the pattern
			this.DrawPattern();
		}

		/// <summary>
		/// Creates a new bitmap depending on the size of the pattern
		/// </summary>
		private void CreateBitmap()
		{
			// If there is currently an image, dispose it
			if (this.bitmap != null) this.bitmap.Dispose();

			// Generates a new image
			this.bitmap = new Bitmap((int)(this.pattern.Polygon.Width * 1.2f), (int)(this.pattern.Polygon.Height * 1.2f));

			// Adds it to the displayBox's Object
			this.displayPictureBox.Image = this.bitmap;
			// The picture box is sized to the bitmap so the AutoScroll display panel knows the
			// full scrollable extent. Centering has to come after this step because it reads the
			// picture box size.
			this.displayPictureBox.Size = this.bitmap.Size;
			this.CenterBitmap();
		}

		/// <summary>
		/// Centers the bitmap within the display panel
		/// </summary>
		private void CenterBitmap()
		{
			// When the bitmap is wider than the panel, the left edge is pinned to 0 rather than
			// going negative, so the scrollbars can still reach the left of the image. Example: a
			// 700 wide panel and a 480 wide picture box give Left = 110.
			int deltaX = this.displayPanel.Width - this.displayPictureBox.Width;
			if (deltaX < 0)
				this.displayPictureBox.Left = 0;
			else
				this.displayPictureBox.Left = deltaX / 2;

			// The same rule applies vertically: an oversized image sits at the top and the panel
			// scrolls, while a smaller one is centred.
			int deltaY = this.displayPanel.Height - this.displayPictureBox.Height;
			if (deltaY < 0)
				this.displayPictureBox.Top = 0;
			else
				this.displayPictureBox.Top = deltaY / 2;
		}

		/// <summary>
		/// Helper method which returns the maximum size of the pattern which is desired
		/// depending on the size of the window displaying it
		/// </summary>
		/// <returns>Size of the maximum pattern</returns>
		private SizeF GetMaxSize()
		{
			// Both dimensions are taken from the panel height, so the starting pattern fits a
			// square. The 1.2 divisor undoes the 20% margin that CreateBitmap adds, so the bitmap
			// ends up about as tall as the visible area. Example: a 500 pixel panel minus a 17
			// pixel scrollbar gives 483 / 1.2 ≈ 402.5 for each side.
			return new SizeF((this.displayPanel.Height - SystemInformation.VerticalScrollBarWidth) / 1.2f, (this.displayPanel.Height - SystemInformation.VerticalScrollBarWidth) / 1.2f);
		}

		/// <summary>
		/// Draws the pattern onto the displayPictureBox Object
		/// </summary>
		private void DrawPattern()
		{
			// Creates a new bitmap to draw the pattern on
			this.CreateBitmap();

			// Gets the graphics for the bitmap
			Graphics graphicsContext = Graphics.FromImage(this.bitmap);

			// Sets up defaults for the pens and brush
			Brush brush = new SolidBrush(Color.White);
			Pen pen = new Pen(Color.Black);
			bool hasFill = true;
			bool hasLines = true;
			int depth = 0;

			// Sets the background color
			brush.Dispose();
			brush = new SolidBrush(this.drawingScheme.BackgroundColor);

			// for the drawImage calls, need an array to determine how much of the total image to draw
			PointF[] rectangle = new PointF[]
					{
						new PointF(0.0f, 0.0f),
						new PointF(this.bitmap.Size.Width, 0.0f),
						new PointF(this.bitmap.Size.Width, this.bitmap.Size.Height),
						new PointF(0.0f, this.bitmap.Size.Height)
					};

			// Draws the background color polygon
			graphicsContext.FillPolygon(brush, rectangle);

			// Sets the values for the brush and pen depending on the mode selected
			if (this.drawingScheme.FillColorMode == DrawingScheme.ColorMode.OneColor)
			{
				brush.Dispose();
				brush = new SolidBrush(this.drawingScheme.FillColor[0]);
			}
			else if (this.drawingScheme.FillColorMode == DrawingScheme.ColorMode.None) hasFill = false;

			// In one-colour mode the pen is built once, outside the iteration loop, and reused for
			// every line.
			if (this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.OneColor)
			{
				pen.Dispose();
				pen = new Pen(this.drawingScheme.LineColor[0], this.drawingScheme.LineWidth);
			}
			else if (this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.None) hasLines = false;

			// Initializes the number of Interior vertices
			int numVertices = this.pattern.Polygon.Length;

			// And initializes the currentIteration, which hops each iteration so that the program can make the lines correctly 
			Pattern currentIteration = pattern;

			// For every iteration
			while (currentIteration != null)
			{
				// Set up localized brushes and pens
				if (this.drawingScheme.FillColorMode == DrawingScheme.ColorMode.OnePolygonOneColor)
				{
					int localColorIndex;
					// depth counts how many levels deep the loop has gone, so in
					// this mode the colour changes with each nested polygon. Example: with 3
					// colours, depth 4 uses colour 1.
					localColorIndex = depth % this.drawingScheme.FillColor.Length;
					brush.Dispose();
					brush = new SolidBrush(this.drawingScheme.FillColor[localColorIndex]);
				}
				if (this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.OnePolygonOneColor)
				{
					int localColorIndex;
					// Line colours follow the same depth cycle as fill colours.
					localColorIndex = depth % this.drawingScheme.LineColor.Length;
					pen.Dispose();
					pen = new Pen(this.drawingScheme.LineColor[localColorIndex], this.drawingScheme.LineWidth);
				}

				// For the number of vertices used to draw lines
				for (int i = 0; i < numVertices; i++)
				{
					// The last vertex wraps back to the first to close the polygon. Example: with
					// 3 vertices, i = 2 pairs with 0.
					int iPlus1 = (i + 1) % numVertices;

					// If painted the fills, and it's not the last defined iteration
					if (hasFill & currentIteration.NextStep != null)
					{
						// If the fill mode is custom, set the brush (selects the color in a cyclical pattern, adding the iteration value)
						if (this.drawingScheme.FillColorMode == DrawingScheme.ColorMode.Custom)
						{
							int colorIndex;
							// Custom colours run on continuously across levels. Example: for a
							// triangle with 5 colours, at depth 2 with i = 1, the index is (1 +
							// 2·3) % 5 = 2.
							colorIndex = (i + depth * numVertices) % drawingScheme.FillColor.Length;
							brush.Dispose();
							brush = new SolidBrush(drawingScheme.FillColor[colorIndex]);
						}
						// If the fill mode is one side one color, set brush (selects the color in a cyclical pattern, adding the vertex value)
						else if (drawingScheme.FillColorMode == DrawingScheme.ColorMode.OneSideOneColor)
						{
							brush.Dispose();
							// This indexes by vertex number without a modulo, so the fill array
							// must have at least as many colours as there are sides.
							brush = new SolidBrush(drawingScheme.FillColor[i]);
						}

						// Initialize the vertices for the polygon
						PointF[] localTriangle = new PointF[]
						{
							currentIteration.NextStep.Polygon.Vertices[i],
						  currentIteration.Polygon.Vertices[iPlus1],
						  currentIteration.NextStep.Polygon.Vertices[iPlus1],
						};

						// Changes the vertices if the direction is set to counter clockwise
						if (this.drawingScheme.Direction == DrawingScheme.DirectionType.CounterClockwise)
						{
							// For counterclockwise patterns, the outer corner of each triangle is
							// the current vertex rather than the next one, which mirrors how the
							// lines are joined further down.
							localTriangle[1] = currentIteration.Polygon.Vertices[i];
						}

						// Now paints it
						graphicsContext.FillPolygon(brush, localTriangle);
          
						// If there are no lines
						if (this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.None)
						{
							// Draws the polygon in the fill color at a width of 1 pixel to have serration free lines
							Pen tempPen = new Pen(brush, 1.0f);
							// With no lines drawn, outlining each triangle in its own fill colour
							// covers the thin gaps left between adjacent filled triangles.
							graphicsContext.DrawPolygon(tempPen, localTriangle);
							tempPen.Dispose();
						}
					}
				}

				// Fills the inner area if desired
				if (currentIteration.NextStep == null & this.drawingScheme.InnerFill)
				{
					// Only the innermost polygon, the one with no NextStep, gets the inner fill.
					// This reads NumSides vertices from that polygon.
					Brush localBrush = new SolidBrush(this.drawingScheme.InnerFillColor);
					PointF[] innerPolygon = new PointF[this.drawingScheme.NumSides];
					for (int i = 0; i < this.drawingScheme.NumSides; i++)
						innerPolygon[i] = currentIteration.Polygon.Vertices[i];
					graphicsContext.FillPolygon(localBrush, innerPolygon);
					localBrush.Dispose();
				}

				// For each vertex
				for (int i = 0; i < numVertices; i++)
				{
					int iPlus1 = (i + 1) % numVertices;

					// If painting lines
					if (hasLines)
					{
						// If the line mode is custom, set the pen (selects the color in a cyclical pattern, adding the iteration value)
						if (this.drawingScheme.LineColorMode == DrawingScheme.ColorMode.Custom)
						{
							int colorIndex;
							// This follows the same continuous colour cycle as the custom fill
							// above.
							colorIndex = (i + depth * numVertices) % this.drawingScheme.LineColor.Length;
							pen.Dispose();
							pen = new Pen(this.drawingScheme.LineColor[colorIndex], drawingScheme.LineWidth);
						}
						// If the line mode is one side one color, set the pen (selects the color in a cyclical pattern, adding the vertex value)
						else if (drawingScheme.LineColorMode == DrawingScheme.ColorMode.OneSideOneColor)
						{
							pen.Dispose();
							// This indexes by vertex with no modulo, so the line array must have
							// at least one colour per side.
							pen = new Pen(drawingScheme.LineColor[i], drawingScheme.LineWidth);
						}

						// Draws the side of the current iteration
						graphicsContext.DrawLine(pen, currentIteration.Polygon.Vertices[i], currentIteration.Polygon.Vertices[iPlus1]);

						// If there is a next iteration
						if (currentIteration.NextStep != null)
						{
							// Draw the outer lines in order (either clockwise or counterclockwise)
							if (drawingScheme.Direction == DrawingScheme.DirectionType.Clockwise)
								graphicsContext.DrawLine(pen, currentIteration.Polygon.Vertices[iPlus1], currentIteration.NextStep.Polygon.Vertices[iPlus1]);
							else
								graphicsContext.DrawLine(pen, currentIteration.Polygon.Vertices[i], currentIteration.NextStep.Polygon.Vertices[i]);
						}
					}
				}
				// The depth counter advances once per nested level, and it drives the per-polygon
				// and custom colour cycles.
				depth++;
				currentIteration = currentIteration.NextStep;
			}
			brush.Dispose();
			pen.Dispose();
			graphicsContext.Dispose();
		}

		/// <summary>
		/// Displays a warning for demo version users the first time
		/// they attempt to use an illegal function in the program, or
		/// opens any file after that limiting them to three sides
		/// </summary>
		private void ShowSharewareWarning()
		{
			MessageBox.Show("This is a demo version of PolyGo, which only allows drawing of patterns with three or four sides." + "\n" + "JPEG samples of more complex patterns are available under \"Examples\" in the PolyGo program folder." + "\n" + "\n" + "For instructions on how to get the full version, please click the \"About\" button on the left panel.");
		}

		/// <summary>
		/// Main loop for the program, starting up with the PolyGo window
		/// </summary>
		/// <param name="args">Arguments from the command line</param>
		[STAThread]
		static void Main(string[] args)
		{
			// Only the first command-line argument is used, as the path of a file to open; any
			// further arguments are ignored.
			if (args.Length != 0)
			{
				Application.Run(new PolyGo(args[0]));
			}
			else
			{
				Application.Run(new PolyGo());
			}
		}
	}
}
