/*
 * A trading post that shows one offer: an amount of one resource exchanged for an amount of
 * another. Init decodes both sides from additionalInfo_1 and additionalInfo_2, fills the labels
 * and icons, and stores the amounts as res_from and res_to. ShowInfoPanel colours each amount by
 * whether the player holds enough of it. The decorative lights start in a random state and blink
 * on their own schedule.
 */
using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
	public class Market : BaseBuilding {

		const float MinTimeToToggleLight = 5f;
		const float MaxTimeToToggleLight = 15f;

		public tk2dTextMesh lbl_title;

		public GameIconView icon_from;
		public tk2dTextMesh lbl_from;

		public GameIconView icon_to;
		public GameIconView top_icon;
		public tk2dTextMesh lbl_to;

		public ResourcesAmount res_from;

		public ResourcesAmount res_to;

		public ResourceType type_from;
		public ResourceType type_to;

		public GameObject tradePanel;

		public Color enoughColor;
		public Color notEnoughColor;

		public List<GameObject> lights;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			lights.ForEach(a => ToggleLight(a, Random.value < 0.5f));

			// Each code packs type*1000 + amount, so 5012 gives resource type 5 and amount 12.
			// Amounts therefore have to stay below 1000.
			type_from = (ResourceType)(additionalInfo_1 / 1000);
			var amount_from = additionalInfo_1 % 1000;

			type_to = (ResourceType)(additionalInfo_2 / 1000);
			var amount_to = additionalInfo_2 % 1000;

			lbl_title.text = LocalizationManager.GetLocalizedString("game_hnt_market");
			lbl_title.Commit();

			icon_from.SetIcon(type_from);
			lbl_from.text = amount_from.ToString();
			lbl_from.Commit();

			res_from = new ResourcesAmount();
			res_from[type_from] = amount_from;

			icon_to.SetIcon(type_to);
			lbl_to.text = amount_to.ToString();
			lbl_to.Commit();

			top_icon.SetIcon(type_to);

			res_to = new ResourcesAmount();
			res_to[type_to] = amount_to;
		}

		/// <summary>
		/// Each call reschedules itself with the opposite state after a random delay between
		/// MinTimeToToggleLight and MaxTimeToToggleLight, so each light keeps blinking. The chain
		/// ends once the light object is gone.
		/// </summary>
		private void ToggleLight(GameObject light, bool isEnabled) {
			if(light == null) {
				return;
			}
			light.SetActive(isEnabled);
			Schedule.Action(() => ToggleLight(light, !isEnabled), Random.Range(MinTimeToToggleLight, MaxTimeToToggleLight));
		}


		public void ShowInfoPanel() {
			if(Player.I.ResourcesHave[type_from] >= res_from[type_from]) {
				lbl_from.color = enoughColor;
			} else {
				lbl_from.color = notEnoughColor;
			}

			if(Player.I.ResourcesHave[type_to] >= res_to[type_to]) {
				lbl_to.color = enoughColor;
			} else {
				lbl_to.color = notEnoughColor;
			}
			tradePanel.SetActive(true);
		}

		public void HideInfoPanel() {
			tradePanel.SetActive(false);
		}

	}
}
