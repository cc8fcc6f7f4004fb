namespace Dravirix.Math
{
	/// <summary>
	/// A half line from Position along Direction.
	/// </summary>
	public struct Ray
	{
		Vector3 myPosition;
		Vector3 myDirection;

		public Ray(Vector3 position, Vector3 direction)
		{
			myPosition = position;
			myDirection = direction;
		}

		public Vector3 Position
		{
			get { return myPosition; }
		}

		public Vector3 Direction
		{
			get { return myDirection; }
		}

		/// <summary>
		/// The distance along the ray, in multiples of Direction, at which it meets the plane;
		/// null when the ray runs parallel to the plane or the plane lies behind the position.
		/// </summary>
		public double? Intersects(Plane plane)
		{
			double along = Vector3.Dot(plane.Normal, myDirection);
			if (along == 0)
				return null;
			double distance = -(Vector3.Dot(plane.Normal, myPosition) + plane.D) / along;
			if (distance < 0)
				return null;
			return distance;
		}
	}
}
