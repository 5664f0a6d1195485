/*
 * Holds per-build feature flags and the splash choice in a static Instance that survives scene
 * loads. Awake sets Instance and fills SpleshIndexList, so anything reading them must run after
 * that Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildProperties : MonoBehaviour {

	public enum SpleshEnum
	{
		Logo,
		BigFishGames,
		MyPlayCity,
		FreeGamePick,
		MyRealGame,
		GameTop,
		FreeGameDownload
	}

	public static BuildProperties Instance;
	
	public bool NeedTrophies;
	public bool NeedExstrasPanel;
	public bool NeedBonuseLevels;

	public SpleshEnum Splesh;

	public List<int> SpleshIndexList = new List<int>();


	void Awake () 
	{
		Init ();	
	}

	private void Init()
	{
		Instance = this;
		DontDestroyOnLoad (this);

		SetSpleshList ();
	}

	private void SetSpleshList()
	{
		// Every choice starts with index 0, and all but Logo append one more, so GameTop gives [0,
		// 5]. The entries are appended, so any already in the serialized list stay in front.
		switch(Splesh)
		{
		case SpleshEnum.Logo:
			SpleshIndexList.Add(0);
			break;
		case SpleshEnum.BigFishGames:
			SpleshIndexList.AddRange(new List<int>(){0,1});
			break;
		case SpleshEnum.MyPlayCity:
			SpleshIndexList.AddRange(new List<int>(){0,2});
			break;
		case SpleshEnum.FreeGamePick:
			SpleshIndexList.AddRange(new List<int>(){0,3});
			break;
		case SpleshEnum.MyRealGame:
			SpleshIndexList.AddRange(new List<int>(){0,4});
			break;
		case SpleshEnum.GameTop:
			SpleshIndexList.AddRange(new List<int>(){0,5});
			break;
		case SpleshEnum.FreeGameDownload:
			SpleshIndexList.AddRange(new List<int>(){0,6});
			break;			
		}
	}
}
