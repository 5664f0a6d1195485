/*
 * The sprite animation libraries of map objects, found by the object's type name.
 */
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	public class AnimationsLibsManager : wqLocalSingletonBehaviour<AnimationsLibsManager>
	{
		public List<tk2dSpriteAnimation> libraries = new List<tk2dSpriteAnimation>();

		public tk2dSpriteAnimation GetSpriteAnimationForObj (BaseMapObject obj)
		{
			return libraries.FirstOrDefault(a => a != null && a.name == obj.ObjectType.ToString());
		}
	}
}
