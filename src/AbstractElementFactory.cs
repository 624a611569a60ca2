using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of AbstractTag elements made from elementPrefab (a prefab holding one): GetNew hands out
/// a returned element (restarted) or a new copy; DeleteCurrent takes one back and hides it.
/// </summary>
public class AbstractElementFactory : Abstract {
	public GameObject elementPrefab;

	protected List<AbstractTag> usedElements = new List<AbstractTag>();
	protected List<AbstractTag> freeElements = new List<AbstractTag>();

	public AbstractTag GetNew()
	{
		AbstractTag element;
		if (freeElements.Count > 0) {
			element = freeElements[freeElements.Count - 1];
			freeElements.RemoveAt(freeElements.Count - 1);
			element.gameObject.SetActive(true);
			element.ReStart();
		} else {
			element = Instantiate(elementPrefab).GetComponent<AbstractTag>();
			element.addFactory(this);
		}
		usedElements.Add(element);
		return element;
	}

	public void DeleteCurrent(AbstractTag element)
	{
		if (usedElements.Remove(element)) {
			element.gameObject.SetActive(false);
			freeElements.Add(element);
		}
	}
}
