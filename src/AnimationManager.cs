using UnityEngine;

public class AnimationManager : MonoBehaviour {

	//Start animation finished
	public static bool aniComplite;
	//Start animation length in seconds, set for inspector
	public float animationTime = 2f;

	void Start ()
	{
		aniComplite = false;
	}

	void Update ()
	{
		animationTime = animationTime - Time.deltaTime;
		if (animationTime <= 0) {
			aniComplite = true;
		}
	}
}
