/*
 * Layout helpers shared by the forms. They scan a container's direct children for the largest size
 * or furthest edge, measure text, and centre children in their container. None of them look into
 * nested controls, so a panel counts as one box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PolyGo
{
	public class ControlHandling
	{
		public ControlHandling()
		{
		}

		/// <summary>
		/// Convert.ToSingle parses with the current culture; any exception is swallowed and
		/// reported as 0, so a result of 0 cannot tell a bad string from a real zero.
		/// </summary>
		public static float ConvertStringToFloat(string stringVal)
		{
			float floatVal = 0;

			try
			{
				floatVal = Convert.ToSingle(stringVal);
			}
			catch
			{
				return 0;
			}

			return floatVal;
		}

		public static int FindWidestControl(Control container)
		{
			int maxWidth = 0;

			for (int i=0 ; i<container.Controls.Count ; i++)
				if (container.Controls[i].Width > maxWidth)
					maxWidth = container.Controls[i].Width;

			return maxWidth;
		}

		public static int FindHighestControl(Control container)
		{
			int maxHeight = 0;

			for (int i=0 ; i<container.Controls.Count ; i++)
				if (container.Controls[i].Height > maxHeight)
					maxHeight = container.Controls[i].Height;

			return maxHeight;
		}

		/// <summary>
		/// Edges are in the container's client coordinates; with no children the result is 0.
		/// </summary>
		public static int FindRightControl(Control container)
		{
			int maxRight = 0;

			for (int i=0 ; i<container.Controls.Count ; i++)
				if (container.Controls[i].Right > maxRight)
					maxRight = container.Controls[i].Right;

			return maxRight;
		}

		public static int FindBottomControl(Control container)
		{
			int maxBottom = 0;

			for (int i=0 ; i<container.Controls.Count ; i++)
				if (container.Controls[i].Bottom > maxBottom)
					maxBottom = container.Controls[i].Bottom;

			return maxBottom;
		}

		public static int GetStringWidth(Control control, string str)
		{
			using (Graphics graphics = control.CreateGraphics())
				return (int)graphics.MeasureString(str, control.Font).Width + SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Left comes from container.Width with integer division, e.g. a 75-wide child in a
		/// 300-wide container goes to 112.
		/// </summary>
		public static void HorizontalCenterControls(Control container)
		{
			foreach (Control control in container.Controls)
				control.Left = (container.Width - control.Width) / 2;
		}

		public static void VerticalCenterControls(Control container)
		{
			foreach (Control control in container.Controls)
				control.Top = (container.Height - control.Height) / 2;
		}
	}
}
