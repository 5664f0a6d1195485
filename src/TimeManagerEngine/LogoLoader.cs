/*
 * At startup, loads a logo image from the streaming assets folder and applies it twice: as the
 * mesh material's main texture and as a sprite pivoted at its centre. On Android and iOS the file
 * is fetched through a WWW request. On other platforms its bytes are read directly and decoded
 * into a texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace TimeManagerEngine
{
	public class LogoLoader : MonoBehaviour
	{
		public MeshRenderer logoRender;
		public SpriteRenderer logo2Render;

		IEnumerator Start()
		{
			// Simple async example waiting time for request
			string filename = Path.Combine(Application.streamingAssetsPath, "Localization/game_logo.png");

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (!filename.Contains("://"))
				{
					filename = "file://" + filename;
				}
				var www = new WWW(filename);
				yield return www;
				logoRender.material.mainTexture = www.texture;
				logo2Render.sprite =
					Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
			else
			{
				var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);

				FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
				var data = new byte[stream.Length];
				stream.Read(data, 0, (int)stream.Length);
				stream.Close();
				texture.LoadImage(data); //..this will auto-resize the texture dimensions.

				logoRender.material.mainTexture = texture;
				logo2Render.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
		}
	}
}
