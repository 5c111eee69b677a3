/*
 * Holds the data and row index that GridLayer.add_cell sets before it calls the empty Initialize
 * hook.
 */
using System;

[Serializable]
public class GridCell<D> : MenuMonoBehaviour
{
		public D data;
		public uint index;
		
		public GridCell ()
		{
		}
		
		public override void Initialize ()
		{
		}
}
