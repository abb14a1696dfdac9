/*
 * Checks the rules under the form without any window: pattern generation and where it stops,
 * changes to one side, one angle or the rotation, the bounds of a valid polygon, regular polygon
 * sizing, the scheme's colour lists and the pattern file. Square gives known numbers to trace,
 * Steps follows a pattern's NextStep chain into a list, and ShortestSide gives the value that
 * decides where a pattern stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace PolyGo.Tests
{
	/// <summary>
	/// The rules that the jobs rest on: the geometry, the scheme's colours and the pattern file.
	/// </summary>
	public class RulesTests
	{
		/// <summary>
		/// A square of side 100, clockwise on screen, so every angle is 90.
		/// </summary>
		static Polygon Square()
		{
			return new Polygon(new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100), new PointF(0, 100) });
		}

		static List<Polygon> Steps(Pattern pattern)
		{
			List<Polygon> steps = new List<Polygon>();
			// The first polygon is included, so the count is one more than the number of steps
			// taken.
			for (Pattern step = pattern ; step != null ; step = step.NextStep)
				steps.Add(step.Polygon);
			return steps;
		}

		static float ShortestSide(Polygon polygon)
		{
			return Enumerable.Range(0, polygon.Length).Min(i => Geometry.GetSideLength(polygon, i));
		}

		[Fact]
		public void PatternStopsAtTheFirstPolygonWithASideTooShortToStepAlong()
		{
			foreach (DrawingScheme.DisplacementType mode in new[] { DrawingScheme.DisplacementType.Relative, DrawingScheme.DisplacementType.Fixed })
				foreach (DrawingScheme.DirectionType direction in new[] { DrawingScheme.DirectionType.Clockwise, DrawingScheme.DirectionType.CounterClockwise })
				{
					DrawingScheme scheme = new DrawingScheme(4);
					scheme.DisplacementMode = mode;
					scheme.Direction = direction;
					scheme.Displacement = 10;
					// With a fixed step of 10 pixels the last polygon has a side of at most 11;
					// with a 10 percent step the limit is 1.
					float limit = (mode == DrawingScheme.DisplacementType.Fixed) ? 11 : 1;

					List<Polygon> steps = Steps(Geometry.GeneratePattern(Square(), scheme));

					// More than two polygons show the pattern actually stepped before stopping.
					Assert.True(steps.Count > 2);
					Assert.All(steps.Take(steps.Count - 1), polygon => Assert.True(ShortestSide(polygon) > limit));
					// Every polygon but the last has all sides over the limit, and the last has
					// one at or under it.
					Assert.True(ShortestSide(steps.Last()) <= limit);
				}
		}

		[Fact]
		public void EachStepMovesAVertexAlongItsSideInTheChosenDirection()
		{
			DrawingScheme scheme = new DrawingScheme(4);
			Polygon clockwise = Geometry.GeneratePattern(Square(), new PointF(0, 0), scheme).NextStep.Polygon;
			// The default step moves vertex 0 from (0, 0) toward (100, 0), landing at (5, 0),
			// which is 5 of the 100-pixel side.
			Assert.Equal(5, clockwise.Vertices[0].X, 3);
			Assert.Equal(0, clockwise.Vertices[0].Y, 3);

			scheme.Direction = DrawingScheme.DirectionType.CounterClockwise;
			scheme.DisplacementMode = DrawingScheme.DisplacementType.Fixed;
			scheme.Displacement = 30;
			Polygon counterClockwise = Geometry.GeneratePattern(Square(), new PointF(0, 0), scheme).NextStep.Polygon;
			// Counterclockwise with a fixed 30 moves vertex 1 from (100, 0) back toward (0, 0),
			// landing at (70, 0).
			Assert.Equal(70, counterClockwise.Vertices[1].X, 3);
			Assert.Equal(0, counterClockwise.Vertices[1].Y, 3);
		}

		[Fact]
		public void MaxDepthLimitsEveryPatternAlike()
		{
			DrawingScheme scheme = new DrawingScheme(4);
			int infinite = Steps(Geometry.GeneratePattern(Square(), scheme)).Count;
			scheme.MaxDepth = 3;
			int three = Steps(Geometry.GeneratePattern(Square(), scheme)).Count;

			Assert.True(three < infinite);
			// Repeating the call gives the same count.
			Assert.Equal(three, Steps(Geometry.GeneratePattern(Square(), scheme)).Count);
			scheme.MaxDepth = 4;
			// Raising the depth from 3 to 4 adds exactly one polygon.
			Assert.Equal(three + 1, Steps(Geometry.GeneratePattern(Square(), scheme)).Count);
		}

		[Fact]
		public void ChangingASideMovesOnlyItsFarVertex()
		{
			// Side 1 runs from (100, 0) to (100, 100); stretching it to 150 moves only vertex 2,
			// to (100, 150).
			Polygon changed = Geometry.ChangeOneSideOfPolygon(Square(), 1, 150);

			Assert.Equal(150, Geometry.GetSideLength(changed, 1), 3);
			Assert.Equal(new PointF(100, 150), changed.Vertices[2]);
			Assert.Equal(new[] { 0, 1, 3 }.Select(v => Square().Vertices[v]), new[] { 0, 1, 3 }.Select(v => changed.Vertices[v]));
		}

		[Fact]
		public void ChangingAnAngleTurnsTheNextSideAndKeepsItsLength()
		{
			// The angle at vertex 1 becomes 60 by turning side 1 about vertex 1, keeping its
			// length of 100 and leaving vertices 0, 1 and 3 in place.
			Polygon changed = Geometry.ChangeOneAngleOfPolygon(Square(), 1, 60);

			Assert.Equal(60, Geometry.GetAngle(changed, 1), 3);
			Assert.Equal(100, Geometry.GetSideLength(changed, 1), 3);
			Assert.Equal(new[] { 0, 1, 3 }.Select(v => Square().Vertices[v]), new[] { 0, 1, 3 }.Select(v => changed.Vertices[v]));
		}

		[Fact]
		public void RotatingKeepsEverySideAndAngle()
		{
			// Lengthening side 0 to 160 gives unequal sides and angles, so the check covers more
			// than a square.
			Polygon polygon = Geometry.ChangeOneSideOfPolygon(Square(), 0, 160);
			Polygon rotated = Geometry.RotatePolygon(polygon, 30);

			// Side 0 starts horizontal, so after a 30-degree rotation it points at 30 degrees.
			Assert.Equal(30, Geometry.GetAngle(rotated.Vertices[0], rotated.Vertices[1]), 3);
			for (int i=0 ; i<polygon.Length ; i++)
			{
				Assert.Equal(Geometry.GetSideLength(polygon, i), Geometry.GetSideLength(rotated, i), 2);
				Assert.Equal(Geometry.GetAngle(polygon, i), Geometry.GetAngle(rotated, i), 2);
			}
		}

		[Fact]
		public void ValidityBoundsSidesAndAngles()
		{
			// The bounds are inclusive: sides of 10 and 10000 pass, while 9.9 and 10001 fail.
			Assert.True(Geometry.CheckPolygonValidity(Geometry.ScalePolygon(Square(), 0.1f)));
			Assert.False(Geometry.CheckPolygonValidity(Geometry.ScalePolygon(Square(), 0.099f)));
			Assert.True(Geometry.CheckPolygonValidity(Geometry.ScalePolygon(Square(), 100)));
			Assert.False(Geometry.CheckPolygonValidity(Geometry.ScalePolygon(Square(), 100.01f)));
			// An angle of about 0.6 degrees at the far end of the long side.
			Assert.False(Geometry.CheckPolygonValidity(new Polygon(new[] { new PointF(0, 0), new PointF(1000, 0), new PointF(0, 10) })));
			// The square the other way round has angles of 270.
			Assert.False(Geometry.CheckPolygonValidity(new Polygon(Square().Vertices.Reverse().ToArray())));
		}

		[Fact]
		public void RegularPolygonFillsTheLimitingSideOfTheSize()
		{
			Polygon wide = Geometry.GenerateRegularPolygon(6, new SizeF(500, 100));
			Polygon tall = Geometry.GenerateRegularPolygon(6, new SizeF(100, 500));

			// Six sides in 500 by 100 are limited by the height, which the polygon fills exactly,
			// while its width stays under 500.
			Assert.Equal(100, wide.Height, 3);
			Assert.True(wide.Width < 500);
			Assert.Equal(100, tall.Width, 3);
			Assert.True(tall.Height < 500);
		}

		[Fact]
		public void NumSidesResizesOnlyThePerSideColours()
		{
			DrawingScheme scheme = new DrawingScheme(3);
			scheme.FillColor[0] = Color.Purple;
			scheme.NumSides = 6;
			// The first colour keeps its purple, and each new side gets a colour from the default
			// list; the single line colour is untouched.
			Assert.Equal(new[] { Color.Purple, Color.Yellow, Color.Red, Color.FromArgb(0, 255, 0), Color.Blue, Color.Yellow }, scheme.FillColor);
			Assert.Single(scheme.LineColor);

			scheme.NumSides = 4;
			// Shrinking to four sides drops the last two fill colours.
			Assert.Equal(new[] { Color.Purple, Color.Yellow, Color.Red, Color.FromArgb(0, 255, 0) }, scheme.FillColor);

			// The same count keeps every colour.
			scheme.LineColorMode = DrawingScheme.ColorMode.OneSideOneColor;
			scheme.LineColor[0] = Color.Purple;
			scheme.NumSides = 4;
			Assert.Equal(new[] { Color.Purple, Color.Yellow, Color.Red, Color.FromArgb(0, 255, 0) }, scheme.FillColor);
			Assert.Equal(new[] { Color.Purple, Color.FromArgb(0, 255, 0), Color.Blue, Color.Yellow }, scheme.LineColor);
		}

		[Fact]
		public void ColourModesSetTheirColours()
		{
			DrawingScheme scheme = new DrawingScheme(5);

			scheme.LineColorMode = DrawingScheme.ColorMode.OneSideOneColor;
			// The fifth side's colour wraps back to the first default.
			Assert.Equal(new[] { 0, 1, 2, 3, 0 }.Select(i => DrawingScheme.DefaultLineColors[i]), scheme.LineColor);
			scheme.LineColorMode = DrawingScheme.ColorMode.OnePolygonOneColor;
			Assert.Equal(DrawingScheme.DefaultLineColors, scheme.LineColor);
			scheme.LineColorMode = DrawingScheme.ColorMode.Custom;
			// Custom starts from a single black line colour, and OneColor fill starts from a
			// single white.
			Assert.Equal(new[] { Color.Black }, scheme.LineColor);
			scheme.FillColorMode = DrawingScheme.ColorMode.OneColor;
			Assert.Equal(new[] { Color.White }, scheme.FillColor);
			scheme.FillColorMode = DrawingScheme.ColorMode.OnePolygonOneColor;
			Assert.Equal(DrawingScheme.DefaultFillColors, scheme.FillColor);
		}

		[Fact]
		public void PatternFileRoundTrips()
		{
			DrawingScheme scheme = new DrawingScheme(4);
			scheme.FillColorMode = DrawingScheme.ColorMode.Custom;
			// Two colours on a four-sided scheme, with every other setting changed, show that the
			// file stores each setting as given.
			scheme.FillColor = new[] { Color.Teal, Color.Orange };
			scheme.BackgroundColor = Color.Navy;
			scheme.InnerFill = true;
			scheme.CustomColors = new[] { 42 };
			scheme.LineWidth = 3;
			string path = Path.GetTempFileName();
			FileHandling.SaveFile(path, Square(), scheme);

			Polygon polygon = null;
			DrawingScheme loaded = null;
			FileHandling.OpenFile(path, ref polygon, ref loaded);

			Assert.Equal(Square().Vertices, polygon.Vertices);
			Assert.Equal(scheme.FillColor, loaded.FillColor);
			Assert.Equal(DrawingScheme.ColorMode.Custom, loaded.FillColorMode);
			Assert.Equal(Color.Navy, loaded.BackgroundColor);
			Assert.True(loaded.InnerFill);
			Assert.Equal(new[] { 42 }, loaded.CustomColors);
			Assert.Equal(3, loaded.LineWidth);
		}

		[Fact]
		public void PatternFileWithAnotherTypeIsRefused()
		{
			string path = Path.GetTempFileName();
			// The file holds a valid serialized object of another type, not a pattern.
			using (Stream stream = File.Create(path))
				new BinaryFormatter().Serialize(stream, new System.Collections.ArrayList());

			Polygon polygon = null;
			DrawingScheme scheme = null;
			// OpenFile throws SerializationException for it.
			Assert.Throws<SerializationException>(() => FileHandling.OpenFile(path, ref polygon, ref scheme));
		}
	}
}
