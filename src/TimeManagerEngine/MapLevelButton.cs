/*
 * Shows one level spot on the map as locked, open or selected, along with its number colour, hover
 * state and earned stars. LevelType decides whether the common or the bonus level track is read.
 * The spot refreshes on OnMapButtonUpdate and on press and release. A click selects the level only
 * if it is unlocked, then asks the map manager to update every button.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MapLevelButton : MonoBehaviour
	{
		public int levelNum;

		public Collider btnCollider;
		public Renderer btnRenderer;

		public tk2dSpriteCollectionData mapButtonAtlas;
		public tk2dBaseSprite buttonSprite;

		public GameObject flag;

		public GameObject starsGroup;
		public GameObject road;

		public GameObject[] stars;

		public tk2dTextMesh LevelNumber;

		public LevelsModeEnum LevelType;

		private const string _spotDisable = "1_not_active";
		private const string _spotEnable = "2_open";
		private const string _spotSelected = "3_selected";

		private tk2dUIItem uiItem;

		private int i;

		private void Start ()
		{
			uiItem = this.gameObject.GetComponent<tk2dUIItem>();
			uiItem.OnClick += HandleOnClick;
			uiItem.OnDown += HandleOnDown;
			uiItem.OnUp += HandleOnRelease;

			MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;

			HandleOnMapButtonUpdate();

		}

		private void HandleOnRelease ()
		{
			HandleOnMapButtonUpdate();
		}

		private void HandleOnDown ()
		{
			HandleOnMapButtonUpdate();
		}

		private void HandleOnClick ()
		{
			if (LevelType == LevelsModeEnum.Common)
			{
				// Clicking a locked level changes no selection, but the buttons are still
				// refreshed below.
				if (Player.Instance.MaxAvailableLevel >= levelNum)
				{
					Player.Instance.CurrentLevel = levelNum;	
				}
			}
			else
			{
				if (Player.Instance.MaxAvailableLevelBonus >= levelNum)
				{
					Player.Instance.CurrentLevelBonus = levelNum;
				}
			}
			MetaMapManager.Instance.UpdateButtons();
		}

		public void HandleOnMapButtonUpdate()
		{
			var player = Player.Instance;
			if (LevelType == LevelsModeEnum.Common)
			{
				// A level above the highest unlocked one is shown disabled, with no stars and no
				// hover effect.
				if (player.MaxAvailableLevel < levelNum)
				{
					buttonSprite.SetSprite(mapButtonAtlas, _spotDisable);
					LevelNumber.color = MetaMapManager.I.DisableNumberColor;
					starsGroup.SetActive(false);
					GetComponent<tk2dUIHoverItem>().enabled = false;
				}
				else
				{
					LevelNumber.color = MetaMapManager.I.EnableNumberColor;
					buttonSprite.SetSprite(mapButtonAtlas, _spotEnable);
					GetComponent<tk2dUIHoverItem>().enabled = true;
					// For the current level, the selected sprite replaces the open sprite set just
					// above, and hover is turned off.
					if (player.CurrentLevel == levelNum)
					{
						buttonSprite.SetSprite(mapButtonAtlas, _spotSelected);
						GetComponent<tk2dUIHoverItem>().enabled = false;
					}
					starsGroup.SetActive(true);
					for (i = 0; i < this.stars.Length; i++)
					{
						// levelStars is indexed from 0 while levels start at 1. For example, with
						// levelStars[levelNum - 1] = 2, stars 0 and 1 show and the rest hide.
						if (i < player.levelStars[levelNum - 1])
						{
							this.stars[i].SetActive(true);
						}
						else
						{
							this.stars[i].SetActive(false);
						}
					}
				}
			}
			else
			{
				// The same rules as the common branch, read from the bonus-level fields.
				if (player.MaxAvailableLevelBonus < levelNum)
				{
					buttonSprite.SetSprite(mapButtonAtlas, _spotDisable);
					LevelNumber.color = MetaMapManager.I.DisableNumberColor;
					starsGroup.SetActive(false);
					GetComponent<tk2dUIHoverItem>().enabled = false;
				}
				else
				{
					LevelNumber.color = MetaMapManager.I.EnableNumberColor;
					buttonSprite.SetSprite(mapButtonAtlas, _spotEnable);
					GetComponent<tk2dUIHoverItem>().enabled = true;
					if (player.CurrentLevelBonus == levelNum)
					{
						buttonSprite.SetSprite(mapButtonAtlas, _spotSelected);
						GetComponent<tk2dUIHoverItem>().enabled = false;
					}
					starsGroup.SetActive(true);
					for (i = 0; i < this.stars.Length; i++)
					{
						if (i < player.levelStarsBonus[levelNum - 1])
						{
							this.stars[i].SetActive(true);
						}
						else
						{
							this.stars[i].SetActive(false);
						}
					}
				}
			}
		}
	}
}
