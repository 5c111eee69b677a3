/*
 * Builds a row of cells from cellPrefab and finds them by index or by data. add_cell copies the
 * prefab under cell_layer and records data and index on its GridCell<D>. It then stores the
 * GameObject in cells and calls the setup_cell hook, then Initialize. The prefab's C component
 * must also be a GridCell<D>, because add_cell casts one to the other.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class GridLayer<C,D> : MenuMonoBehaviour
{
		public GameObject cellPrefab;
		protected GameObject cell_layer;
		protected List cells;
		
		public GridLayer ()
		{
			cells = new List ();
		}
		
		public Int32 numCells {
						get { return ((System.Collections.ICollection)cells).Count; }
		}
		
		public C cellAt (int index)
		{
			return cell_at (index);
		}
		
		public int indexOf (D data)
		{
			return index_of (cell_of (data));
		}
		
		public virtual float cell_offset {
						get { return 0; }
		}
		
		public virtual float cell_gap {
						get { return 0; }
		}
		
		public virtual void setup_cell (C cell, D data)
		{
		}
		
		public GridCell<D> as_component (UnityEngine.GameObject cell)
		{
			return cell.GetComponent (typeof(GridCell<D>)) as GridCell<D>;
		}
		
		public int index_of (C cell)
		{
			Int32 count = ((System.Collections.ICollection)this.cells).Count;
			for (Int32 i = 0; i < count; i++) {
				object obj = this.cells [i];
				if (!(obj is UnityEngine.GameObject)) {
					// cells is an untyped Boo list, so each entry is coerced to GameObject before
					// its component is read.
					obj = RuntimeServices.Coerce (obj, typeof(UnityEngine.GameObject));
				}
				GridCell<D> component = as_component ((UnityEngine.GameObject)obj);
				if (RuntimeServices.EqualityOperator (component, cell)) {
					return i;
				}
			}
			// No stored cell matches.
			return -1;
		}
		
		public virtual Vector3 cell_position_of (int index)
		{
			// With the base offset and gap of 0, every cell sits at the origin. For example, an
			// offset of 10 and a gap of 50 put index 3 at x = 10 + 50 * 3 = 160.
			return new Vector3 (cell_offset + cell_gap * index, 0, 0);
		}

		public C cell_at (int index)
		{
			return (C)(object)((UnityEngine.GameObject)cells [index]).GetComponent (typeof(C));
		}
		
		public C cell_of (D data)
		{
			// The first cell holding this data, or null.
			foreach (UnityEngine.GameObject o in cells) {
				if (RuntimeServices.EqualityOperator (as_component (o).data, data)) {
					return (C)(object)o.GetComponent (typeof(C));
				}
			}
			return default(C);
		}
		
		/// <summary>
		/// Puts a cell for data at the end of the row: a copy of cellPrefab under cell_layer, at
		/// cell_position_of its index, set up and initialized.
		/// </summary>
		public void add_cell (D data)
		{
			int index = ((System.Collections.ICollection)cells).Count;
			UnityEngine.GameObject o = add_child (cellPrefab, cell_layer.transform);
			o.transform.localPosition = cell_position_of (index);
			C cell = (C)(object)o.GetComponent (typeof(C));
			GridCell<D> grid_cell = (GridCell<D>)(object)cell;
			grid_cell.data = data;
			grid_cell.index = (uint)index;
			// The cell is added before setup_cell runs, so numCells already counts it while it is
			// set up.
			cells.Add (o);
			setup_cell (cell, data);
			grid_cell.Initialize ();
		}
}
