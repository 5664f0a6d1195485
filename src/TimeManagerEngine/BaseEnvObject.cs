/*
 * Environment decoration whose type decides which sprite from objectsEnvAtlas it shows, or whether
 * it renders at all. EnvironmentManager creates these and sets the id and type when a level loads.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class BaseEnvObject : MonoBehaviour
    {
        public tk2dSpriteCollectionData objectsEnvAtlas;
        public tk2dBaseSprite spriteEnvObject;

        private int objectID;
        public int ObjectID
        {
            get { return objectID; }
            set { objectID = value; }
        }


        private EnvironmentType objectType;
        public EnvironmentType ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public void Init(EnvironmentType objType)
        {
            objectType = objType;
			// The dragon variant keeps its prefab's own look, so no sprite change or renderer
			// toggle happens for it.
			if(objectType == EnvironmentType.Env_obst_dragon)
				return;
						
			// The kNone type hides the renderer instead of looking up a sprite.
			if(objectType == EnvironmentType.kNone)
				GetComponent<Renderer>().enabled = false;
			else {
				spriteEnvObject.SetSprite(objectsEnvAtlas, GetSpriteName(objType));
                GetComponent<Renderer>().enabled = true;
			}
        }

        private string GetSpriteName(EnvironmentType objType)
        {
            // The sprite name is the enum name with "Env_" removed, so each environment type needs
            // an atlas sprite of that name.
            return objType.ToString().Replace("Env_", string.Empty);
        }
    }
}
