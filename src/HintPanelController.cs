/*
 * Builds the hint list for the guide. It removes the old rows, creates one row per hint, selects
 * the first row and resets the scroll position. It then keeps track of which row is selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintPanelController : MonoBehaviour
{
	public HintLayoutElement HintElementPrefab;
	public static HintPanelController Instance;
	public Transform Content;

	public List<HintLayoutElement> HintElements = new List<HintLayoutElement>();
	int _selectedIndex;

	private void Awake()
	{
		Instance = this;
	}


	public void Init(int initLevel)
	{
		ClearOldStructure();
		_selectedIndex = 0;

		for (int i = 0; i < StrategyGuideController.Instance.SGStructure.SGHints.Count; i++)
			InitNewHint(i);

		Content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
	}

	void ClearOldStructure()
	{
		HintElements.Clear();

		// Goes backwards through the children and destroys each one, so no old rows are left under
		// Content.
		for (int i = Content.childCount - 1; i >= 0; i--)
			Destroy(Content.GetChild(i).gameObject);
	}

	void InitNewHint(int hintNumber)
	{
		var newHint = Instantiate(HintElementPrefab, Content);
		newHint.Init(hintNumber);
		HintElements.Add(newHint);
		// _selectedIndex is 0 here, so only the first row is selected.
		if (newHint == HintElements[_selectedIndex])
			newHint.Select();
	}

	public void Select(int hintIndex)
	{
		// Clears the old row first. The new row already selected itself in its click handler.
		HintElements[_selectedIndex].Deselect();
		_selectedIndex = hintIndex;
		StrategyGuideController.Instance.OnHintSelect(hintIndex);
	}
}
