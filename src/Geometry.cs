/*
 * Computes the nested-polygon pattern and the edits made to a polygon. GeneratePattern moves a
 * copy of the polygon to a margin point. It then builds polygon after polygon with each vertex on
 * a side of the previous one, chaining them as Pattern steps until a side gets too short or the
 * depth limit is hit. The edit helpers each return a new Polygon made with the copy constructor.
 * Angles are degrees on screen with y pointing down, and the loop's working values live in static
 * fields.
 */
using System;
using System.Drawing;

namespace PolyGo
{
	public class Geometry
    {
		private static bool lastPolygon;
		private static int depth = 0;

		private static double angle;
		private static float side;
		private static float polygonDisplacement;
		private static int nextV;

		private Geometry()
		{
		}
				
		public static Pattern GeneratePattern(Polygon polygon, DrawingScheme drawingScheme)
		{
			// The starting point is BlankBorderPercent of the polygon's size, e.g. a 200 by 150
			// polygon starts at (20, 15).
			return GeneratePattern(polygon, new PointF(Constants.BlankBorderPercent * polygon.Width / 100, Constants.BlankBorderPercent * polygon.Height / 100), drawingScheme);
		}
		
		public static Pattern GeneratePattern(Polygon polygon, PointF startingPoint, DrawingScheme drawingScheme)
		{
			int numSides = polygon.Length;

			polygon = AlignPolygon(polygon, startingPoint);

			Pattern firstStep = new Pattern(polygon);
			Pattern newStep;
			Pattern currentStep = firstStep;
			lastPolygon = false;

			while (!lastPolygon)
			{
				// MaxDepth 0 means no limit. Otherwise depth is tested before it grows, so
				// MaxDepth 2 passes at depths 0, 1 and 2 and adds three polygons after the first.
				if (drawingScheme.MaxDepth == 0 || depth <= drawingScheme.MaxDepth)
				{
					depth++;
					newStep = new Pattern(numSides);
				
					for (int v=0 ; v<numSides ; v++)
					{
						nextV = (v+1) % numSides;
						side = Distance(currentStep.Polygon.Vertices[v], currentStep.Polygon.Vertices[nextV]);

						// The pattern ends once a side is no longer than the fixed displacement
						// plus one, or 1 in relative mode. The half-built polygon is dropped, so
						// the chain ends with the last complete one.
						if ((drawingScheme.DisplacementMode == DrawingScheme.DisplacementType.Fixed && side <= drawingScheme.Displacement + 1) ||
							(drawingScheme.DisplacementMode == DrawingScheme.DisplacementType.Relative && side <= 1))
						{
							currentStep = currentStep.NextStep;
							lastPolygon = true;
							break;
						}

						angle = GetAngle(currentStep.Polygon.Vertices[v], currentStep.Polygon.Vertices[nextV]);
						
						// Relative displacement is a percentage of the current side: Displacement
						// 5 on a 100-long side gives 5 units.
						if (drawingScheme.DisplacementMode == DrawingScheme.DisplacementType.Relative)
							polygonDisplacement = drawingScheme.Displacement / 100 * side;
						else
							polygonDisplacement = drawingScheme.Displacement;

						// Clockwise puts new vertex v that distance from vertex v along side v;
						// counter-clockwise puts new vertex nextV the same distance back from
						// vertex nextV.
						if (drawingScheme.Direction == DrawingScheme.DirectionType.Clockwise)
						{							
							newStep.Polygon.Vertices[v].X = currentStep.Polygon.Vertices[v].X + (float)(polygonDisplacement * Math.Cos(angle*Math.PI/180));
							newStep.Polygon.Vertices[v].Y = currentStep.Polygon.Vertices[v].Y + (float)(polygonDisplacement * Math.Sin(angle*Math.PI/180));
						}
						else
						{
							newStep.Polygon.Vertices[nextV].X = currentStep.Polygon.Vertices[v].X + (float)((side-polygonDisplacement) * Math.Cos(angle*Math.PI/180));
							newStep.Polygon.Vertices[nextV].Y = currentStep.Polygon.Vertices[v].Y + (float)((side-polygonDisplacement) * Math.Sin(angle*Math.PI/180));
						}
					}

					if (!lastPolygon)
					{
						currentStep.NextStep = new Pattern(newStep.Polygon);

						currentStep = currentStep.NextStep;
					}
				}
				else
					lastPolygon = true;
			}
			
			// depth is static, so it is reset here for the next call.
			depth = 0;

			return firstStep;
		}
		
		/// <summary>
		/// A regular polygon of numSides vertices at equal angles on a circle, in clockwise order
		/// on screen so that GetAngle gives 180 - 360/numSides at every vertex, scaled so that
		/// its width and height fit inside maxSize.
		/// </summary>
		public static Polygon GenerateRegularPolygon(int numSides, SizeF maxSize)
		{
			Polygon polygon = new Polygon(numSides);
			double angle;

			// The angles grow clockwise on screen (y down), starting so that the last side lies
			// flat at the bottom.
			for (int v=0 ; v<numSides ; v++)
			{
				angle = ((v + 0.5) * 360 / numSides + 90) * Math.PI / 180;
				polygon.Vertices[v].X = (float)Math.Cos(angle);
				polygon.Vertices[v].Y = (float)Math.Sin(angle);
			}

			// Scales by the smaller ratio so that both width and height fit; scaling is about the
			// origin, so position is left to AlignPolygon.
			return ScalePolygon(polygon, Math.Min(maxSize.Width / polygon.Width, maxSize.Height / polygon.Height));
		}

		/// <summary>
		/// Shifts every vertex by one offset so the smallest X and Y land on alignPoint.
		/// </summary>
		public static Polygon AlignPolygon(Polygon polygon, PointF alignPoint)
		{
			Polygon alignedPolygon = new Polygon(polygon);
			float minX = polygon.MinX;
			float minY = polygon.MinY;

			for (int i=0 ; i<polygon.Length ; i++)
			{
				alignedPolygon.Vertices[i].X += alignPoint.X - minX;
				alignedPolygon.Vertices[i].Y += alignPoint.Y - minY;
			}

			return alignedPolygon;
		}

		public static Polygon ScalePolygon(Polygon polygon, float scaleFactor)
		{
			Polygon scaledPolygon = new Polygon(polygon);

			for (int i=0 ; i<polygon.Length ; i++)
			{
				scaledPolygon.Vertices[i].X *= scaleFactor;
				scaledPolygon.Vertices[i].Y *= scaleFactor;
			}

			return scaledPolygon;
		}

		/// <summary>
		/// Vertex 0 stays put. Each later vertex is rebuilt from the previous one with the original
		/// side length and the side's direction turned by rotationAngle, so the shape turns about
		/// vertex 0.
		/// </summary>
		public static Polygon RotatePolygon(Polygon polygon, float rotationAngle)
		{
			Polygon rotatedPolygon = new Polygon(polygon);
			float angle;
			
			for (int v=0 ; v<polygon.Length-1 ; v++)
			{
				angle = GetAngle(polygon.Vertices[v], polygon.Vertices[v+1]) + rotationAngle;
				rotatedPolygon.Vertices[v+1].X = rotatedPolygon.Vertices[v].X + GetSideLength(polygon, v) * (float)Math.Cos(angle * Math.PI / 180);
				rotatedPolygon.Vertices[v+1].Y = rotatedPolygon.Vertices[v].Y + GetSideLength(polygon, v) * (float)Math.Sin(angle * Math.PI / 180);
			}

			return rotatedPolygon;
		}

		public static float GetSideLength(Polygon polygon, int side)
		{
			return Distance(polygon.Vertices[side], polygon.Vertices[(side + 1) % polygon.Length]);
		}
		
		/// <summary>
		/// Only the side's end vertex moves, along the side's direction by the length difference,
		/// e.g. 100 to 120 pushes it 20 further; the following side changes as a result.
		/// </summary>
		public static Polygon ChangeOneSideOfPolygon(Polygon polygon, int side, float newLength)
		{
			Polygon changedPolygon = new Polygon(polygon);
			int numSides = polygon.Length;
			int nextVertex = (side + 1) % numSides;
			float sideLengthDelta = newLength - GetSideLength(polygon, side);
			float curAngle = GetAngle(polygon.Vertices[side], polygon.Vertices[nextVertex]) * (float)Math.PI / 180;

			changedPolygon.Vertices[nextVertex].X += (float)(sideLengthDelta * Math.Cos(curAngle));
			changedPolygon.Vertices[nextVertex].Y += (float)(sideLengthDelta * Math.Sin(curAngle));
			
			return changedPolygon;
		}
		
		/// <summary>
		/// Swings the next vertex around this one, keeping the side length, so the interior angle
		/// becomes newAngle. The direction used is the incoming side's direction minus newAngle
		/// plus 180, e.g. incoming 0 and newAngle 90 give 90, straight down on screen.
		/// </summary>
		public static Polygon ChangeOneAngleOfPolygon(Polygon polygon, int vertex, float newAngle)
		{
			Polygon changedPolygon = new Polygon(polygon);
			int numSides = polygon.Length;
			int nextVertex = (vertex + 1) % numSides; 
			int prevVertex = (vertex - 1 + numSides) % numSides; 
			float newAngleExterior = (GetAngle(polygon.Vertices[prevVertex], polygon.Vertices[vertex]) - newAngle + 180) * (float)Math.PI / 180;
			float sideLength = GetSideLength(polygon, vertex);

			changedPolygon.Vertices[nextVertex].X = polygon.Vertices[vertex].X + (float)(sideLength * Math.Cos(newAngleExterior));
			changedPolygon.Vertices[nextVertex].Y = polygon.Vertices[vertex].Y + (float)(sideLength * Math.Sin(newAngleExterior));

			return changedPolygon;
		}

		/// <summary>
		/// Reflex angles fall outside MinimumAngle to MaximumAngle and fail too.
		/// </summary>
		public static bool CheckPolygonValidity(Polygon polygon)
		{						
			for (int i=0 ; i<polygon.Length ; i++)
				if (GetSideLength(polygon, i) < Constants.MinimumSide || GetSideLength(polygon, i) > Constants.MaximumSide ||
						GetAngle(polygon, i) < Constants.MinimumAngle || GetAngle(polygon, i) > Constants.MaximumAngle)
					return false;
			
			return true;
		}

		public static int CursorOnVertex(Polygon polygon, PointF cursorPosition)
		{						
			for (int v=0 ; v<polygon.Length ; v++)
				if (Distance(polygon.Vertices[v], cursorPosition) < Constants.RadiusAroundVertices)
					return v+1;

			return 0;		
		}
		
		public static PointF AddPointF(PointF p1, PointF p2)
		{
			return new PointF(p1.X + p2.X, p1.Y + p2.Y);
		}
		
		public static float Distance(PointF v1, PointF v2)
		{
			return (float)Math.Sqrt(Math.Pow(v1.X - v2.X, 2) + Math.Pow(v1.Y - v2.Y, 2));
		}

		/// <summary>
		/// Direction towards the previous vertex minus direction towards the next; both lie between
		/// -90 and 270, so adding 360 once brings the result into 0 to 360.
		/// </summary>
		public static float GetAngle(Polygon polygon, int vertex)
		{
			float angle = GetAngle(polygon.Vertices[vertex], polygon.Vertices[(vertex - 1 + polygon.Length) % polygon.Length]) - GetAngle(polygon.Vertices[vertex], polygon.Vertices[(vertex + 1) % polygon.Length]);
	
			return (angle + 360) % 360;
		}

		/// <summary>
		/// Direction from v1 to v2 in degrees. A rightward vector gives the arctangent and a
		/// leftward one adds 180, e.g. (0,0) to (-1,1) gives 135; vertical gives 90 or -90, and
		/// identical points give 0.
		/// </summary>
		public static float GetAngle(PointF v1, PointF v2)
		{
			if (v2.X - v1.X == 0)
				return (90 * Math.Sign(v2.Y - v1.Y));
			else
				return (float)(90-90*Math.Sign(v2.X-v1.X)  + Math.Atan((v2.Y-v1.Y) / (v2.X-v1.X)) * 180/Math.PI);
		}
    }
}
