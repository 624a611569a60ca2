/*
 * Static event hub for points gained and game over. PointsGain and GameOver raise their events
 * only when a handler is subscribed, so with no subscribers a call does nothing.
 */
using UnityEngine;

public class DataCenter : MonoBehaviour 
{

	public delegate void ExtraPointsGainDelegate(int points);
	public static event ExtraPointsGainDelegate onPointsGain;
	
	public delegate void GameOverDelegte();
	public static event GameOverDelegte onGameOver; 

	public static int oldHighScore;
	public static int CurrentPoints = 0;
	void Start () 
	{
		
	}
	void Update () {
		
	}
	public static void PointsGain(int points)
	{
		if(onPointsGain != null)
		{
			onPointsGain(points);
		}
	}
	public static void GameOver()
	{
		if(onGameOver!=null)
		{
			onGameOver();
		}
	}
}
