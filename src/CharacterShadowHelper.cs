/*
 * Forwards the camera's pre-cull and post-render callbacks to the parent's CharacterShadow,
 * looking it up again on every call.
 */
using UnityEngine;

[AddComponentMenu("")] // Suppress adding to components menu
public class CharacterShadowHelper : MonoBehaviour
{
	void OnPreCull()
	{
		CharacterShadow script = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		script.OnPreCull();
	}

	void OnPostRender()
	{
		CharacterShadow script = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		script.OnPostRender();
	}
}
