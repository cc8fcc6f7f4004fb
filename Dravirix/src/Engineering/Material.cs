/*
 * Defines a value type that pairs an optional name with a conductivity figure, and provides a
 * fixed set of named metals plus an Empty value. Named instances come only from the static fields,
 * because the two-argument constructor is private. FromConductivity and the implicit conversion
 * from double both give unnamed values. Two materials are equal only when both name and
 * conductivity match exactly.
 */
using System;


namespace Dravirix.Engineering
{
	/// <summary>
	/// Summary description for Material.
	/// </summary>
	public struct Material
	{
		public static readonly Material Aluminium = new Material("Aluminium", 37665000);
		public static readonly Material Chromium = new Material("Chromium", 7692300);
		public static readonly Material Copper = new Material("Copper", 59773000);
		public static readonly Material Gold = new Material("Gold", 42553000);
		public static readonly Material Iron = new Material("Iron", 10310000);
		public static readonly Material Lead = new Material("Lead", 4854400);
		public static readonly Material Magnesium = new Material("Magnesium", 22472000);
		public static readonly Material Manganese = new Material("Manganese", 540500);
		public static readonly Material Nickel = new Material("Nickel", 14600000);
		public static readonly Material Platinum = new Material("Platinum", 9524000);
		public static readonly Material Silver = new Material("Silver", 62890000);
		public static readonly Material Steel = new Material("Steel", 5550000);
		public static readonly Material Tin = new Material("Tin", 9091000);
		public static readonly Material Titanium = new Material("Titanium", 2326000);
		public static readonly Material WhiteTin = new Material("WhiteTin", 9091000);
		public static readonly Material Zinc = new Material("Zinc", 16892000);
		/// <summary>
		/// This is the default struct value, with a null name and zero conductivity, and it is what
		/// IsEmpty compares against.
		/// </summary>
		public static readonly new Material Empty = new Material();

		private double myConductivity;
		private string myName;

		private Material(string name, double conductivity)
		{
			myName = name;
			myConductivity = conductivity;
		}

		#region Constructors

		/// <summary>
		/// Gives a material with a null name, so IsNamedMaterial is false. FromConductivity(0)
		/// equals Empty and reports IsEmpty.
		/// </summary>
		public static Material FromConductivity(double conductivity)
		{
			return new Material(null, conductivity);
		}

		public static implicit operator Material(double conductivity)
		{
			return new Material(null, conductivity);
		}

		#endregion

		public bool IsEmpty
		{
			get { return this == Material.Empty; }
		}

		public bool IsNamedMaterial
		{
			// Null and empty names both count as unnamed, so only the static presets report true.
			get { return (!String.IsNullOrEmpty(myName)); }
		}

		#region Properties

		public string Name
		{
			get { return myName; }
		}

		public double Conductivity
		{
			get { return myConductivity; }
		}

		#endregion

		#region Equality Override

		public static bool operator ==(Material x, Material y)
		{
			return x.Equals(y);
		}

		public static bool operator !=(Material x, Material y)
		{
			return !x.Equals(y);
		}

		public override bool Equals(object obj)
		{
			if (obj.GetType() != typeof(Material)) 
				return false;

			Material other = (Material) obj;
			// Tin and WhiteTin share a conductivity but differ by name, so they compare unequal.
			// Names are compared by string value and conductivities by exact double equality.
			if ((myName == other.myName) && (myConductivity == other.myConductivity)) return true;
			return false;
		}

		#endregion
	}
}
