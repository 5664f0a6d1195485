/*
 * Shows or hides its object in Start by one feature flag. Trophies read BuildProperties.Instance,
 * while extras and bonus levels read ProjectSettings.I, so those instances must exist before
 * Start.
 */
using UnityEngine;
using TimeManagerEngine;

public class CheckBuildProperties : MonoBehaviour {

	public enum PropertiesTypeEnum
	{
		Trophies,
		ExstrasPanel,
		BonuseLevels,
	}

	public PropertiesTypeEnum PropertiesType;

	void Start () 
	{
		switch(PropertiesType)
		{
		case PropertiesTypeEnum.Trophies:
			this.gameObject.SetActive(BuildProperties.Instance.NeedTrophies);
			break;
		case PropertiesTypeEnum.ExstrasPanel:
			this.gameObject.SetActive(ProjectSettings.I.IsExstrasEnabled);
			break;		
		case PropertiesTypeEnum.BonuseLevels:
			this.gameObject.SetActive(ProjectSettings.I.IsBonuseLevelsEnabled);
			break;			
		}
	}
}
