using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravirix.Windows.Forms
{
	/// <summary>
	/// A borderless start-up screen showing the product name and a version label. It is shown and painted
	/// on the caller's thread, so it stays drawn while the caller blocks that thread.
	/// </summary>
	public class SplashForm : Form
	{
		private static SplashForm mySplash;

		private SplashForm(string version)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new Size(420, 220);
			BackColor = Color.White;

			Label title = new Label();
			title.Text = Application.ProductName;
			title.Font = new Font(FontFamily.GenericSansSerif, 24F, FontStyle.Bold);
			title.TextAlign = ContentAlignment.MiddleCenter;
			title.Dock = DockStyle.Fill;

			Label versionLabel = new Label();
			versionLabel.Text = version;
			versionLabel.Font = new Font(FontFamily.GenericSansSerif, 12F);
			versionLabel.TextAlign = ContentAlignment.MiddleCenter;
			versionLabel.Dock = DockStyle.Bottom;
			versionLabel.Height = 50;

			Controls.Add(title);
			Controls.Add(versionLabel);
		}

		/// <summary>
		/// Shows the splash screen with the given version label and paints it at once.
		/// </summary>
		public static void ShowSplash(string version)
		{
			mySplash = new SplashForm(version);
			mySplash.Show();
			mySplash.Refresh();
			Application.DoEvents();
		}

		/// <summary>
		/// Closes the splash screen if one is showing.
		/// </summary>
		public static void CloseSplash()
		{
			if (mySplash != null)
			{
				mySplash.Close();
				mySplash.Dispose();
				mySplash = null;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(Pens.SteelBlue, 0, 0, Width - 1, Height - 1);
		}
	}
}
