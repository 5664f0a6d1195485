/*
 * Shows the tooltip-style panel for a game object. It has a title, one "give" resource and a list
 * of needed resources coloured by whether the player has enough of each. Show stores its arguments
 * and subscribes once to Player's resource-change event, and UpdatePanel re-runs Show with those
 * stored values so the colours stay current. Hide removes the subscription. The positions of the
 * title and groups depend on which groups are visible.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class InfoPanel : MonoBehaviour
	{
		public tk2dTextMesh textTitle;
		public tk2dTextMesh textNeed;
		public tk2dTextMesh textGive;
		public Vector2 BaseSize;

		public GameObject needGroup;
		public GameObject giveGroup;

		public GameIconView[] needIcons;
		public tk2dTextMesh[] needValues;

		public GameIconView giveIcons;
		public tk2dTextMesh giveValues;

		public Color enoughColor;
		public Color notEnoughColor;

		private int counter;
		private int i;

		private string titleLabel;
		private string needLabel;
		private string giveLabel;

		private ResourcesAmount need;
		private ResourcesAmount give;
		private Vector3 textPos = Vector3.zero;

		private bool _isObstacle;

		private bool resourcesChangedEventHandlerAssigned = false;

		public void Show(string titleLabel, string needLabel, string giveLabel, ResourcesAmount need, ResourcesAmount give, bool isObstacle)
		{
			this.titleLabel = titleLabel;
			this.needLabel = needLabel;
			this.giveLabel = giveLabel;
			// These are kept so UpdatePanel can rebuild the panel with the same data when
			// resources change.
			this.need = need;
			this.give = give;
			_isObstacle = isObstacle;

			int coins = 0;

			textTitle.text = LocalizationManager.GetLocalizedString(titleLabel);
			textTitle.Commit();
			textNeed.text = LocalizationManager.GetLocalizedString(needLabel);
			textNeed.Commit();
			textGive.text = LocalizationManager.GetLocalizedString(giveLabel);
			textGive.Commit();

			// set up give node
			counter = 0;
			// Only the first resource type with a positive give amount is shown. A null give hides
			// the give group.
			for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if (give != null && give[i] > 0)
				{
					counter++;
					giveIcons.SetIcon((ResourceType) i);
					giveValues.text = give[i].ToString();
					coins = give[i];
					giveValues.Commit();
					break;
				}
			}
			if (counter == 0)
			{
				giveGroup.SetActive(false);
			}
			else
			{
				giveGroup.SetActive(true);
			}

			// For obstacles, the shown reward is the first give amount times the needed workers.
			// For example, 5 coins and 3 workers shows 15.
			if (_isObstacle)
			{
				giveValues.text = (coins * need.worker).ToString();
				giveValues.Commit();
			}

			// The list is reused across calls. need must be non-null, and needIcons and needValues
			// need a slot for each needed type.
			resIndexes.Clear();
			for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if (need[i] > 0)
				{
					// Worker, fireman and wizard types are put at the front, and a later one ends
					// up ahead of an earlier one. For needs found in the order A, Worker, B,
					// Wizard, the display order is Wizard, Worker, A, B.
					if (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard)
						resIndexes.Insert(0, i);
					else resIndexes.Add(i);
					
				}
			}

			if (resIndexes.Count > 0)
			{
				for (i = 0; i < resIndexes.Count; i++)
				{
					needIcons[i].SetIcon((ResourceType) resIndexes[i]);
					needValues[i].text = need[resIndexes[i]].ToString();
					needValues[i].Commit();
					// An amount turns the enough colour when the player has at least that amount,
					// so equal counts as enough.
					if (need[resIndexes[i]] <= Player.I.ResourcesHave[resIndexes[i]])
					{
						needValues[i].color = enoughColor;
					}
					else
					{
						needValues[i].color = notEnoughColor;
					}
				}
				needGroup.SetActive(true);
			}
			else needGroup.SetActive(false);


			// The title y is 6 when both groups are hidden, 25 with one group shown (that group at
			// -25), and 55 with both shown (need at 15, give at -40).
			if (!needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 6;
				textTitle.transform.localPosition = textPos;

			}
			else if (needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 25;
				textTitle.transform.localPosition = textPos;

				textPos = needGroup.transform.localPosition;
				textPos.y = -25;
				needGroup.transform.localPosition = textPos;
			}
			else if (!needGroup.activeSelf && giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 25;
				textTitle.transform.localPosition = textPos;
			
				textPos = giveGroup.transform.localPosition;
				textPos.y = -25;
				giveGroup.transform.localPosition = textPos;
			}
			else
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 55;
				textTitle.transform.localPosition = textPos;

				textPos = needGroup.transform.localPosition;
				textPos.y = 15;
				needGroup.transform.localPosition = textPos;

				textPos = giveGroup.transform.localPosition;
				textPos.y = -40;
				giveGroup.transform.localPosition = textPos;

			}
			gameObject.SetActive(true);

			// The flag keeps repeated Show calls, including those from UpdatePanel, from attaching
			// the handler more than once.
			if (!resourcesChangedEventHandlerAssigned)
			{
				Player.I.event_resourcesAmountChanged += UpdatePanel;
				resourcesChangedEventHandlerAssigned = true;
			}
		}

		public void Hide()
		{
			if (resourcesChangedEventHandlerAssigned)
			{
				Player.I.event_resourcesAmountChanged -= UpdatePanel;
				resourcesChangedEventHandlerAssigned = false;
			}
		
			gameObject.SetActive(false);
		}

		private void UpdatePanel(ResourcesAmount ra = null)
		{
			// The event's argument is ignored, and the panel is rebuilt from the stored Show
			// arguments.
			Show(titleLabel, needLabel, giveLabel, need, give, _isObstacle);
		}

		System.Collections.Generic.List<int> resIndexes = new System.Collections.Generic.List<int>();
	}
}
