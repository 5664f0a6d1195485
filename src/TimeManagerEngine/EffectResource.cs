/*
 * Resource popup effect that carries an icon and a value label for EffectResourcesGroup to fill
 * in.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectResource : EffectDefault
    {
		public GameIconView 	icon;		
		public tk2dTextMesh	value;
	}
}
