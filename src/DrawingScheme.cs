/*
 * Holds every drawing option for a pattern, from spacing between nested polygons, depth limit and
 * direction to background, line and fill settings, and is serialized into saved files with the
 * polygon. The colour arrays follow the colour modes. Setting LineColorMode or FillColorMode
 * rebuilds its array, and changing NumSides resizes any per-side array, so the array lengths stay
 * in step with the side count.
 */
using System;
using System.Drawing;

namespace PolyGo
{
	[Serializable]
    public class DrawingScheme
	{
		/// <summary>
		/// Descriptions are listed in the same order as the ColorMode values.
		/// </summary>
		public static string[] ColorModeDescription = 
			new string[] { "One Color", 
							 "One Side, One Color", 
							 "One Polygon, One Color", 
							 "Custom", 
							 "None" };
		public static Color[] DefaultLineColors = 
			new Color[] { Color.Red, 
							  Color.FromArgb(0, 255, 0), 
							  Color.Blue, 
							  Color.Yellow };
		public static Color[] DefaultFillColors = 
			new Color[] { Color.Blue, 
							  Color.Yellow, 
							  Color.Red, 
							  Color.FromArgb(0, 255, 0) };

		private int numSides;
		private float displacement;
		private int maxDepth;
		private DisplacementType displacementMode;
		private DirectionType direction;
		private Color backgroundColor;
		
		private int lineWidth;
		private ColorMode lineColorMode;
		private Color[] lineColor;
		
		private ColorMode fillColorMode;
		private Color[] fillColor;
		
		private bool innerFill;
		private Color innerFillColor;
		
		private int[] customColors;
		
		/// <summary>
		/// numSides is stored before the mode properties run, because their per-side branch sizes
		/// the arrays from it; the modes go through their setters so the arrays get built.
		/// </summary>
		public DrawingScheme(int numSides)
			{
				this.numSides = numSides;
				displacement = 5;
				maxDepth = 0;
				displacementMode = DisplacementType.Relative;
				direction = DirectionType.Clockwise;
				backgroundColor = Color.White;
				lineWidth = 1;
				LineColorMode = ColorMode.OneColor;
				FillColorMode = ColorMode.OneSideOneColor;
				innerFill = false;
				innerFillColor = backgroundColor;
			}

		public int NumSides
		{
			get
			{	return numSides; }

			set
			{	
				// Only arrays in per-side mode are resized. Existing colours are kept by index and
				// new slots take defaults by index, e.g. going from 3 to 5 sides adds
				// DefaultLineColors[3] and DefaultLineColors[0]. Shrinking drops the trailing
				// colours.
				if (lineColorMode == ColorMode.OneSideOneColor)
				{
					Color[] lineColors = new Color[value];

					if (value <= numSides)
					{
						for (int i=0 ; i<value ; i++)
							lineColors[i] = lineColor[i];						
					}
					else if (value > numSides)
					{
						for (int i=0 ; i<numSides ; i++)
							lineColors[i] = lineColor[i];

						for (int i=numSides ; i<value ; i++)
							lineColors[i] = DefaultLineColors[i % DefaultLineColors.Length];
					}

					lineColor = lineColors;
				}
				if (fillColorMode == ColorMode.OneSideOneColor)
				{				
					Color[] fillColors = new Color[value];

					if (value <= numSides)
					{
						for (int i=0 ; i<value ; i++)
							fillColors[i] = fillColor[i];						
					}
					else if (value > numSides)
					{
						for (int i=0 ; i<numSides ; i++)
							fillColors[i] = fillColor[i];

						for (int i=numSides ; i<value ; i++)
							fillColors[i] = DefaultFillColors[i % DefaultFillColors.Length];
					}

					fillColor = fillColors;
				}

				// numSides changes only after both arrays are rebuilt, since the copy loops read
				// the old count.
				numSides = value;
			}
		}

		public float Displacement
		{
			get
			{	return displacement; }

			set
			{	displacement = value; }
		}

		public int MaxDepth
		{
			get
			{	return maxDepth; }

			set
			{	maxDepth = value; }
		}

		public DisplacementType DisplacementMode
		{
			get
			{	return displacementMode; }

			set
			{	displacementMode = value; }
		}

		public DirectionType Direction
		{
			get
			{	return direction; }

			set
			{	direction = value; }
		}

		public Color BackgroundColor
		{
			get
			{	return backgroundColor; }

			set
			{	backgroundColor = value; }			
		}

		public int LineWidth
		{
			get
			{	return lineWidth; }

			set
			{	lineWidth = value; }
		}

		public ColorMode LineColorMode
		{
			get
			{	return lineColorMode; }

			set
			{
				// Any mode change replaces the line colour array and drops earlier colours.
				// OneColor and Custom get one black entry, per-side mode gets one default per
				// side, and per-polygon mode gets the default list. None leaves the array as it
				// was.
				lineColorMode = value;

				if (lineColorMode == ColorMode.OneColor || lineColorMode == ColorMode.Custom)
				{
					lineColor = new Color[1];
					lineColor[0] = Color.Black;
				}
				else if (lineColorMode == ColorMode.OneSideOneColor)
				{
					lineColor = new Color[numSides];
					for (int i=0 ; i<numSides ; i++)
						lineColor[i] = DefaultLineColors[i % DefaultLineColors.Length]; 
				}
				else if (lineColorMode == ColorMode.OnePolygonOneColor)
				{
					lineColor = new Color[DefaultFillColors.Length];
					for (int i=0 ; i<DefaultLineColors.Length ; i++)
						lineColor[i] = DefaultLineColors[i];
				}
			}
		}

		public Color[] LineColor
		{
			get
			{	return lineColor; }

			set
			{	lineColor = value; }		
		}

		public ColorMode FillColorMode
		{
			get
			{	return fillColorMode; }

			set
			{
				// Same rules as LineColorMode, with white as the single colour and the fill
				// defaults per side.
				fillColorMode = value;

				if (fillColorMode == ColorMode.OneColor || fillColorMode == ColorMode.Custom)
				{
					fillColor = new Color[1];
					fillColor[0] = Color.White;
				}
				else if (fillColorMode == ColorMode.OneSideOneColor)
				{
					fillColor = new Color[numSides];
					for (int i=0 ; i<numSides ; i++)
						fillColor[i] = DefaultFillColors[i % DefaultFillColors.Length]; 
				}
				else if (fillColorMode == ColorMode.OnePolygonOneColor)
				{
					fillColor = new Color[DefaultFillColors.Length];
					for (int i=0 ; i<DefaultFillColors.Length ; i++)
						fillColor[i] = DefaultFillColors[i];
				}
			}
		}

		public Color[] FillColor
		{
			get
			{	return fillColor; }

			set
			{	fillColor = value; }		
		}

		public bool InnerFill
		{
			get
			{	return innerFill; }

			set
			{	innerFill = value; }
		}

		public Color InnerFillColor
		{
			get
			{	return innerFillColor; }

			set
			{	innerFillColor = value; }
		}

		public int[] CustomColors
		{
			get
			{	return customColors; }

			set
			{	customColors = value; }
		}

		public enum DisplacementType
		{
			Relative,
			Fixed
		}

		public enum DirectionType
		{
			Clockwise,
			CounterClockwise
		}

		public enum ColorMode
		{
			OneColor,
			OneSideOneColor,
			OnePolygonOneColor,
			Custom,
			None
		}
	}
}
