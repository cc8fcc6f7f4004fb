namespace Dravirix.Math
{
	/// <summary>
	/// The plane of the points p with Normal·p + D = 0.
	/// </summary>
	public struct Plane
	{
		Vector3 myNormal;
		double myD;

		public Plane(Vector3 normal, double d)
		{
			myNormal = normal;
			myD = d;
		}

		public Vector3 Normal
		{
			get { return myNormal; }
		}

		public double D
		{
			get { return myD; }
		}
	}
}
