/*
 * Holds the state and rules shared by every drawable scene item: a name, visibility, a tag, a 4x4
 * transform and a link to the collection that owns the item. The transform helpers build a matrix
 * and multiply it onto the stored one, so calls accumulate until ResetTransformations or
 * ResetScale. Drawing goes through the internal Draw, which calls each subclass's DoDraw. The
 * owning collection is attached and detached through Collection, which requires the collection's
 * membership to change first, and Name and Panel reach the panel through that link.
 */
using System;

using Dravirix.Math;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public abstract class Entity
	{

		public abstract bool IsTransparent { get; }
		
		/// <summary>
		/// New entities start visible, untransformed, unnamed and unattached; the collection link
		/// is set later through Collection.
		/// </summary>
		public Entity()
		{
			myTag = null;
			myVisibleFlag = true;
			myTransformationMatrix = Matrix4.Identity;
			myParentCollection = null;
			myName = string.Empty;
		}

		public void MoveToFront()
		{
			if (myParentCollection == null)
				return;

			myParentCollection.MoveToFront(this);
		}

		public void MoveToBack()
		{
			if (myParentCollection == null)
				return;

			myParentCollection.MoveToBack(this);
		}
		

		public string Name
		{
			get { return myName; }
			set
			{
				// The panel is told only on a real change, with both the old and new name, and
				// only if the entity belongs to a collection that has a panel.
				if (myName != value)
				{
					string oldName = myName;
					myName = value;

					if (Panel != null)
						Panel.EntityRenamed(this, oldName, value);
				}
			}
		}


		public bool Visible
		{
			get { return myVisibleFlag; }
			set { myVisibleFlag = value; }
		}

		public Matrix4 TransformationMatrix
		{
			get { return myTransformationMatrix; }
			set { myTransformationMatrix = value; }
		}

		public virtual void Rotate(double angleInDegrees, double x, double y, double z, Vector3 center)
		{
			// The rotation is placed between a translation by center and its inverse so that it
			// pivots on center rather than on the origin, and the result is multiplied onto the
			// existing transform.
			Matrix4 m = Matrix4.Identity;
			m *= Matrix4.CreateTranslation(center.X, center.Y, center.Z);
			m *= Matrix4.CreateFromAxisAngle(new Vector3(x, y, z), angleInDegrees);
			m *= Matrix4.CreateTranslation(-center.X, -center.Y, -center.Z);

			myTransformationMatrix *= m;
		}

		public virtual void Translate(double dx, double dy, double dz)
		{
			myTransformationMatrix *= Matrix4.CreateTranslation(dx, dy, dz);
		}

		public virtual void Scale(double x, double y, double z, Vector3 center)
		{
			Matrix4 m = Matrix4.Identity;
			m *= Matrix4.CreateTranslation(center.X, center.Y, center.Z);
			m *= Matrix4.CreateScale(x, y, z);
			m *= Matrix4.CreateTranslation(-center.X, -center.Y, -center.Z);

			myTransformationMatrix *= m;
		}

		public void ResetTransformations()
		{
			myTransformationMatrix = Matrix4.Identity;
		}

		/// <summary>
		/// Splits the transform into scale, rotation and translation and rebuilds it from rotation
		/// and translation only, so a transform scaled by 2 and moved by (5,0,0) becomes unscaled
		/// but keeps the same rotation and move.
		/// </summary>
		public virtual void ResetScale()
		{
			Vector3 s;
			Quaternion q;
			Vector3 t;
			myTransformationMatrix.Decompose(out s, out q, out t);

			myTransformationMatrix = Matrix4.Identity;
			myTransformationMatrix *= Matrix4.CreateFromQuaternion(q);
			myTransformationMatrix *= Matrix4.CreateTranslation(t);
		}
		

		public object Tag
		{
			get { return myTag; }
			set { myTag = value; }
		}

		internal GLControlEx Panel
		{
			get
			{
				if (Collection == null)
					return null;

				return Collection.Panel;
			}
		}

		protected abstract void DoDraw();

		protected string myName;
		protected object myTag;
		protected bool myVisibleFlag;
		protected Matrix4 myTransformationMatrix;

		internal void Draw()
		{
			DoDraw();
		}

		protected IEntityCollection myParentCollection;

		public Folder Folder
		{
			get
			{
				if (myParentCollection == null)
					return null;

				// Only folder collections have a folder; any other parent gives null.
				if (myParentCollection is FolderEntityCollection)
					return (myParentCollection as FolderEntityCollection).Folder;

				return null;
			}
		}

		public IEntityCollection Parent
		{
			get { return myParentCollection; }
		}

		internal IEntityCollection Collection
		{
			get { return myParentCollection; }
			set
			{
				if (myParentCollection == null)
				{
					if (value.Contains(this))
					{
						myParentCollection = value;
					}
					else
					{
						throw new Exception("The item must belong to the collection before its parent is set");
					}
				}
				else
				{
					if (value == null)
					{
						if (!myParentCollection.Contains(this))
						{
							myParentCollection = null;
						}
						else
						{
							throw new Exception("The item must have been removed from the collection before its parent is set to null");
						}
					}
					else
					{
						throw new Exception("Can not change the collection that an item belongs to once it has been set. Remove the item from the collection and then add it to the destination collection");
					}
				}
			}
		}
	}
}
