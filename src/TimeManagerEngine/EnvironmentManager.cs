/*
 * Builds a level's environment objects from loaded data under this transform and destroys them
 * again in ClearAll. Only instances carrying a BaseEnvObject are tracked, so only those are
 * removed by ClearAll.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
    {
        public GameObject baseEnvObjectPrefab;
        			
		public GameObject Dragon;
		
        private List<BaseEnvObject> objectsList = new List<BaseEnvObject>();
        private GameObject tempGameObj = null;
        private BaseEnvObject tempEnvObj = null;
        private Vector3 tempPos = Vector3.zero;
        
        public void ClearAll()
        {            
            foreach (BaseEnvObject obj in objectsList)
            {
                // DestroyImmediate removes the objects at once, so a LoadData right after does not
                // overlap old and new objects.
                DestroyImmediate(obj.gameObject);
            }

            objectsList.Clear();
        }

        public void LoadData(List<LDEnvObject> env_objects)
        {
            foreach (LDEnvObject obj in env_objects)
            {
                tempPos.x = obj.pos_x;
                tempPos.y = obj.pos_y;
                // z grows with y, so overlapping objects are depth-ordered by their height. For
                // example, y=500 adds 0.05.
                tempPos.z = transform.position.z + tempPos.y * 0.0001f;
                if(obj.type == 35 || obj.type == 36)
                {
                    // Types 35 and 36 ignore the y-based depth and are placed a fixed 1 unit
                    // further along z.
                    tempPos.z = transform.position.z + 1f;
                }
				
				if(obj.type == (int)EnvironmentType.Env_obst_dragon)
				{
					// The dragon type uses its own prefab instead of the generic environment
					// prefab.
					tempGameObj = Instantiate(Dragon, tempPos, Quaternion.identity);
					tempGameObj.transform.parent = transform;
				} else
				{
					tempGameObj = Instantiate(baseEnvObjectPrefab, tempPos, Quaternion.identity);
					tempGameObj.transform.parent = transform;
				}
                try
                {
                    // Any exception while reading size is swallowed, and the prefab's own scale is
                    // kept.
                    tempGameObj.transform.localScale = new Vector3(obj.size.x, obj.size.y, obj.size.z);
                }
                catch
                {
                }
                tempEnvObj = tempGameObj.GetComponent<BaseEnvObject>();
                if (tempEnvObj != null)
                {
                    tempEnvObj.ObjectID = obj.id;
                    // Init runs after the id is set and chooses the sprite or hides the renderer
                    // from the type.
                    tempEnvObj.Init((EnvironmentType)obj.type);
                    objectsList.Add(tempEnvObj);
                }
            }
        }
    }
}
