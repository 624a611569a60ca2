/*
 * Caches the object's Transform and Renderer in Awake so subclasses read them through properties
 * only they can set.
 */
using UnityEngine;

public class Abstract : MonoBehaviour {
	Transform _singleTransform;
	Renderer _singleRenderer;

	public Transform singleTransform
	{
		get{return _singleTransform;}
		protected set{_singleTransform = value;}
	}
	public Renderer singleRenderer
	{
		get{return _singleRenderer;}
		protected set{_singleRenderer = value;}
	}


	public  virtual void Awake()
	{
		singleTransform = this.transform;
		// Holds null when the object has no Renderer.
		singleRenderer = GetComponent<Renderer>();
	}


}
