/*
 * Shows a popup panel describing one achievement. Show looks up the title and body keys for the
 * element's type, localizes both, commits the two text meshes so the new text is drawn, sets the
 * icon from the trophy atlas by the given sprite name and activates the panel. Hide only
 * deactivates the panel. The looked-up keys are kept in fields and overwritten on each call.
 */
using UnityEngine;

namespace TimeManagerEngine {
public class AchievementDescription : wqLocalSingletonBehaviour<AchievementDescription>
{
    private const float ACHIEVEMENT_DESCRIPTION_Y_OFFSET = 180;

    public tk2dTextMesh titleLabel;
	public tk2dTextMesh bodyLabel;

    public GameObject panel;
    public tk2dSpriteCollectionData trophieAtlas;
    public tk2dSprite Icon;

    private Vector3 targetPos = Vector3.zero;
    private string strTitle = string.Empty;
    private string strBody = string.Empty;

    public void Show( AchievementElement targetObj, float offsetDirection, string spriteName ) 
    {
        GameConsts.GetTrophieStrings(targetObj.type, out strTitle, out strBody);
        titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);
        titleLabel.Commit ();
        bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
        bodyLabel.Commit ();

        Icon.SetSprite(trophieAtlas, spriteName);

        panel.SetActive( true );
	}

	public void Hide()
   	{
   		panel.SetActive( false );
   	}
}
}
