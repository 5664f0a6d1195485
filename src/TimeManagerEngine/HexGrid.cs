/*
 * A singleton that builds a background layer and a ground layer of hex cells from loaded cell
 * records, places them using row and column offset vectors, and centres the grid. Lookups by row
 * and column read the ground layer only and return null off the grid, which HexCell relies on at
 * the edges. RemoveGrid destroys all child cells, and ClearAll resets ground cells in place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine {
	public class HexGrid : wqLocalSingletonBehaviour<HexGrid> 
	{
		[SerializeField] private HexCell cellPrefab;
		
		[SerializeField] private int rowsCount=34;
		[SerializeField] private int columnsCount=45;

		[SerializeField] private Vector3 rowsOffset=new Vector3(18,78,0);
		[SerializeField] private Vector3 columnsOffset=new Vector3 (76, 24, 0);
		
		private List<List<HexCell>> cells = new List<List<HexCell>>();
		private List<List<HexCell>> cellsBG = new List<List<HexCell>>();

		private int i;
		private int j;
		
		public void BuildGrid()
		{
		}
		
		private void CalculateNeigbours()
		{
			for(i=0;i<rowsCount;i++)
			{
				for(j=0;j<columnsCount;j++)
				{
					cells[i][j].CalculateNeighbourCells();
					cellsBG[i][j].CalculateNeighbourCells();
				}
			}
		}
		
		public HexCell GetCellByIndex(int row,int column)
		{
			if(row <0 || row >= rowsCount || column< 0 || column >= columnsCount)
			{
				return null;
			}
			
			return cells[row][column];
		}
		
		public void RemoveGrid()
		{
			var cellsObj = this.gameObject.GetComponentsInChildren<HexCell>();
			for (i = 0; i < cellsObj.Length; i++) {
				DestroyImmediate(cellsObj[i].gameObject);
			}

			transform.position = new Vector3( 0 , 0 , 900 );
		}
		
		public void ClearAll()
		{
			if(cells.Count<=0)
			{
				return;
			}
			
			for(i=0;i<rowsCount;i++)
			{
				for(j=0;j<columnsCount;j++)
				{
					cells[i][j].CellType=0;
					cells[i][j].CellTileIndex=0;
				}
			}
		}

		public void LoadData(List<LDGridCell> grid_cells, List<LDGridCell> grid_cellsBG)
		{
		    print(grid_cells);
		    if(cellPrefab == null) return;
						
			Vector3 offset ;
			HexCell cell;
			LDGridCell gridCell;
			// Pre-sizes each layer to rowsCount lists of columnsCount null slots, so records can
			// be stored by index in any order. Slots with no record stay null.
			cells = Enumerable.Range(0, rowsCount).Select(r => new List<HexCell>(new HexCell[columnsCount])).ToList();
			cellsBG = Enumerable.Range(0, rowsCount).Select(r => new List<HexCell>(new HexCell[columnsCount])).ToList();

			// BACKGROUND
			int k = 0;
			// Any exception here is swallowed, so a bad background record ends that layer early
			// while the ground layer still loads.
			try
			{	for( int q = 0; q<grid_cellsBG.Count; q++ )
				{
					gridCell = grid_cellsBG[q];
					// Position is row times rowsOffset plus column times columnsOffset. With the
					// defaults, row 2, column 1 gives (112, 180). A z of 901 keeps the background
					// behind the ground at 900.
					offset = gridCell.index_i*rowsOffset
						+ gridCell.index_j*columnsOffset;
					offset.z = 901;

					cell = Instantiate(cellPrefab);
					cell.transform.parent = this.gameObject.transform;
					cell.transform.position = offset;
					cell.row = gridCell.index_i;
					cell.column = gridCell.index_j;
					cell.CellType = gridCell.cell_type;
					cell.CellTileIndex = gridCell.cell_index;
					// k rises by two per cell (the post-increment and then k++). This gives every
					// cell a distinct sorting order, continuing from the background layer into the
					// ground layer.
					cell.GetComponent<tk2dSprite>().SortingOrder = k++;		
					k++;	
					cellsBG[cell.row][cell.column] = cell;
				}
			}
			catch{}

			// GROUND
			for( int q = 0; q<grid_cells.Count; q++ )
			{
				gridCell = grid_cells[q];
				offset = gridCell.index_i*rowsOffset
					+ gridCell.index_j*columnsOffset;
				offset.z = 900;

				cell = Instantiate(cellPrefab);
				cell.transform.parent = this.gameObject.transform;
				cell.transform.position = offset;
				cell.row = gridCell.index_i;
				cell.column = gridCell.index_j;
				cell.CellType = gridCell.cell_type;
				cell.CellTileIndex = gridCell.cell_index;
				cell.GetComponent<tk2dSprite>().SortingOrder = k++;		
				k++;
				cells[cell.row][cell.column] = cell;
			}

			// Centres the grid. With the defaults the far corner is (33*18+44*76, 33*78+44*24) =
			// (3938, 3630), so the grid moves to (-1969, -1815).
			float layer0X = (rowsCount -1) * rowsOffset.x + (columnsCount -1) * columnsOffset.x;
			float layer0Y = (rowsCount -1) * rowsOffset.y + (columnsCount -1) * columnsOffset.y;
			
			offset = new Vector3(layer0X, layer0Y, 0) / -2f;
			offset.z = 900;
			this.transform.position=offset;
		}
	}
}
