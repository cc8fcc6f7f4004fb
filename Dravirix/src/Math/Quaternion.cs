namespace Dravirix.Math
{
	/// <summary>
	/// A rotation quaternion x·i + y·j + z·k + w. It need not be normalised; Matrix4.CreateFromQuaternion
	/// scales it to unit length and treats an all-zero quaternion as no rotation.
	/// </summary>
	public struct Quaternion
	{
		double myX;
		double myY;
		double myZ;
		double myW;

		public Quaternion(double x, double y, double z, double w)
		{
			myX = x;
			myY = y;
			myZ = z;
			myW = w;
		}

		public double X
		{
			get { return myX; }
		}

		public double Y
		{
			get { return myY; }
		}

		public double Z
		{
			get { return myZ; }
		}

		public double W
		{
			get { return myW; }
		}
	}
}
