/*
 * Shows an upgrade marker on a building only when its available action is an upgrade. The marker's
 * sprite shows whether the player's resources cover that upgrade. The sprite is set once in Start
 * and again on every resources-changed event, and the handler is removed on destroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class UpgradeableBuilding : MonoBehaviour
    {
        [SerializeField]
        private tk2dSprite upgradeableIcon;
        private BaseBuilding curBuilding;

        void Start()
        {
            curBuilding = GetComponent<BaseBuilding>();
            // Without a BaseBuilding on the same object, the icon is left as it is and nothing
            // subscribes.
            if (curBuilding == null)
            {
                return;
            }
            ActionType availableAction = GameLogicManager.I.GetAvailableAction(curBuilding, true);
            if (availableAction != ActionType.Act_Obj_Upgrade)
            {
                upgradeableIcon.gameObject.SetActive(false);
                return;
            }
            upgradeableIcon.gameObject.SetActive(true);
            Player.I.event_resourcesAmountChanged += this.UpdateIcon;
            // Called once directly, so the sprite is correct before the first resource change
            // arrives.
            this.UpdateIcon(Player.I.ResourcesHave);
        }

        private void UpdateIcon(ResourcesAmount amount)
        {
            upgradeableIcon.SetSprite(GameLogicManager.I.CheckIfActionCanBeDone(ActionType.Act_Obj_Upgrade, curBuilding) ? "building_enough_resources_to_upgrade" : "building_not_enough_resources_to_upgrade");
        }

        void OnDestroy()
        {
            if (Player.I != null)
            {
                Player.I.event_resourcesAmountChanged -= this.UpdateIcon;
            }
        }

    }

}
