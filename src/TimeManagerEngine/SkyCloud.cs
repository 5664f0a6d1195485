/*
 * Moves a cloud rightward, scaled by AppTimer's guiDTime, at 30, 50, 70 or 90 for index 1 to 4
 * (any other index uses 30). Once x reaches 2000 it respawns at a random x between -3700 and
 * -1700, at a height of 220 to 420 for index below 3 and 450 to 650 otherwise.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class SkyCloud : MonoBehaviour
	{
		public tk2dSpriteCollectionData cloudAtlas;
		public tk2dBaseSprite cloudSprite;

		private float speed;
		public int index = 1;

		private Vector3 pos = Vector3.zero;

		private void Start ()
		{
			pos = transform.position;
			this.Init(false);
		}

		public void Init(bool isChangePos = true)
		{
			speed = 30f;
			if (index == 2)
			{
				speed = 50f;
			}
			else if (index == 3)
			{
				speed = 70f;
			}
			else if (index == 4)
			{
				speed = 90f;
			}
			// The first call, from Start, keeps the position the cloud was placed at.
			if (!isChangePos)
			{
				return;
			}
			pos.x = Random.Range(-1700f, -3700f);
			if (index < 3)
			{
				pos.y = Random.Range(220f, 420f);
			}
			else
			{
				pos.y = Random.Range(450f, 650);
			}
		}

		private void Update ()
		{
			pos.x +=  speed * AppTimer.Instance.guiDTime;
			transform.position = pos;
			if (pos.x >= 2000)
			{
				this.Init();
			}
		}
	}
}
