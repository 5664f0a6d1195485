/*
 * Marks a map object that ObjectsHighlighter lights up now and then while its action can be done.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HighlightingObject : MonoBehaviour
	{
		public tk2dSprite highlightSprite;
		public float highlightTime = 1f;

		void Start ()
		{
			// The highlighter is looked up once at Start; with none in the scene this object is
			// never registered and never lit.
			var highlighter = FindObjectOfType<ObjectsHighlighter>();
			if (highlighter != null)
			{
				highlighter.RegisterHighlightingObject(this);
				if (highlightSprite != null)
				{
					highlightSprite.SetSprite(highlighter.HighlightingAtlas, "highlight");
				}
			}
		}

		public bool ShouldBeHighlighted ()
		{
			var obj = GetComponent<BaseMapObject>();
			// True only while the object is still on the map and the action the game logic offers
			// for it can be done now.
			return obj != null && !obj.IsDeInited && GameLogicManager.I != null
				&& GameLogicManager.I.CheckIfActionCanBeDone(GameLogicManager.I.GetAvailableAction(obj), obj);
		}

		public void Highlight ()
		{
			if (highlightSprite != null)
			{
				highlightSprite.gameObject.SetActive(true);
				// Each call starts its own HideLater, which turns the sprite off again after
				// highlightTime seconds.
				StartCoroutine(HideLater());
			}
		}

		System.Collections.IEnumerator HideLater ()
		{
			yield return new WaitForSeconds(highlightTime);
			highlightSprite.gameObject.SetActive(false);
		}
	}
}
