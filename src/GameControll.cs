using UnityEngine;

public class GameControll : MonoBehaviour {

	//Loading done
	public static bool iLoad;
	//Game paused
	public static bool pause;

	void Start ()
	{
		iLoad = true;
	}
}
