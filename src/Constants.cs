/*
 * Holds program-wide settings as constants and static fields: spacing and control sizes for the
 * forms, colours for the option group boxes, the limits that polygon checks enforce, and the two
 * custom cursors. The private constructor keeps the class from being instantiated.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PolyGo
{
	public class Constants
	{
		public const bool Shareware = false;
		public const int MaxSidesForShareware = 4;

		public const string ProgramName = "PolyGo";
		public const string ProgramExtension = "poly";

		public const float MinimumScaling = 0.10f;
		public const float MaximumScaling = 10;

		/// <summary>
		/// Margin, in percent of the polygon's width and height, that GeneratePattern leaves before
		/// the first vertex; at 10, a 200-wide polygon starts 20 units in.
		/// </summary>
		public const int BlankBorderPercent = 10;

		/// <summary>
		/// CheckPolygonValidity rejects a polygon with any side outside MinimumSide to MaximumSide
		/// or any interior angle, in degrees, outside MinimumAngle to MaximumAngle.
		/// </summary>
		public const int  MinimumSide = 10;
		public const int  MaximumSide = 10000;

		public const int MinimumAngle = 1;
		public const int MaximumAngle = 179;

		public const int ButtonWidth = 75;
		public const int ButtonHeight = 25;

		/// <summary>
		/// Pixel radius for CursorOnVertex: the cursor must be strictly closer than this to a
		/// vertex to count as on it.
		/// </summary>
		public const int RadiusAroundVertices = 5;

		/// <summary>
		/// The value of PolyGo.draggingVertex while no vertex is dragged; CursorOnVertex returns
		/// vertex numbers from 1 up, and 0 for none.
		/// </summary>
		public const int InactiveVertex = 0;

		public const int HorizontalSpace = 12;
		public const int VerticalSpace = 10;

		public const int ButtonVerticalSpace = 18;

		public const int ColorButtonWidth = 20;
		public const int ColorButtonHeight = 20;
		public const int ColorsPerRow = 3;

		public const int ColorAddRemoveWidth = 75;
		public const int ColorAddRemoveHeight = 20;

		public const int ScaleButtonWidth = 30;
		public const int ScaleButtonHeight = 25;

		public const int MaximizeButtonWidth = 100;
		public const int MaximizeButtonHeight = 25;

		public const int RotateButtonWidth = 30;
		public const int RotateButtonHeight = 25;

		public const int SideControlsPerRow = 2;
		public const int SideControlPanelWidth = 45;
		public const int SideControlPanelHeight = 35;

		public const int AngleControlsPerRow = 2;
		public const int AngleControlPanelWidth = 45;
		public const int AngleControlPanelHeight = 35;

		public static Color ButtonColor = SystemColors.Control;
		public static Color ButtonGroupBoxColor = Color.FromArgb(225, 225, 220);
		public static Color GeometryGroupBoxColor = Color.FromArgb(235, 220, 220);
		public static Color LineGroupBoxColor = Color.FromArgb(220, 230, 220);
		public static Color FillGroupBoxColor = Color.FromArgb(220, 220, 230);

		/// <summary>
		/// The cursors are loaded from .cur files in the application's startup folder when the
		/// static fields are initialised, so those files must sit beside the executable.
		/// </summary>
		public static Cursor OnVertexCursor = new Cursor(Application.StartupPath + "\\OnVertex.cur");
		public static Cursor DragCursor = new Cursor(Application.StartupPath + "\\MoveVertex.cur");

		private Constants()
		{
		}
	}
}
