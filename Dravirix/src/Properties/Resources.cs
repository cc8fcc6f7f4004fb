/*
 * Builds the map pin and cluster bitmaps on demand by drawing them with GDI+. Every property
 * passes a pixel size, a colour and a dot flag to Placeholder. Small pins are 16 pixels, large
 * pins and the symbol pins are 32, and cluster markers are 40. Nothing is cached, so the caller
 * owns each returned bitmap and must dispose it.
 */
namespace Dravirix.Properties
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// The pushpin and cluster images the map images read. The original artwork is not in the
	/// tree, so each image is a plain placeholder drawn here: a disc in the pin's colour, with a
	/// white centre for the dot variants. Every read gives a new bitmap.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Large pins are 32 by 32. The Dot variant of each colour differs only by the white
		/// centre.
		/// </summary>
		internal static Bitmap PinLargeRed
		{
			get { return Placeholder(32, Color.Red, false); }
		}

		internal static Bitmap PinLargeRedDot
		{
			get { return Placeholder(32, Color.Red, true); }
		}

		internal static Bitmap PinSmallRed
		{
			get { return Placeholder(16, Color.Red, false); }
		}

		internal static Bitmap PinSmallRedDot
		{
			get { return Placeholder(16, Color.Red, true); }
		}

		/// <summary>
		/// Every 3D variant draws exactly the same 16-pixel plain disc as the small pin of its
		/// colour.
		/// </summary>
		internal static Bitmap PinSmallRed3D
		{
			get { return Placeholder(16, Color.Red, false); }
		}

		internal static Bitmap PinLargeBlue
		{
			get { return Placeholder(32, Color.Blue, false); }
		}

		internal static Bitmap PinLargeBlueDot
		{
			get { return Placeholder(32, Color.Blue, true); }
		}

		internal static Bitmap PinSmallBlue
		{
			get { return Placeholder(16, Color.Blue, false); }
		}

		internal static Bitmap PinSmallBlueDot
		{
			get { return Placeholder(16, Color.Blue, true); }
		}

		internal static Bitmap PinSmallBlue3D
		{
			get { return Placeholder(16, Color.Blue, false); }
		}

		internal static Bitmap PinLargeGreen
		{
			get { return Placeholder(32, Color.Green, false); }
		}

		internal static Bitmap PinLargeGreenDot
		{
			get { return Placeholder(32, Color.Green, true); }
		}

		internal static Bitmap PinSmallGreen
		{
			get { return Placeholder(16, Color.Green, false); }
		}

		internal static Bitmap PinSmallGreenDot
		{
			get { return Placeholder(16, Color.Green, true); }
		}

		internal static Bitmap PinSmallGreen3D
		{
			get { return Placeholder(16, Color.Green, false); }
		}

		internal static Bitmap PinLargeLightBlue
		{
			get { return Placeholder(32, Color.LightBlue, false); }
		}

		internal static Bitmap PinLargeLightBlueDot
		{
			get { return Placeholder(32, Color.LightBlue, true); }
		}

		internal static Bitmap PinSmallLightBlue
		{
			get { return Placeholder(16, Color.LightBlue, false); }
		}

		internal static Bitmap PinSmallLightBlueDot
		{
			get { return Placeholder(16, Color.LightBlue, true); }
		}

		internal static Bitmap PinSmallLightBlue3D
		{
			get { return Placeholder(16, Color.LightBlue, false); }
		}

		internal static Bitmap PinLargePink
		{
			get { return Placeholder(32, Color.HotPink, false); }
		}

		internal static Bitmap PinLargePinkDot
		{
			get { return Placeholder(32, Color.HotPink, true); }
		}

		internal static Bitmap PinSmallPink
		{
			get { return Placeholder(16, Color.HotPink, false); }
		}

		internal static Bitmap PinSmallPinkDot
		{
			get { return Placeholder(16, Color.HotPink, true); }
		}

		internal static Bitmap PinSmallPink3D
		{
			get { return Placeholder(16, Color.HotPink, false); }
		}

		internal static Bitmap PinLargePurple
		{
			get { return Placeholder(32, Color.Purple, false); }
		}

		internal static Bitmap PinLargePurpleDot
		{
			get { return Placeholder(32, Color.Purple, true); }
		}

		internal static Bitmap PinSmallPurple
		{
			get { return Placeholder(16, Color.Purple, false); }
		}

		internal static Bitmap PinSmallPurpleDot
		{
			get { return Placeholder(16, Color.Purple, true); }
		}

		internal static Bitmap PinSmallPurple3D
		{
			get { return Placeholder(16, Color.Purple, false); }
		}

		/// <summary>
		/// The yellow pins are drawn in Gold.
		/// </summary>
		internal static Bitmap PinLargeYellow
		{
			get { return Placeholder(32, Color.Gold, false); }
		}

		internal static Bitmap PinLargeYellowDot
		{
			get { return Placeholder(32, Color.Gold, true); }
		}

		internal static Bitmap PinSmallYellow
		{
			get { return Placeholder(16, Color.Gold, false); }
		}

		internal static Bitmap PinSmallYellowDot
		{
			get { return Placeholder(16, Color.Gold, true); }
		}

		internal static Bitmap PinSmallYellow3D
		{
			get { return Placeholder(16, Color.Gold, false); }
		}

		/// <summary>
		/// The symbol pins are all 32-pixel dotted discs that differ only in colour. PinThunder
		/// shares Orange with ClusterLevel3, but the size and the dot tell them apart.
		/// </summary>
		internal static Bitmap PinThunder
		{
			get { return Placeholder(32, Color.Orange, true); }
		}

		internal static Bitmap PinExclamation
		{
			get { return Placeholder(32, Color.OrangeRed, true); }
		}

		internal static Bitmap PinArrowDown
		{
			get { return Placeholder(32, Color.SteelBlue, true); }
		}

		internal static Bitmap PinPowerPole
		{
			get { return Placeholder(32, Color.SaddleBrown, true); }
		}

		internal static Bitmap PinPowerPlant
		{
			get { return Placeholder(32, Color.DimGray, true); }
		}

		internal static Bitmap PinPowerSubstation
		{
			get { return Placeholder(32, Color.DarkSlateGray, true); }
		}

		/// <summary>
		/// Cluster levels 1 to 5 are 40-pixel discs with no dot, and their colour rises from
		/// LightGreen through Yellow, Orange and OrangeRed to Red.
		/// </summary>
		internal static Bitmap ClusterLevel1
		{
			get { return Placeholder(40, Color.LightGreen, false); }
		}

		internal static Bitmap ClusterLevel2
		{
			get { return Placeholder(40, Color.Yellow, false); }
		}

		internal static Bitmap ClusterLevel3
		{
			get { return Placeholder(40, Color.Orange, false); }
		}

		internal static Bitmap ClusterLevel4
		{
			get { return Placeholder(40, Color.OrangeRed, false); }
		}

		internal static Bitmap ClusterLevel5
		{
			get { return Placeholder(40, Color.Red, false); }
		}
		/// <summary>
		/// Draws a square transparent bitmap holding a disc of the colour, optionally with a white
		/// centre dot.
		/// </summary>
		private static Bitmap Placeholder(int size, Color colour, bool dot)
		{
			// The bitmap uses 32-bit ARGB pixels, so the corners outside the disc keep an alpha of
			// zero.
			var result = new Bitmap(size, size);

			// The Graphics and the brush are disposed here. The bitmap is not, because it is
			// returned.
			using (var graphics = Graphics.FromImage(result))
			using (var brush = new SolidBrush(colour))
			{
				// Antialiasing blends the disc edge into the see-through corners instead of
				// leaving a stepped outline.
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// The disc starts at 1 and is size - 3 wide, so for size 32 it covers x from 1 to
				// 30. The 1-pixel outline, centred on that edge, still falls inside the bitmap.
				graphics.FillEllipse(brush, 1, 1, size - 3, size - 3);
				// Pens.Black and Brushes.White are shared system objects and must not be disposed.
				graphics.DrawEllipse(Pens.Black, 1, 1, size - 3, size - 3);

				if (dot)
				{
					// size / 3 is integer division. For 32, the dot is 10 wide at 10,10 with its
					// centre at 15. For 16, it is 5 wide at 5,5 with its centre at 7.5, which
					// matches the disc centre.
					graphics.FillEllipse(Brushes.White, size / 3, size / 3, size / 3, size / 3);
				}
			}

			return result;
		}
	}
}
