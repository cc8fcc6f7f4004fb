using System;
using System.Drawing;
using System.Windows.Forms;
using Dravirix.Engineering.Earthing;
using Dravirix.Math;
using Dravirix.OpenGL.Windows.Forms;
using Dravirix.OpenGL.Windows.Forms.Entities;

namespace DravirixExample
{
	/// <summary>
	/// A window showing the example earth grid as line entities in a GL view, with the grid's name
	/// as a label. Middle drag rotates, the wheel zooms, Ctrl and middle drag pans; a left click
	/// picks the segment under the cursor.
	/// </summary>
	public static class GridViewExample
	{
		/// <summary>
		/// Builds the view of the example grid and runs the window until it is closed.
		/// </summary>
		public static int Run(string[] args)
		{
			Application.Run(CreateForm(EarthingExample.BuildGrid()));
			return 0;
		}

		/// <summary>
		/// The window: the GL view with one line per segment (mesh yellow, stakes cyan) and a
		/// status line naming the picked segment.
		/// </summary>
		public static Form CreateForm(EarthGrid grid)
		{
			Form form = new Form();
			form.Text = "Dravirix example: " + grid.Name;
			form.ClientSize = new Size(800, 600);

			System.Windows.Forms.Label status = new System.Windows.Forms.Label();
			status.Dock = DockStyle.Bottom;
			status.Text = "Click a segment to pick it.";

			GLControlEx view = new GLControlEx();
			view.Dock = DockStyle.Fill;
			view.Camera.Target = new Vector3(5, 5, 1.5);
			view.Camera.Location = new Vector3(-8, -14, 22);
			view.RotateSettings.MouseRotationCenterType = RotationCenterType.Point;
			view.RotateSettings.MouseRotationCenter = view.Camera.Target;

			foreach (SegmentGroup group in grid.SegmentGroups)
			{
				Color colour = group.GroupType == SegmentGroupType.Stake ? Color.Cyan : Color.Yellow;
				foreach (Segment segment in group.Segments)
				{
					Line line = new Line(new Vector3(segment.Start.X, segment.Start.Y, segment.Start.Z), new Vector3(segment.End.X, segment.End.Y, segment.End.Z), colour, 3);
					line.Tag = segment;
					view.Entities.Add(line);
				}
			}

			Dravirix.OpenGL.Windows.Forms.Entities.Label name = new Dravirix.OpenGL.Windows.Forms.Entities.Label(new Vector3(5, -1.5, 0.5), grid.Name);
			name.TextColour = Color.White;
			name.Font = new Font(FontFamily.GenericSansSerif, 24);
			view.Entities.Add(name);

			view.MouseClick += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Left)
					status.Text = Pick(view, e.Location);
			};

			form.Controls.Add(view);
			form.Controls.Add(status);
			return form;
		}

		/// <summary>
		/// Picks the segment line under the point, marks it red and describes it.
		/// </summary>
		public static string Pick(GLControlEx view, Point point)
		{
			foreach (HitResult hit in view.SelectEntities(point))
			{
				Line line = view.Entities[(int)hit.Name] as Line;
				if (line == null)
					continue;

				foreach (Entity entity in view.Entities)
				{
					if (entity is Line)
						((Line)entity).Colour = ((Segment)entity.Tag).SegmentGroup.GroupType == SegmentGroupType.Stake ? Color.Cyan : Color.Yellow;
				}
				line.Colour = Color.Red;
				view.Invalidate();

				Segment segment = (Segment)line.Tag;
				return string.Format("Picked segment {0} of '{1}': ({2:0.##}, {3:0.##}, {4:0.##}) to ({5:0.##}, {6:0.##}, {7:0.##})", segment.SegmentNumber, segment.SegmentGroup.Name,
					segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
			}
			return "No segment under the cursor.";
		}
	}
}
