/*
 * One step of a pattern: a polygon and a link to the next step, forming the chain GeneratePattern
 * builds; the polygon constructor stores a copy.
 */
namespace PolyGo
{
	public class Pattern
    {
		private Polygon polygon;
		private Pattern nextStep;

		public Pattern(int numSides)
		{
			polygon = new Polygon(numSides);
		}

		public Pattern(Polygon polygon)
		{
			this.polygon = new Polygon(polygon);
		}

		public Polygon Polygon
		{
			get { return polygon; }
			set { polygon = value; }
		}

		public Pattern NextStep
		{
			get { return nextStep; }
			set { nextStep = value; }
		}

    }
}
