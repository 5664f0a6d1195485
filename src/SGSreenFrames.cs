/*
 * Select deactivates the group at the stored index, which starts at 0, then activates the group at
 * the given index.
 */
using System.Collections.Generic;
using UnityEngine;



public class SGSreenFrames : MonoBehaviour {

	public List<FrameGruop> FrameGruops;
	private int _selectedIndex ; 

	public void Select(int index)
	{
		FrameGruops[_selectedIndex].DeActivateGroup();
		_selectedIndex = index;
		FrameGruops[_selectedIndex].ActivateGroup();
	}
}
