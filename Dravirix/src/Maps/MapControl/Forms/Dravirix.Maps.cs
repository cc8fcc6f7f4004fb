/*
 * Holds shared map marker bitmaps and an event-argument type that carries a cancel flag. MapImage
 * exposes pushpins in seven colours, each in large, large-dot, small, small-dot and small-3D
 * forms, plus a few single icons and five cluster images, all read from the assembly's resources
 * into static readonly fields. MapViewCancelEventArgs carries one Cancel flag that starts false
 * and can be set by whoever holds the instance.
 */
namespace Dravirix.Maps.MapControl.Forms
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Drawing.Imaging;

	/// <summary>
	/// The static initializer fills every field once, at the latest when a field is first read.
	/// After that, each field hands the same Bitmap object to every caller, so a caller that
	/// disposes it or draws onto it changes it for all other users.
	/// </summary>
	public static class MapImage
	{
		////
		//// Pushpins 
		////

		public static readonly Bitmap LargeRed = Dravirix.Properties.Resources.PinLargeRed;
		/// <summary>
		/// Each colour block keeps the order Large, LargeDot, Small, SmallDot, Small3D, so adding a
		/// colour means adding all five fields with matching resources.
		/// </summary>
		public static readonly Bitmap LargeRedDot = Dravirix.Properties.Resources.PinLargeRedDot;
		public static readonly Bitmap SmallRed = Dravirix.Properties.Resources.PinSmallRed;
		public static readonly Bitmap SmallRedDot = Dravirix.Properties.Resources.PinSmallRedDot;
		public static readonly Bitmap SmallRed3D = Dravirix.Properties.Resources.PinSmallRed3D;

		public static readonly Bitmap LargeBlue = Dravirix.Properties.Resources.PinLargeBlue;
		public static readonly Bitmap LargeBlueDot = Dravirix.Properties.Resources.PinLargeBlueDot;
		public static readonly Bitmap SmallBlue = Dravirix.Properties.Resources.PinSmallBlue;
		public static readonly Bitmap SmallBlueDot = Dravirix.Properties.Resources.PinSmallBlueDot;
		public static readonly Bitmap SmallBlue3D = Dravirix.Properties.Resources.PinSmallBlue3D;

		public static readonly Bitmap LargeGreen = Dravirix.Properties.Resources.PinLargeGreen;
		public static readonly Bitmap LargeGreenDot = Dravirix.Properties.Resources.PinLargeGreenDot;
		public static readonly Bitmap SmallGreen = Dravirix.Properties.Resources.PinSmallGreen;
		public static readonly Bitmap SmallGreenDot = Dravirix.Properties.Resources.PinSmallGreenDot;
		public static readonly Bitmap SmallGreen3D = Dravirix.Properties.Resources.PinSmallGreen3D;

		public static readonly Bitmap LargeLightBlue = Dravirix.Properties.Resources.PinLargeLightBlue;
		public static readonly Bitmap LargeLightBlueDot = Dravirix.Properties.Resources.PinLargeLightBlueDot;
		public static readonly Bitmap SmallLightBlue = Dravirix.Properties.Resources.PinSmallLightBlue;
		public static readonly Bitmap SmallLightBlueDot = Dravirix.Properties.Resources.PinSmallLightBlueDot;
		public static readonly Bitmap SmallLightBlue3D = Dravirix.Properties.Resources.PinSmallLightBlue3D;

		public static readonly Bitmap LargePink = Dravirix.Properties.Resources.PinLargePink;
		public static readonly Bitmap LargePinkDot = Dravirix.Properties.Resources.PinLargePinkDot;
		public static readonly Bitmap SmallPink = Dravirix.Properties.Resources.PinSmallPink;
		public static readonly Bitmap SmallPinkDot = Dravirix.Properties.Resources.PinSmallPinkDot;
		public static readonly Bitmap SmallPink3D = Dravirix.Properties.Resources.PinSmallPink3D;

		public static readonly Bitmap LargePurple = Dravirix.Properties.Resources.PinLargePurple;
		public static readonly Bitmap LargePurpleDot = Dravirix.Properties.Resources.PinLargePurpleDot;
		public static readonly Bitmap SmallPurple = Dravirix.Properties.Resources.PinSmallPurple;
		public static readonly Bitmap SmallPurpleDot = Dravirix.Properties.Resources.PinSmallPurpleDot;
		public static readonly Bitmap SmallPurple3D = Dravirix.Properties.Resources.PinSmallPurple3D;

		public static readonly Bitmap LargeYellow = Dravirix.Properties.Resources.PinLargeYellow;
		public static readonly Bitmap LargeYellowDot = Dravirix.Properties.Resources.PinLargeYellowDot;
		public static readonly Bitmap SmallYellow = Dravirix.Properties.Resources.PinSmallYellow;
		public static readonly Bitmap SmallYellowDot = Dravirix.Properties.Resources.PinSmallYellowDot;
		public static readonly Bitmap SmallYellow3D = Dravirix.Properties.Resources.PinSmallYellow3D;

		////
		//// Thunderbolts 
		//// 

		public static readonly Bitmap Thunder = Dravirix.Properties.Resources.PinThunder;

		////
		//// Exclamation 
		//// 

		public static readonly Bitmap Exclamation = Dravirix.Properties.Resources.PinExclamation;

		////
		//// Arrows
		//// 
		
		public static readonly Bitmap ArrowDown = Dravirix.Properties.Resources.PinArrowDown;

		////
		//// Objects
		////

		public static readonly Bitmap PowerPole = Dravirix.Properties.Resources.PinPowerPole;
		/// <summary>
		/// Object icons are single images with no size or dot variants, unlike the coloured
		/// pushpins.
		/// </summary>
		public static readonly Bitmap PowerPlant = Dravirix.Properties.Resources.PinPowerPlant;
		public static readonly Bitmap PowerSubstation = Dravirix.Properties.Resources.PinPowerSubstation;

		////
		////	Cluster Icons	////
		////

		public static readonly Bitmap ClusterLevel1 = Dravirix.Properties.Resources.ClusterLevel1;
		/// <summary>
		/// Only levels 1 to 5 exist here, so any level number outside that range has no matching
		/// image in this class.
		/// </summary>
		public static readonly Bitmap ClusterLevel2 = Dravirix.Properties.Resources.ClusterLevel2;
		public static readonly Bitmap ClusterLevel3 = Dravirix.Properties.Resources.ClusterLevel3;
		public static readonly Bitmap ClusterLevel4 = Dravirix.Properties.Resources.ClusterLevel4;
		public static readonly Bitmap ClusterLevel5 = Dravirix.Properties.Resources.ClusterLevel5;

	}

	/// <summary>
	/// Event data whose one extra member is a writable Cancel flag.
	/// </summary>
	public class MapViewCancelEventArgs : System.EventArgs
	{
		bool myCancelFlag;

		/// <summary>
		/// The constructor is internal, so only code in this assembly can create instances and
		/// other code only receives them.
		/// </summary>
		internal MapViewCancelEventArgs()
			: base()
		{
			// Set explicitly, though it matches the default value of a bool, so a handler that
			// never touches Cancel leaves it false.
			myCancelFlag = false;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the event should be canceled.
		/// </summary>
		public bool Cancel
		{
			// Plain accessors with no guard, so if several handlers set the flag, the last write
			// wins; a later handler can turn true back to false.
			get { return myCancelFlag; }
			set { myCancelFlag = value; }
		}
	}
}
