/*
 * Shows a resource or worker icon from an atlas on a 2D sprite, chosen either by resource type or
 * directly by sprite name. Types outside the valid range hide the renderer instead of drawing
 * anything.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    [RequireComponent(typeof(tk2dSprite))]
    public class GameIconView : MonoBehaviour
    {
        public tk2dSprite iconSprite;
        public tk2dSpriteCollectionData iconsAtlas;

        public void SetIcon(ResourceType type)
        {
            // Negative values, and values of Res_MaxIndex or above, hide the icon and return. An
            // in-range type switches the renderer back on first, since an earlier out-of-range
            // call may have hidden it.
            if ((int)type < 0 || type >= ResourceType.Res_MaxIndex)
            {
                iconSprite.GetComponent<Renderer>().enabled = false;
                return;
            }
            if (iconSprite.GetComponent<Renderer>().enabled == false)
            {
                iconSprite.GetComponent<Renderer>().enabled = true;
            }
            // An in-range type without a case here keeps its previous sprite, but the renderer is
            // still switched on.
            switch (type)
            {
                case ResourceType.Res_Food:
                    iconSprite.SetSprite(iconsAtlas, "resurses_food_1");
                    break;
                case ResourceType.Res_Wood:
                    iconSprite.SetSprite(iconsAtlas, "resurses_wood_1");
                    break;
                case ResourceType.Res_Stone:
                    iconSprite.SetSprite(iconsAtlas, "resurses_stone_1");
                    break;
                case ResourceType.Res_Gem:
                    iconSprite.SetSprite(iconsAtlas, "resurses_cristall_1");
                    break;
                case ResourceType.Res_Worker:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_builder");
                    break;
                case ResourceType.Res_Fireman:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_firefighter");
                    break;
                case ResourceType.Res_Wizard:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_mage");
                    break;
                case ResourceType.Res_Humorist:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_humorist");
                    break;
            }
        }

        public void SetIcon(string name)
        {
            // The renderer is always switched on here, so this call also undoes an earlier
            // out-of-range hide.
            iconSprite.GetComponent<Renderer>().enabled = true;
            iconSprite.SetSprite(iconsAtlas, name);
        }
    }
}
