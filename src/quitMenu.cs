using UnityEngine;

/// <summary>
/// The "Quit Menu" object; AdPlayer sets doNotShowResume while an ad hides it.
/// </summary>
public class quitMenu : MonoBehaviour {
	public bool doNotShowResume;
}
