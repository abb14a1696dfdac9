/*
 * Drives the real main window through its own controls, one feature per test. Each test opens a
 * form with Start, sets controls or clicks buttons, then checks the numbers shown in the side and
 * angle groups or counts pixels in the picture box's image. Modal dialogs block the calling code,
 * so Answer uses a timer on the same message loop to find each dialog, hand it to a callback and
 * close it if it stays open. Find and the helpers below it locate controls by their own text or by
 * the text of their group box or label, so changing a caption breaks the lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// The forms share one display, and Geometry.GeneratePattern keeps static state.
[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace PolyGo.Tests
{
	/// <summary>
	/// One test a job: a real PolyGo form on the display, driven through its own controls.
	/// </summary>
	public class PolyGoTests
	{
		[Fact]
		public void StartShowsTheDefaultTrianglePattern()
		{
			using (PolyGo form = Start())
			{
				Assert.Equal(new[] { 60m, 60m, 60m }, Values(form, "Angles (Degrees)"));
				// More than 1000 pixels that are not white show that a pattern was drawn, not just
				// a blank background.
				Assert.True(Count(Drawing(form), c => c.ToArgb() != Color.White.ToArgb()) > 1000);
			}
		}

		[Fact]
		public void StartWithAnUnreadableFileWarnsAndKeepsTheDefaultPattern()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "not a pattern");
			object message = null;

			// The callback only receives a Form, so the message text is read from the dialog's
			// private msgbox_text field by reflection before OK closes it.
			using (PolyGo form = Start(path, f => { message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); Click(f, "OK"); }))
			{
				Assert.Equal("Problem Opening File!", message);
				Assert.Equal(new[] { 60m, 60m, 60m }, Values(form, "Angles (Degrees)"));
			}
		}

		[Fact]
		public void NewReturnsToTheDefaultTriangle()
		{
			using (PolyGo form = Start())
			{
				// Changing the side count first gives New something to undo.
				Find<NumericUpDown>(form, "Number of Sides:").Value = 5;
				Click(form, "New");

				Assert.Equal(3, Find<NumericUpDown>(form, "Number of Sides:").Value);
				Assert.Equal(new[] { 60m, 60m, 60m }, Values(form, "Angles (Degrees)"));
			}
		}

		[Fact]
		public void OpenLoadsTheSavedDesignIntoTheControls()
		{
			// Every setting here differs from a fresh scheme, so each assertion below shows the
			// file's value reached its control; the 300 by 300 square gives four sides of 300.
			DrawingScheme scheme = new DrawingScheme(4);
			scheme.DisplacementMode = DrawingScheme.DisplacementType.Fixed;
			scheme.Displacement = 150;
			scheme.Direction = DrawingScheme.DirectionType.CounterClockwise;
			scheme.MaxDepth = 7;
			scheme.LineColorMode = DrawingScheme.ColorMode.Custom;
			string path = Path.GetTempFileName();
			FileHandling.SaveFile(path, Geometry.GenerateRegularPolygon(4, new SizeF(300, 300)), scheme);

			using (PolyGo form = Start(path))
			{
				Assert.Equal(new[] { 300m, 300m, 300m, 300m }, Values(form, "Sides (Pixels)"));
				Assert.True(Find<RadioButton>(form, "Fixed").Checked);
				Assert.Equal(150, Find<NumericUpDown>(form, "Displacement").Value);
				Assert.True(Find<RadioButton>(form, "Counterclockwise").Checked);
				// A MaxDepth of 7 is a finite depth, so Infinite must be unchecked.
				Assert.False(Find<CheckBox>(form, "Infinite").Checked);
				Assert.Equal(7, Find<NumericUpDown>(form, "Depth: ").Value);
				Assert.Equal("Custom", Find<ComboBox>(form, "Line").Text);
			}
		}

		[Fact]
		public void SaveChoosesTheFormatByTheExtensionInAnyCase()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);

			using (PolyGo form = Start())
			{
				// Each Save opens a file dialog; the callback types the full path into the
				// dialog's empty combo box and presses the dialog's own Save button.
				foreach (string name in new[] { "a.bmp", "b.BMP", "c.JPEG", "d.poly" })
					Answer(f => { All(f).OfType<ComboBox>().First(c => c.Text == "").Text = Path.Combine(folder, name); Click(f, "Save"); }, () => Click(form, "Save"));
			}

			// BMP files begin with the ASCII letters BM and JPEG files with the bytes FF D8, so
			// these two checks show the extension chose the format whatever its case.
			Assert.Equal("BM", File.ReadAllText(Path.Combine(folder, "a.bmp")).Substring(0, 2));
			Assert.Equal("BM", File.ReadAllText(Path.Combine(folder, "b.BMP")).Substring(0, 2));
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(folder, "c.JPEG")).Take(2));
			Polygon polygon = null;
			DrawingScheme scheme = null;
			// The .poly file is read back with the loader that Open uses; the default triangle has
			// three vertices.
			FileHandling.OpenFile(Path.Combine(folder, "d.poly"), ref polygon, ref scheme);
			Assert.Equal(3, polygon.Length);
		}

		[Fact]
		public void CopyOffersTheDrawingOnTheClipboard()
		{
			using (PolyGo form = Start())
			{
				Click(form, "Copy");

				// Mono announces the image to other programs; the program answers xclip from its
				// own message loop.
				Process xclip = Process.Start(new ProcessStartInfo("xclip", "-selection clipboard -t TARGETS -o") { UseShellExecute = false, RedirectStandardOutput = true });
				// Reading asynchronously keeps xclip's output pipe draining while this thread is
				// busy pumping messages.
				Task<string> targets = xclip.StandardOutput.ReadToEndAsync();
				// Blocking on WaitForExit here would stop the message loop that must answer xclip,
				// and neither process would finish.
				while (!xclip.HasExited)
					Application.DoEvents();
				Assert.Contains("BITMAP", targets.Result);
			}
		}

		[Fact]
		public void HelpFileLiesBesideTheProgram()
		{
			// The help PDF is looked for in the folder the program started from; every PDF starts
			// with the text %PDF.
			Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(Application.StartupPath, "PolyGo Help.pdf")));
		}

		[Fact]
		public void AboutShowsTheProgramAndClosesWithOk()
		{
			using (PolyGo form = Start())
			{
				string[] texts = null;
				// The callback collects every control's text from the dialog before closing it
				// with OK.
				Form dialog = Answer(f => { texts = All(f).Select(c => c.Text).ToArray(); Click(f, "OK"); }, () => Click(form, "About"));

				Assert.IsType<AboutForm>(dialog);
				Assert.Contains("Version 1.0", texts);
				Assert.Contains("jane.doe@mail.example", texts);
				// OK hides the dialog rather than leaving it on screen.
				Assert.False(dialog.Visible);
			}
		}

		[Fact]
		public void NumberOfSidesMakesANewRegularPolygon()
		{
			using (PolyGo form = Start())
			{
				Find<NumericUpDown>(form, "Number of Sides:").Value = 5;

				// A regular pentagon's interior angles are (5 − 2) × 180 / 5 = 108 degrees each.
				Assert.Equal(new[] { 108m, 108m, 108m, 108m, 108m }, Values(form, "Angles (Degrees)"));
				// All five sides are equal, so Distinct leaves exactly one value.
				Assert.Single(Values(form, "Sides (Pixels)").Distinct());
			}
		}

		[Fact]
		public void ScaleAppliesValidFactorsAndResetsTheBoxOtherwise()
		{
			using (PolyGo form = Start())
			{
				TextBox box = Find<TextBox>(form, "Scale: ");
				decimal side = Values(form, "Sides (Pixels)")[0];
				// A factor of 0.5 halves every side; rounding both sides to one decimal absorbs
				// float error.
				box.Text = "0.5";
				Click(box.Parent, "Go");
				Assert.Equal(Math.Round(side / 2, 1), Math.Round(Values(form, "Sides (Pixels)")[0], 1));

				// Both a factor of 11 and text that is not a number are refused: the box returns
				// to 1 and the sides keep their halved lengths.
				foreach (string text in new[] { "11", "x" })
				{
					box.Text = text;
					Click(box.Parent, "Go");
					Assert.Equal("1", box.Text);
					Assert.Equal(Math.Round(side / 2, 1), Math.Round(Values(form, "Sides (Pixels)")[0], 1));
				}

				// A scaled polygon with sides under the minimum is refused.
				Find<NumericUpDown>(form, "Number of Sides:").Value = 99;
				decimal[] sides = Values(form, "Sides (Pixels)");
				box.Text = "0.1";
				Click(box.Parent, "Go");
				Assert.Equal("1", box.Text);
				// A refused scale leaves every side exactly as it was.
				Assert.Equal(sides, Values(form, "Sides (Pixels)"));
			}
		}

		[Fact]
		public void MaximizeFillsTheView()
		{
			using (PolyGo form = Start())
			{
				TextBox box = Find<TextBox>(form, "Scale: ");
				box.Text = "0.5";
				Click(box.Parent, "Go");
				// Halving first makes Maximize have to enlarge the drawing.
				Click(form, "Maximize");

				Control view = Picture(form).Parent;
				Bitmap bitmap = Drawing(form);
				// Each axis compares the bitmap with the view less its scroll bar; the larger
				// ratio is the limiting axis and should be about 1 when the drawing fills the
				// view.
				double fill = Math.Max((double)bitmap.Width / (view.Width - SystemInformation.VerticalScrollBarWidth), (double)bitmap.Height / (view.Height - SystemInformation.HorizontalScrollBarHeight));
				Assert.InRange(fill, 0.98, 1.01);
			}
		}

		[Fact]
		public void RotateTurnsThePolygonAndResetsTheBoxOutOfRange()
		{
			using (PolyGo form = Start())
			{
				TextBox box = Find<TextBox>(form, "Rotate: ");
				decimal[] sides = Values(form, "Sides (Pixels)");
				// The default triangle sits on a horizontal side, so its width s exceeds its
				// height 0.866s; turned by 30 degrees a side stands vertical and the sizes swap.
				Assert.True(Drawing(form).Width > Drawing(form).Height);
				box.Text = "30";
				Click(box.Parent, "Go");

				Assert.True(Drawing(form).Width < Drawing(form).Height);
				Assert.Equal(sides, Values(form, "Sides (Pixels)"));
				// Rotation changes neither side lengths nor angles.
				Assert.Equal(new[] { 60m, 60m, 60m }, Values(form, "Angles (Degrees)"));

				// 360 is out of range, so the box resets to 0.
				box.Text = "360";
				Click(box.Parent, "Go");
				Assert.Equal("0", box.Text);
			}
		}

		[Fact]
		public void SideControlChangesThatSideAndRefusesAnInvalidPolygon()
		{
			using (PolyGo form = Start())
			{
				decimal side = Values(form, "Sides (Pixels)")[0];
				// Changing side 0 moves its far vertex, which also changes the length of side 1.
				UpDowns(form, "Sides (Pixels)")[0].Value = 300;
				Assert.Equal(300, Values(form, "Sides (Pixels)")[0]);
				Assert.NotEqual(side, Values(form, "Sides (Pixels)")[1]);

				decimal[] sides = Values(form, "Sides (Pixels)");
				// A 5-pixel side is under the minimum side length, so the polygon is refused and
				// every side keeps its value.
				UpDowns(form, "Sides (Pixels)")[0].Value = 5;
				Assert.Equal(sides, Values(form, "Sides (Pixels)"));
			}
		}

		[Fact]
		public void AngleControlChangesThatAngleAndRefusesAnInvalidPolygon()
		{
			using (PolyGo form = Start())
			{
				// Setting the first angle to 90 leaves 90 degrees for the other two, split 45 and
				// 45.
				UpDowns(form, "Angles (Degrees)")[0].Value = 90;
				Assert.Equal(new[] { 90m, 45m, 45m }, Values(form, "Angles (Degrees)"));

				// The other two angles would fall under one degree.
				UpDowns(form, "Angles (Degrees)")[0].Value = 179;
				// The refused change leaves all three angles as they were.
				Assert.Equal(new[] { 90m, 45m, 45m }, Values(form, "Angles (Degrees)"));
			}
		}

		[Fact]
		public void DisplacementModeAndAmountRedrawThePattern()
		{
			using (PolyGo form = Start())
			{
				// A copy keeps the pixels from before the change, whether the form redraws into
				// this bitmap or replaces it.
				Bitmap relative = new Bitmap(Drawing(form));
				Find<RadioButton>(form, "Fixed").Checked = true;
				// The unit label is the one near Displacement whose text begins with a space.
				Assert.Equal(" Pixels", Find<Label>(form, "Displacement", l => l.Text.StartsWith(" ")).Text);
				Assert.False(Same(relative, Drawing(form)));

				Bitmap fixedFive = new Bitmap(Drawing(form));
				Find<NumericUpDown>(form, "Displacement").Value = 200;
				Assert.Equal(200, Find<NumericUpDown>(form, "Displacement").Value);
				Assert.False(Same(fixedFive, Drawing(form)));

				Find<RadioButton>(form, "Relative").Checked = true;
				Assert.Equal(" Percent", Find<Label>(form, "Displacement", l => l.Text.StartsWith(" ")).Text);
				// Returning to Relative puts 99 in the box, not the 200 set in Fixed mode.
				Assert.Equal(99, Find<NumericUpDown>(form, "Displacement").Value);
			}
		}

		[Fact]
		public void DirectionRedrawsThePatternTheOtherWay()
		{
			using (PolyGo form = Start())
			{
				Bitmap clockwise = new Bitmap(Drawing(form));
				Find<RadioButton>(form, "Counterclockwise").Checked = true;
				Assert.False(Same(clockwise, Drawing(form)));

				Find<RadioButton>(form, "Clockwise").Checked = true;
				// Going back to clockwise reproduces the first drawing pixel for pixel.
				Assert.True(Same(clockwise, Drawing(form)));
			}
		}

		[Fact]
		public void DepthLimitsTheIterationsOrIsInfinite()
		{
			using (PolyGo form = Start())
			{
				// The black-pixel count at infinite depth is the baseline for the last assertion.
				int infinite = Count(Drawing(form), IsBlack);
				Find<CheckBox>(form, "Infinite").Checked = false;
				Find<NumericUpDown>(form, "Depth: ").Value = 2;
				int two = Count(Drawing(form), IsBlack);
				Find<NumericUpDown>(form, "Depth: ").Value = 4;
				// More iterations draw more lines, so depth 4 has more black pixels than depth 2.
				Assert.True(two < Count(Drawing(form), IsBlack));
				// The depth box's container is enabled only while Infinite is unchecked.
				Assert.True(Find<NumericUpDown>(form, "Depth: ").Parent.Enabled);

				Find<CheckBox>(form, "Infinite").Checked = true;
				// Checking Infinite again restores exactly the first drawing's count.
				Assert.Equal(infinite, Count(Drawing(form), IsBlack));
				Assert.False(Find<NumericUpDown>(form, "Depth: ").Parent.Enabled);
			}
		}

		[Fact]
		public void LineSchemeColoursAndWidthChangeTheLines()
		{
			using (PolyGo form = Start())
			{
				ComboBox scheme = Find<ComboBox>(form, "Line");
				int thin = Count(Drawing(form), IsBlack);
				// A line width of 3 thickens every line, so more pixels are black.
				Find<NumericUpDown>(form, "Width: ").Value = 3;
				Assert.True(Count(Drawing(form), IsBlack) > thin);

				// Picking a colour for the first line button replaces black everywhere with the
				// picked colour.
				Color picked = PickColor(() => ColorButtons(form, "Line")[0]);
				Assert.Equal(0, Count(Drawing(form), IsBlack));
				Assert.True(Count(Drawing(form), c => c.ToArgb() == picked.ToArgb()) > thin);

				scheme.SelectedIndex = 3;
				Click(Find<GroupBox>(form, "Line"), "+");
				Click(Find<GroupBox>(form, "Line"), "+");
				Click(Find<GroupBox>(form, "Line"), "-");
				// With scheme index 3, two presses of + and one of − leave two colour buttons.
				Assert.Equal(2, ColorButtons(form, "Line").Length);

				scheme.SelectedIndex = 1;
				// Index 1 shows three colour buttons and disables +, so the count cannot be
				// changed.
				Assert.Equal(3, ColorButtons(form, "Line").Length);
				Assert.False(Find<Button>(form, "Line", b => b.Text == "+").Enabled);

				scheme.SelectedIndex = 4;
				// Index 4 shows no colour buttons, disables the width box and leaves no black
				// lines.
				Assert.Empty(ColorButtons(form, "Line"));
				Assert.False(Find<NumericUpDown>(form, "Width: ").Parent.Enabled);
				Assert.Equal(0, Count(Drawing(form), IsBlack));
			}
		}

		[Fact]
		public void FillSchemeColoursBackgroundAndInnerFillChangeTheFills()
		{
			using (PolyGo form = Start())
			{
				ComboBox scheme = Find<ComboBox>(form, "Fill");
				// The default fill paints large areas in blue.
				Assert.True(Count(Drawing(form), c => c.ToArgb() == Color.Blue.ToArgb()) > 1000);

				Color picked = PickColor(() => ColorButtons(form, "Fill")[0]);
				Assert.Equal(0, Count(Drawing(form), c => c.ToArgb() == Color.Blue.ToArgb()));
				Assert.True(Count(Drawing(form), c => c.ToArgb() == picked.ToArgb()) > 1000);

				scheme.SelectedIndex = 2;
				Click(Find<GroupBox>(form, "Fill"), "+");
				// With index 2, + adds a fifth colour button and − removes it again.
				Assert.Equal(5, ColorButtons(form, "Fill").Length);
				Click(Find<GroupBox>(form, "Fill"), "-");
				Assert.Equal(4, ColorButtons(form, "Fill").Length);

				scheme.SelectedIndex = 4;
				// Index 4 leaves no pixel in any default fill colour.
				Assert.Equal(0, Count(Drawing(form), c => DrawingScheme.DefaultFillColors.Any(d => d.ToArgb() == c.ToArgb())));

				Color background = PickColor(() => Find<Button>(form, "Background: "));
				// The top-left corner lies outside the pattern, so it shows the background.
				Assert.Equal(background.ToArgb(), Drawing(form).GetPixel(0, 0).ToArgb());

				// With a finite depth the innermost polygon is large enough to see its fill.
				Find<CheckBox>(form, "Infinite").Checked = false;
				Find<NumericUpDown>(form, "Depth: ").Value = 3;
				CheckBox innerFill = All(Find<Button>(form, "Inner Fill: ").Parent.Parent).OfType<CheckBox>().Single();
				innerFill.Checked = true;
				// The point at half the width and two thirds of the height lies in the innermost
				// polygon; it is sampled afresh each time because the image changes.
				Func<int> centre = () => Drawing(form).GetPixel(Drawing(form).Width / 2, Drawing(form).Height * 2 / 3).ToArgb();
				// Place 30 in the colour grid differs from the default place 20 used for the
				// background, so the inner fill can be told apart from it.
				Color inner = PickColor(() => Find<Button>(form, "Inner Fill: "), 30);
				Assert.Equal(inner.ToArgb(), centre());

				innerFill.Checked = false;
				// With inner fill off, the background shows through at the same point.
				Assert.Equal(background.ToArgb(), centre());
			}
		}

		[Fact]
		public void PointerOverAVertexShowsTheVertexCursors()
		{
			using (PolyGo form = Start())
			{
				PictureBox picture = Picture(form);
				float side = (float)Values(form, "Sides (Pixels)")[0];
				// The pattern for a regular triangle of the shown side gives the first vertex in
				// picture coordinates; 2 pixels below it counts as on the vertex, 20 pixels to the
				// right does not.
				PointF vertex = Geometry.GeneratePattern(Geometry.GenerateRegularPolygon(3, new SizeF(side, side)), new DrawingScheme(3)).Polygon.Vertices[0];
				MouseEventArgs onVertex = new MouseEventArgs(MouseButtons.Left, 1, (int)vertex.X, (int)vertex.Y + 2, 0);
				MouseEventArgs offVertex = new MouseEventArgs(MouseButtons.Left, 1, (int)vertex.X + 20, (int)vertex.Y, 0);

				// Raise calls the protected handlers directly, so no real pointer is needed.
				Raise(picture, "OnMouseMove", onVertex);
				Assert.Same(Constants.OnVertexCursor, picture.Cursor);
				Raise(picture, "OnMouseDown", onVertex);
				Assert.Same(Constants.DragCursor, picture.Cursor);
				Raise(picture, "OnMouseMove", offVertex);
				// During a drag the drag cursor stays even when the pointer leaves the vertex.
				Assert.Same(Constants.DragCursor, picture.Cursor);
				Raise(picture, "OnMouseUp", offVertex);
				Raise(picture, "OnMouseMove", offVertex);
				// After the button is released, a move away from any vertex shows the plain arrow.
				Assert.Same(Cursors.Arrow, picture.Cursor);
			}
		}

		[Fact]
		public void ResizingRelaysThePanelsAndCentresTheDrawing()
		{
			using (PolyGo form = Start())
			{
				PictureBox picture = Picture(form);
				form.ClientSize = new Size(1100, 900);
				// Letting the message loop run gives the resize handler time to lay out the
				// panels.
				Application.DoEvents();

				Assert.Equal(1100, form.Controls[0].Width);
				// The top panel spans the full width, and it and the view together fill the
				// height.
				Assert.Equal(900, form.Controls[0].Height + picture.Parent.Height);
				// Centring puts the spare width on both sides: a 1000-pixel view with a 600-pixel
				// picture gives a left edge of 200.
				Assert.Equal((picture.Parent.Width - picture.Width) / 2, picture.Left);
				Assert.Equal((picture.Parent.Height - picture.Height) / 2, picture.Top);
			}
		}

		/// <summary>
		/// Opens the main window as Main does, with or without a file; a dialog that it shows goes
		/// to onDialog, and without one it fails the test.
		/// </summary>
		static PolyGo Start(string path = null, Action<Form> onDialog = null)
		{
			PolyGo form = null;
			// Construction can show a dialog, such as the warning for an unreadable file, so it
			// runs inside Answer.
			Answer(onDialog, () =>
			{
				form = (path == null) ? new PolyGo() : new PolyGo(path);
				form.Show();
				// Pumping messages lets the form finish loading and drawing before the test reads
				// it.
				Application.DoEvents();
			});
			return form;
		}

		/// <summary>
		/// Runs an action that may open a modal dialog, and hands the dialog to onDialog once it
		/// shows. A dialog that is not wanted, or still open two seconds later, is closed and
		/// fails the test.
		/// </summary>
		static Form Answer(Action<Form> onDialog, Action action)
		{
			Form dialog = null;
			Exception error = null;
			int ticks = 0;
			// A Windows Forms timer ticks on this thread's message loop, which keeps running while
			// a modal dialog is open, so ticks fire while action is still blocked.
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += (sender, e) =>
				{
					// Any visible form other than the main window counts as the dialog.
					Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is PolyGo) && f.Visible);
					if (open != null && dialog == null && onDialog != null)
					{
						dialog = open;
						// An exception thrown inside a tick would not reach the test, so it is
						// stored and rethrown after action returns.
						try { onDialog(open); }
						catch (Exception exception) { error = exception; }
					}
					else if (open != null && (onDialog == null || ++ticks > 20))
					{
						// With no callback the dialog is closed at once; otherwise ticks grows
						// only while a dialog stays open after its callback, so 21 ticks of 100 ms
						// is about two seconds. The first error is kept.
						error = error ?? new InvalidOperationException("Dialog left open: " + open.Text);
						open.Close();
					}
				};
				timer.Start();
				// Action blocks here until every modal dialog it opens has closed.
				action();
			}
			if (error != null)
				throw new InvalidOperationException("Dialog failed", error);
			// A callback was given but no dialog appeared, which fails the test.
			Assert.True(onDialog == null || dialog != null);
			return dialog;
		}

		/// <summary>
		/// Picks the base colour at the given place in the colour dialog that a colour button
		/// opens, and returns the colour that the button, found again after the panels are
		/// rebuilt, then shows.
		/// </summary>
		static Color PickColor(Func<Button> button, int place = 20)
		{
			// The button is fetched through a function because the panels are rebuilt after a
			// pick, and the old button object is no longer the one shown.
			Color before = button().BackColor;
			Answer(f => { Raise(All(f).Where(c => c.GetType().Name == "SmallColorControl").ElementAt(place), "OnClick", EventArgs.Empty); Click(f, "OK"); }, () => button().PerformClick());
			// An unchanged colour would leave the calling test proving nothing.
			Assert.NotEqual(before.ToArgb(), button().BackColor.ToArgb());
			return button().BackColor;
		}

		static void Raise(Control control, string method, EventArgs e)
		{
			// OnClick, OnMouseMove and the other handlers are protected on Control, so they are
			// called by reflection.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		static IEnumerable<Control> All(Control parent)
		{
			// Depth-first, each control before its children, so Find returns the first match in
			// that order.
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child))
					yield return grandChild;
			}
		}

		/// <summary>
		/// The first control of type T that has the given text, or lies in the group box or beside
		/// the label that has it.
		/// </summary>
		static T Find<T>(Control form, string text, Func<T, bool> match = null) where T : Control
		{
			foreach (Control found in All(form).Where(c => c.Text == text))
			{
				// A label names the controls beside it, so the search moves to its parent; any
				// other match, such as a group box or button, is searched including itself.
				Control container = (found is Label) ? found.Parent : found;
				foreach (T control in new[] { container }.Concat(All(container)).OfType<T>())
					if (match == null || match(control))
						return control;
			}
			// The exception carries the text that matched nothing.
			throw new ArgumentException(text);
		}

		static void Click(Control container, string text)
		{
			// Pumping messages after the click lets the resulting redraw finish before the test
			// reads the image.
			All(container).OfType<Button>().First(b => b.Text == text).PerformClick();
			Application.DoEvents();
		}

		static NumericUpDown[] UpDowns(Control form, string group)
		{
			return All(Find<GroupBox>(form, group)).OfType<NumericUpDown>().ToArray();
		}

		static decimal[] Values(Control form, string group)
		{
			// Rounding to two places keeps float fractions from spoiling comparisons such as 108m.
			return UpDowns(form, group).Select(c => Math.Round(c.Value, 2)).ToArray();
		}

		static Button[] ColorButtons(Control form, string group)
		{
			// The colour buttons sit in the group's panel with the 3D border.
			return All(Find<Panel>(form, group, p => p.BorderStyle == BorderStyle.Fixed3D)).OfType<Button>().ToArray();
		}

		static PictureBox Picture(PolyGo form)
		{
			// Single fails the test unless the form has exactly one picture box.
			return All(form).OfType<PictureBox>().Single();
		}

		static Bitmap Drawing(PolyGo form)
		{
			return (Bitmap)Picture(form).Image;
		}

		static bool IsBlack(Color color)
		{
			return color.ToArgb() == Color.Black.ToArgb();
		}

		static int Count(Bitmap bitmap, Func<Color, bool> match)
		{
			int count = 0;
			// GetPixel reads one pixel at a time; slow but exact.
			for (int x=0 ; x<bitmap.Width ; x++)
				for (int y=0 ; y<bitmap.Height ; y++)
					if (match(bitmap.GetPixel(x, y)))
						count++;
			return count;
		}

		static bool Same(Bitmap a, Bitmap b)
		{
			// Bitmaps of different sizes are unequal without reading a pixel.
			if (a.Size != b.Size)
				return false;
			for (int x=0 ; x<a.Width ; x++)
				for (int y=0 ; y<a.Height ; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						return false;
			return true;
		}
	}
}
