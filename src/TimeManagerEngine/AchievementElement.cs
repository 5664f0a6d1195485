/*
 * Displays one achievement trophy, in its normal or disabled look depending on the player's
 * counter for that achievement, and opens the shared description popup when pressed. The sprite is
 * redrawn each time the object is enabled and whenever Init assigns a new type. Both paths go
 * through UpdateGraphics, which reads Player.Instance.achievements indexed by the enum value,
 * picks a suffix and maps the type to a sprite name in the trophy atlas. The press handler passes
 * the sprite currently shown, so the popup icon matches the trophy's locked or earned look.
 */
using UnityEngine;

namespace TimeManagerEngine {
    public class AchievementElement : MonoBehaviour
    {
        public AchievementType type;
        public tk2dSpriteCollectionData trophieAtlas;
        public tk2dBaseSprite trophieSprite;

        public float offsetDirection = 1f;
        string suffix = string.Empty;

        private void OnEnable()
        {
            UpdateGraphics();
        }

        /// <summary>
        /// Redraws immediately, because OnEnable may already have drawn the sprite for the previous
        /// type.
        /// </summary>
        public void Init(AchievementType val)
        {
            type = val;
            UpdateGraphics();
        }

        public void OnButtonAchievement_Down()
        {
            // The popup gets the name of the sprite currently shown, including any "_dis" suffix.
            AchievementDescription.Instance.Show(this, offsetDirection, trophieSprite.CurrentSprite.name);
        }

        /// <summary>
        /// Releasing does nothing; the popup stays open until AchievementsPanel hides it when it is
        /// shown or when OK is pressed.
        /// </summary>
        public void OnButtonAchievement_Up()
        {
        }

        void UpdateGraphics()
        {
            // The suffix is a field that lives across calls, so it must be reset here; otherwise
            // an earned achievement would keep the "_dis" left over from an earlier call.
            suffix = "";
            // A counter below 1 counts as not earned and selects the disabled variant. For
            // example, MagicForest with 0 becomes "MagicForest_dis", and with 1 or more it stays
            // "MagicForest".
            if (Player.Instance.achievements[(int)type] < 1)
            {
                suffix = "_dis";
            }

            // Each listed type uses a sprite named exactly like its enum member. A type without a
            // case leaves the current sprite unchanged.
            switch (type)
            {
                case AchievementType.Expert5:
                    trophieSprite.SetSprite(trophieAtlas, "Expert5" + suffix);
                    break;
                case AchievementType.Expert13:
                    trophieSprite.SetSprite(trophieAtlas, "Expert13" + suffix);
                    break;
                case AchievementType.Expert25:
                    trophieSprite.SetSprite(trophieAtlas, "Expert25" + suffix);
                    break;
                case AchievementType.Expert38:
                    trophieSprite.SetSprite(trophieAtlas, "Expert38" + suffix);
                    break;
                case AchievementType.Expert50:
                    trophieSprite.SetSprite(trophieAtlas, "Expert50" + suffix);
                    break;
                case AchievementType.HumensLands:
                    trophieSprite.SetSprite(trophieAtlas,  "HumensLands" + suffix);
                    break;
                case AchievementType.MagicForest:
                    trophieSprite.SetSprite(trophieAtlas, "MagicForest" + suffix);
                    break;
                case AchievementType.GnomesLands:
                    trophieSprite.SetSprite(trophieAtlas, "GnomesLands" + suffix);
                    break;
                case AchievementType.ElfsLands:
                    trophieSprite.SetSprite(trophieAtlas, "ElfsLands" + suffix);
                    break;
                case AchievementType.DistantRegions:
                    trophieSprite.SetSprite(trophieAtlas, "DistantRegions" + suffix);
                    break;
                case AchievementType.ArchersStand:
                    trophieSprite.SetSprite(trophieAtlas, "ArchersStand" + suffix);
                    break;
                case AchievementType.MagicBerry:
                    trophieSprite.SetSprite(trophieAtlas, "MagicBerry" + suffix);
                    break;
                case AchievementType.MagicMushrooms:
                    trophieSprite.SetSprite(trophieAtlas, "MagicMushrooms" + suffix);
                    break;
                case AchievementType.OldMine:
                    trophieSprite.SetSprite(trophieAtlas, "OldMine" + suffix);
                    break;
                case AchievementType.DragonReserve:
                    trophieSprite.SetSprite(trophieAtlas, "DragonReserve" + suffix);
                    break;
                case AchievementType.MagicTree:
                    trophieSprite.SetSprite(trophieAtlas, "MagicTree" + suffix);
                    break;
                case AchievementType.PaperWithNotes:
                    trophieSprite.SetSprite(trophieAtlas, "PaperWithNotes" + suffix);
                    break;
                case AchievementType.Weed:
                    trophieSprite.SetSprite(trophieAtlas, "Weed" + suffix);
                    break;
                case AchievementType.DwarfsSquad:
                    trophieSprite.SetSprite(trophieAtlas, "DwarfsSquad" + suffix);
                    break;
                case AchievementType.DwarfSmuggler:
                    trophieSprite.SetSprite(trophieAtlas, "DwarfSmuggler" + suffix);
                    break;
            }
        }
    }
}
