using System;
using System.Drawing;

namespace PolyGo
{
	/// <summary>
	/// An array of Points representing the vertices of a polygon.
	/// </summary>
	[Serializable]
	public class Polygon
	{
		/// <summary>
		/// Creates an array to represent the polygon's points
		/// ^
		/// |
		/// numSides = the number of points in the polyon
		/// </summary>
		/// <param>An integer representing the number of points needed to make the polygon</param>
		/// <returns>Nothing</returns>
		public Polygon(int numSides)
		{
			// Every vertex starts at (0,0) until it is set, so the bounds measure from the origin
			// until then.
			vertices = new PointF[numSides];
		}
		/// <summary>
		/// Creates a polygon by manipulating the given array of PointF objects
		/// </summary>
		/// <param>An array of points representing a polygons vertices</param>
		/// <returns>Nothing</returns>
		public Polygon(PointF[] vertices)
		{
			// PointF is a struct, so copying each element leaves the caller free to change its own
			// array without changing this polygon.
			this.vertices = new PointF[vertices.Length];

			for(int i = 0;i < vertices.Length;++i)
				this.vertices[i] = vertices[i];
		}
		/// <summary>
		/// Copy constructor that creates a deep copy of the polygon as the one passed in.
		/// </summary>
		/// <param>The polygon to be copied</param>
		/// <returns>Nothing</returns>
		public Polygon(Polygon srcPolygon)
		{
			vertices = new PointF[srcPolygon.Vertices.Length];

			for(int i = 0;i < vertices.Length;++i)
				vertices[i] = srcPolygon.Vertices[i];
		}
		/// <summary>
		/// Getter and Setter for the PointF Array
		/// </summary>
		public PointF[] Vertices
		{
			// Returns the live array, not a copy, so edits through it change this polygon. The
			// copy constructors are the way to get an independent set of points.
			get { return vertices; }
			// The array is stored as given, so null is allowed here and every member that reads
			// vertices will throw until a real array is set.
			set	{ vertices = value;}
		}
		/// <summary>
		/// Calculates the smallest x value for this polygon.
		/// </summary>
		public float MinX
		{
			get
			{
				// An empty array throws IndexOutOfRangeException here. MinX, MaxX, MinY and MaxY
				// all need at least one vertex.
				float minX = vertices[0].X; //Initializes the value to vertex[0]'s x value;

				for(int i = 0;i < vertices.Length;++i)
				{
					if(vertices[i].X < minX)
						minX = vertices[i].X;
				}

				return minX;
			}
		}
		/// <summary>
		/// Calculates the biggest x value for this polygon.
		/// </summary>
		public float MaxX
		{
			get
			{
				float maxX = vertices[0].X; //Initializes the value to vertex[0]'s x value;

				for(int i = 0;i < vertices.Length;++i)
				{
					if(vertices[i].X > maxX)
						maxX = vertices[i].X;
				}

				return maxX;
			}
		}
		/// <summary>
		/// Calculates the smallest y value for this polygon.
		/// </summary>
		public float MinY
		{
			get
			{
				float minY = vertices[0].Y; //Initializes the value to vertex[0]'s y value;

				for(int i = 0;i < vertices.Length;++i)
				{
					if(vertices[i].Y < minY)
						minY = vertices[i].Y;
				}

				return minY;
			}
		}
		/// <summary>
		/// Calculates the biggest y value for this polygon.
		/// </summary>
		public float MaxY
		{
			get
			{
				float maxY = vertices[0].Y;

				for(int i = 0;i < vertices.Length;++i)
				{
					if(vertices[i].Y > maxY)
						maxY = vertices[i].Y;
				}

				return maxY;
			}
		}
		/// <summary>
		/// Calculates the width of the polygon
		/// </summary>
		public float Width
		{
			// Each call walks the vertex array twice. For points (1,2), (4,0) and (3,5) the width
			// is 4 - 1 = 3.
			get { return (MaxX - MinX);}
		}
		/// <summary>
		/// Calculates the height of the polygon
		/// </summary>
		public float Height
		{
			// For the same points the height is 5 - 0 = 5.
			get { return (MaxY - MinY);}
		}
		/// <summary>
		/// Getter for the length of the polygon's PointF array
		/// </summary>
		public int Length
		{
			get { return vertices.Length; }
		}
		/// <summary>
		/// A reference to the array of Points representing a polygon's vertices
		/// </summary>
		private PointF[] vertices;
	}
}
