/*
 * Holds the tiles of one Map as a flat list laid out as a grid, with the row and column counts
 * fixed when GenerateMapTiles creates it. Only code in the assembly can add, remove or clear
 * tiles. Other code can read tiles by grid position, search for them or enumerate them in
 * insertion order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dravirix.Maps
{
	public class MapTileCollection : IEnumerable<MapTile>
	{
		private Map myMap;
		private List<MapTile> myItems;

		private int myRows;
		private int myColumns;

		#region -= constructors =-

		internal MapTileCollection(Map map, int rows, int columns)
		{
			this.myMap = map;
			this.myItems = new List<MapTile>();

			this.myRows = rows;
			this.myColumns = columns;
		}

		#endregion
		#region -= properties =-

		public Map Map
		{
			get { return myMap; }
		}

		public int Count
		{
			get { return myItems.Count; }
		}

		public int Rows
		{
			get { return myRows; }
		}

		public int Columns
		{
			get { return myColumns; }
		}

		#endregion
		#region -= interface operators =-

		public MapTile this[int row, int col]
		{
			get
			{
				// Row-major lookup, so the list must be filled row by row: with 4 columns, row 1
				// column 2 is item 6. Only the list's own range is checked, so a column past the
				// grid reads from the next row.
				return myItems[(myColumns * row) + col];
			}
		}

		#endregion
		#region -= interface methods =-

		public bool Contains(MapTile item)
		{
			return myItems.Contains(item);
		}

		#endregion
		#region -= iEnumerable members =-

		#region IEnumerable<MapTile> Members

		public IEnumerator<MapTile> GetEnumerator()
		{
			foreach (MapTile item in myItems)
				yield return item;
		}

		#endregion
		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach (MapTile item in myItems)
				yield return item;
		}

		#endregion

		#endregion

		#region -= internal methods =-

		public int IndexOf(MapTile item)
		{
			return myItems.IndexOf(item);
		}

		public MapTile[] ToArray()
		{
			return myItems.ToArray();
		}

		#endregion

		#region -= internal/private =-

		internal void Add(MapTile item)
		{
			if (item == null)
			{
				throw (new System.ArgumentNullException("item", "Can not add a null value to the collection"));
			}

			myItems.Add(item);
		}

		internal void Clear()
		{
			// Resets the grid counts too, so Rows and Columns stay consistent with an empty list.
			myItems.Clear();
			this.myRows = 0;
			this.myColumns = 0;
		}

		internal bool Remove(MapTile item)
		{
			if (item == null)
			{
				throw (new System.ArgumentNullException("item", "Can not remove a null value from the collection"));
			}
			return myItems.Remove(item);
		}

		#endregion
	}
}
