/*
 * One level button in the guide. It shows the localized word for "level" followed by the number,
 * its sprite and its colour, and sends clicks to the level menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TimeManagerEngine;

public class SGLevelPanel : MonoBehaviour
{
	public Text LevelTextRef;
	public Image ImageRef;
	public int LevelNumber;

	public void OnClick()
	{
		SGLevelsMenu.Inctanse.SelectLevel(LevelNumber);
	}

	public void Init(Sprite sprite, int level, Color color, bool isInteractable = true)
	{
		LevelNumber = level;
		LevelTextRef.text = LocalizationManager.GetLocalizedString("game_txt_level") + " " + LevelNumber;
		// Greys out levels that are locked.
		GetComponent<Button>().interactable = isInteractable;
		SetSprite(sprite, color);
	}

	public void SetSprite(Sprite sprite, Color color)
	{
		ImageRef.sprite = sprite;
		LevelTextRef.color = color;
	}
}
