/*
 * Swaps the scene's background sprite by world number and exposes the last component to run Awake
 * as a static Instance.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Background : MonoBehaviour
    {
        public static Background Instance;

        public tk2dSpriteCollectionData backAtlas;
        public tk2dBaseSprite backSprite;
        public GameObject m_ParticlesPack01;
        public GameObject m_ParticlesPack02;
        public GameObject m_ParticlesPack03;
        public GameObject m_ParticlesPack04;
        public GameObject m_ParticlesPack05;

        void Awake()
        {
            Instance = this;
        }

        public void SetBackground(int bgID)
        {
            // The sprite name is built from the id, so bgID 3 selects "bg_world_3" in backAtlas.
            // That name must exist in the atlas.
            backSprite.SetSprite(backAtlas, "bg_world_"+bgID);
        }
    }
}
