using UnityEngine;

public class Controller : MonoBehaviour {

	//Player dead
	public static bool iDie;
	//Player flies on a fly card
	public static bool iFly;
}
