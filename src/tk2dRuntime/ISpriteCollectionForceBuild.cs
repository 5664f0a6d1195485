using UnityEngine;

namespace tk2dRuntime
{	
	public interface ISpriteCollectionForceBuild {
	    /// <summary>
	    /// If your package (or fraction of) uses a specific tk2dSpriteCollectionData, make this return TRUE.
	    /// Otherwise return FALSE, and ForceBuild will not be called.
	    /// </summary>
	    /// <param name="spriteCollection">
	    /// The sprite collection in question. Return TRUE if used, FALSE if not.
	    /// </param>
	    bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
	
	    /// <summary>
	    /// tk2dSpriteCollectionData forcebuild notification.
	    /// </summary>
	    void ForceBuild();
    }
}
