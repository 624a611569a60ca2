/*
 * Static event hub for item collection, collider deactivation and game loss. Each raiser checks
 * for subscribers first, so calling it with none does nothing.
 */
using UnityEngine;

public class EventDelegateS : MonoBehaviour
{

	public delegate void ItemsCollectedDelegate(int points);
	public static event ItemsCollectedDelegate OnItemCollected;

	public delegate void DeatvateCollidersdelegate();
	public static event DeatvateCollidersdelegate onDeActvateCollider;
	
	public delegate void DelegateGameLoss();
	public static event DelegateGameLoss onGameLoss;

	public static void ItemCollected(int points)
	{
		if(OnItemCollected!=null)
		{
			OnItemCollected(points);
		}
	}

	public static void DeatvateCollider()
	{
		if(onDeActvateCollider!=null)
		{
			onDeActvateCollider();
		}
	}

	public static void GameLoss()
	{
		if(onGameLoss!=null)
		{
			onGameLoss();
		}
	}
}
