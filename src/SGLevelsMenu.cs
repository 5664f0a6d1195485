/*
 * Builds sixty level buttons once and marks which are unlocked. It then keeps one button
 * highlighted as the selected level.
 */
using UnityEngine;
using System.Collections.Generic;
using TimeManagerEngine;

public class SGLevelsMenu : MonoBehaviour
{
	private bool _menuWasInit;

	public static SGLevelsMenu Inctanse;

	public StrategyGuideController StrategyGuideRef;
	public Sprite ActiveSprite, NonActiveSprite, SelectedSprite;
	public Color ActiveColor, NonActiveColor, SelectedColor;

	public SGLevelPanel LevelPanelPrefab;
	public Transform Content;

	public List<SGLevelPanel> LevelPanels = new List<SGLevelPanel>();

	/// <summary>
	/// Level numbers start at 1, so the list position is this value minus 1.
	/// </summary>
	int _selectedIndex = 1;

	private void Awake()
	{
		Inctanse = this;
		InitMenu();
	}

	public void InitMenu()
	{

		print("MaxLevel - " + Player.I.MaxAvailableLevel + "MAXBonus - " + Player.I.MaxAvailableLevelBonus);

		// The log line runs on every call, but the buttons are built only once.
		if (_menuWasInit)
			return;

		_menuWasInit = true;

		for (int i = 1; i <= 60; i++)
		{
			var sLevelPanel = Instantiate(LevelPanelPrefab, Content);
			LevelPanels.Add(sLevelPanel);

			if (i <= Player.I.MaxAvailableLevel)
				sLevelPanel.Init(ActiveSprite, i, ActiveColor);
			else
			{
				// Bonus levels open only when the main level count is exactly 50. For example, a
				// main count of 50 with a bonus of 3 unlocks levels 51–53, and levels 54–60 stay
				// locked. With a main count of 30, levels 31–60 stay locked whatever the bonus is.
				if (Player.I.MaxAvailableLevel == 50)
				{
					if (i <= Player.I.MaxAvailableLevelBonus+50)
					{
						sLevelPanel.Init(ActiveSprite, i, ActiveColor, true);
					}
					else
					{
						sLevelPanel.Init(NonActiveSprite, i, NonActiveColor, false);
					}
				}
				else
				{
					sLevelPanel.Init(NonActiveSprite, i, NonActiveColor, false);
				}
			}
		}
	}

	public void OpenMenu(int currentLevel)
	{
		gameObject.SetActive(true);
		// Gives the previous button the active look again before the current level is highlighted.
		LevelPanels[_selectedIndex - 1].SetSprite(ActiveSprite, ActiveColor);

		_selectedIndex = currentLevel;
		LevelPanels[_selectedIndex - 1].SetSprite(SelectedSprite, SelectedColor);
	}

	public void CloseMenu()
	{
		gameObject.SetActive(false);
	}

	public void SelectLevel(int currentLevel)
	{
		LevelPanels[_selectedIndex - 1].SetSprite(ActiveSprite, ActiveColor);

		_selectedIndex = currentLevel;
		LevelPanels[_selectedIndex - 1].SetSprite(SelectedSprite, SelectedColor);
		
		// After the highlight changes, asks the guide to load that level's content.
		StrategyGuideRef.InitLevelStructure(currentLevel);
	}
}
