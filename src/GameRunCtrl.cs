/*
 * Keeps the round's state: Awake publishes the instance, and each Update reads the pause from
 * timeScale and, until a win or loss, counts gameTime down by scaled time, setting isLose at zero.
 */
using UnityEngine;

public class GameRunCtrl : MonoBehaviour {
	public bool ispause;
	public bool iswin;
	public bool isLose;
	public float gameTime;
	public ShipDir shipdir;
	public MotoDir motodir;
	public Transform sprayJoyStick;

	static GameRunCtrl instance = null;
	public static GameRunCtrl GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}
	void Update()
	{
		// The pause menu stops time while it is shown.
		ispause = Time.timeScale == 0;
		if (!iswin && !isLose)
		{
			gameTime -= Time.deltaTime;
			if (gameTime <= 0)
			{
				isLose = true;
			}
		}
	}
}
