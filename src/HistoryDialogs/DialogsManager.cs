/*
 * Plays a character dialogue before a level, then opens the start panel. CheckDialog resets the
 * state, picks the first entry matching the current level and shows a background. ShowDialog
 * creates one character per line, and each OnBtnOkClick advances to the next until all are shown.
 */
using UnityEngine;
using System.Collections.Generic;
using TimeManagerEngine;

namespace HistoryDialogs{
	public class DialogsManager : MonoBehaviour {
		
		public CharController[] CharsControllers;

		public tk2dSpriteCollectionData	MiniIconsCollections;

		public static DialogsManager Instance;

		public List<DialogStructure> DialogStructuresList;

		public GameObject[] BGArrRef;

		public GameObject Shadow;

		private int _currentDialogIndex;
		private int _currentCharIndex;

		[SerializeField]
		private List<CharController> _currentDialog = new List<CharController>();
		
		void Awake () 
		{
			Instance = this;
		}
		
		public void CheckDialog () 
		{
			_currentDialog.Clear ();
			_currentCharIndex = 0;

			for (int i = 0; i < DialogStructuresList.Count; i++) {
				// && binds tighter than ||, so classic mode compares LevelNumber with
				// CurrentLevel, and bonus mode compares LevelNumber minus 50, so entry 53 serves
				// bonus level 3.
				if(DialogStructuresList[i].LevelNumber == Player.I.CurrentLevel && Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels
				   || DialogStructuresList[i].LevelNumber - 50 == Player.I.CurrentLevelBonus && Player.I.SelectedLevelsMode == LevelsModeEnum.bonusLevels)
				{
					_currentDialogIndex = i;

					// Uses the same aspect thresholds as the background changer, but the other
					// backgrounds are not hidden here.
					if(Camera.main.aspect < 1.34f)
					{
						BGArrRef[0].SetActive (true);
					}
					else if(Camera.main.aspect > 1.6f)
					{
						BGArrRef[2].SetActive (true);
					}
					else
					{
						BGArrRef[1].SetActive (true);
					}

					ShowDialog(i);
					return;
				}
			}			
			ShowStartMesage ();
		}
		// 显示某个对话
		public void ShowDialog (int dialogNumger) {
			// 在这组对话中有多少角色参与
			for (int i = 0; i < DialogStructuresList[dialogNumger].CharsList.Count; i++) {
				// 对应的角色实例化出来
				CharController currentChar = Instantiate(CharsControllers[(int) DialogStructuresList[dialogNumger].CharsList[i]], this.transform);
				// The key uses the 1-based dialogue number and the 0-based line, so dialogue index
				// 0 with its second character gives dialog_1_1.
				string text = LocalizationManager.GetLocalizedString("dialog_"+(dialogNumger+1)+"_"+i);

				// 初始化这个角色
				if((int)DialogStructuresList[dialogNumger].CharsList[i] == 0)
				{
					currentChar.Init(text, DialogStructuresList[dialogNumger].InterlocutorType.ToString());
				}
				else
				{
					currentChar.Init(text, null);
				}

				_currentDialog.Add(currentChar);
			}
			// 从第0个开始显示
			ShowNextChar ();
		}

		// 显示下一个角色
		public void ShowNextChar () 
		{
			// At index 0 the hide step targets character 0 and the show step then makes it
			// visible, so hiding must come first. Once the index passes the end, the last
			// character is hidden and the start panel opens.
			if(_currentCharIndex >= _currentDialog.Count)
			{
				//最后一个角色也要回收
				_currentDialog[_currentCharIndex -1].gameObject.SetActive(false);

				ShowStartMesage ();
			}
			else
			{
				// 当前角色回收
				_currentDialog[System.Math.Max(0,_currentCharIndex-1)].gameObject.SetActive(false);
				// 下一个角色出现
				_currentDialog[_currentCharIndex].gameObject.SetActive(true);
			}
		}

		public void ShowStartMesage () {
			Shadow.SetActive (false);
			GameGUIManager.Instance.OpenStartPanel ();
		}

		public void OnBtnOkClick()
		{
			_currentCharIndex ++;
			// 按下OK按钮
			ShowNextChar ();
		}
		
	}
}
