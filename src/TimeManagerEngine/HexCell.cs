/*
 * A hex cell that picks its sprite from its terrain type and from which of its six neighbours
 * differ in type. Neighbours are fetched once through HexGrid, in the order given by
 * HexCellNeighbour. SetCellType recomputes the edge index and, if it changed, asks each neighbour
 * to recompute as well, so a change ripples outward until the indices settle. The sprite name is
 * the type prefix plus the six-digit index, or a "_2" variant when a neighbour already shows the
 * same sprite.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class HexCell :MonoBehaviour 
	{
		[SerializeField] private tk2dBaseSprite spriteTile;
		
		[HideInInspector] public int row;
		[HideInInspector] public int column;
		
		private int cellTileIndex = 0;
		private int cellType = 0;
		
		/// <summary>
		/// Filled by CalculateNeighbourCells; entries are null past the grid edge. UpdateCellTile
		/// indexes this list by position, so it must be filled first.
		/// </summary>
		private List<HexCell> neighbourCells = new List<HexCell>();
		
		/// <summary>
		/// Setting the index redraws the sprite at once. Setting CellType alone does not redraw.
		/// </summary>
		public int CellTileIndex { get { return cellTileIndex; } set { cellTileIndex = value;SetCellTile();} }
		public int CellType {get {return cellType;} set {cellType = value;}}
		public List<HexCell> NeighbourCells {get{return neighbourCells;}}
		
		/// <summary>
		/// Run this once after every ground cell exists, because it appends to the list. The six
		/// offsets are stored at positions 0 to 5, which UpdateCellTile reads as Up through LeftUp.
		/// </summary>
		public void CalculateNeighbourCells()
		{
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row + 1, column));
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row, column + 1));
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row - 1, column + 1));
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row - 1, column));
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row, column - 1));
			neighbourCells.Add(HexGrid.I.GetCellByIndex(row + 1, column - 1));
		}
		
		public void SetCellType(int val)
		{
			cellType = val;
			UpdateCellTile();
		}
		
		private void UpdateCellTile(HexCell excludeNeighbour = null)
		{
			int prevTileIndex = cellTileIndex;
			// Each neighbour of a different type adds its digit weight (up 1 through left-up
			// 100000). For example, differing up and down neighbours give 1001, which is drawn as
			// "001001".
			int tileIndex = 0;

			if(neighbourCells[HexCellNeighbour.kNeighbour_Up] != null && neighbourCells[HexCellNeighbour.kNeighbour_Up].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_Up;
			}
			
			if(neighbourCells[HexCellNeighbour.kNeighbour_RightUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightUp].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_RightUp;
			}
			
			if(neighbourCells[HexCellNeighbour.kNeighbour_RightDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightDown].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_RightDown;
			}
			
			if(neighbourCells[HexCellNeighbour.kNeighbour_Down] != null && neighbourCells[HexCellNeighbour.kNeighbour_Down].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_Down;
			}
			
			if(neighbourCells[HexCellNeighbour.kNeighbour_LeftDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftDown].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_LeftDown;
			}
			
			if(neighbourCells[HexCellNeighbour.kNeighbour_LeftUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftUp].CellType != CellType)
			{
				tileIndex += HexCellTileIndex.kIndex_LeftUp;
			}
			
			cellTileIndex = tileIndex;
			
			SetCellTile();
			
			// Only a change spreads. The caller is excluded so the update does not bounce straight
			// back, and the recursion stops once no index changes.
			if(tileIndex != prevTileIndex)
			{
				foreach (var item in neighbourCells) 
				{
					if(item!=null && item != excludeNeighbour)
					{
						item.UpdateCellTile(this);
					}
				}
			}
		}
		
		private void SetCellTile()
		{
			// Grass (type 0) and unknown types leave the name empty, which hides the renderer.
			var spriteName = string.Empty;
			switch (cellType) 
			{
                case HexCellType.kCell_Road:
				{
					spriteName = "road" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_Water:
				{
					spriteName = "water" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_Ground:
				{
					spriteName = "ground" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_GrassDark:
				{
					spriteName = "grassdark" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_GrassLight:
				{
					spriteName = "grasslight" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_ElfGrassDark:
				{
					spriteName = "elfgrassdark" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_ElfGrassLight:
				{
					spriteName = "elfgrasslight" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_GnomeGrassDark:
				{
					spriteName = "gnomegrassdark" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_GnomeGrasslight:
				{
					spriteName = "gnomegrasslight" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_SeaGrassDark:
				{
					spriteName = "seagrassdark" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_SeaGrassLight:
				{
					spriteName = "seagrasslight" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_MagicGrassDark:
				{
					spriteName = "magicgrassdark" + cellTileIndex.ToString("D6");
					break;
				}
                case HexCellType.kCell_MagicGrassLight:
				{
					spriteName = "magicgrasslight" + cellTileIndex.ToString("D6");
					break;
				}
			    default:
			        break;
			}
			
			SetCellTileSprite(spriteName);
		}
		
		private void SetCellTileSprite(string spriteName)
		{
			if(!string.IsNullOrEmpty(spriteName))
			{
				spriteTile.GetComponent<Renderer>().enabled = true;
				
				int variantId = -1;
				int spriteId = spriteTile.Collection.GetSpriteIdByName(spriteName, -1);
				
				// When a neighbour already shows this exact sprite, a "_2" variant is tried. If
				// the variant is missing (id -1), the base name is used instead.
				if(neighbourCells.Any(a=>a!=null && a.spriteTile != null && a.spriteTile.spriteId == spriteId))
				{
					string vaiantName = spriteName+"_2";
					variantId = spriteTile.Collection.GetSpriteIdByName(vaiantName, -1);
				}
				
				if(variantId != -1)
				{
					spriteTile.SetSprite(variantId);
				}
				else
				{
					spriteTile.SetSprite(spriteName);
				}
			}
			else
			{
				spriteTile.GetComponent<Renderer>().enabled = false;
			}
		}
	}
}
