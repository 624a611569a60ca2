/*
 * Lets an element hand itself back to the factory set through addFactory, which must be called
 * before DeleteFromUsed.
 */
using UnityEngine;

public class AbstractTag : Abstract {
	protected AbstractElementFactory abstractElementFactory;

	public void addFactory(AbstractElementFactory inabstractElementFactory)
	{
		this.abstractElementFactory = inabstractElementFactory;
	}
	//निकाळ
	public virtual void DeleteFromUsed()
	{
		abstractElementFactory.DeleteCurrent(this);
	}
	public virtual void ReStart()
	{
		
	}

}
