/*
 * One selectable row in the hint list. Hovering changes its text colour unless the row is
 * selected. Clicking selects the row and reports its index to the hint panel, which clears the row
 * that was selected before.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HintLayoutElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Text TextRef;
    public bool IsSelected;
    public int HintIndex;
    public GameObject BG;
    public Color NormalColor, SelectColor, HoverColor;
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (IsSelected)
            return;
        TextRef.color = HoverColor;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (IsSelected)
            return;
        TextRef.color = NormalColor;
    }

    public void Init(int hintNumber)
    {
        // Reads the text from the guide's hint list at this index, so the index must be within
        // that list.
        TextRef.text = StrategyGuideController.Instance.SGStructure.SGHints[hintNumber];
        HintIndex = hintNumber;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsSelected)
            return;
        // Highlights itself first, then lets the panel deselect the old row and pass the new index
        // to the guide.
        Select();
        HintPanelController.Instance.Select(HintIndex);
    }
    public void Select()
    {
        TextRef.color = SelectColor;
        IsSelected = true;
        BG.SetActive(true);
    }
    public void Deselect()
    {
        TextRef.color = NormalColor;
        IsSelected = false;
        BG.SetActive(false);
    }
}
