/*
 * Pairs the polygon and its drawing scheme as the single object a pattern file stores.
 */
using System;

namespace PolyGo
{
	[Serializable]
	public class SerializableStruct
	{
		public Polygon polygon;
		public DrawingScheme drawingScheme;

		public SerializableStruct(Polygon polygon, DrawingScheme drawingScheme)
		{
			this.polygon = polygon;
			this.drawingScheme = drawingScheme;
		}
	}
}
