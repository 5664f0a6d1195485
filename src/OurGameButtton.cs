/*
 * Exposes two inspector-editable link strings and an OnBtnClick handler for a button.
 */
using UnityEngine;

public class OurGameButtton : MonoBehaviour 
{
    public string AbdroidLink = "https://store.example/apps/collection/sample-studio";
    public string IOSLink = "https://store.example/developer/sample-studio";

	public void OnBtnClick() 
	{
	}
}
