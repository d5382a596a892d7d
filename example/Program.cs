//Plays Unity's part: makes the scene, sends Start, then Update each frame.
using UnityEngine;

public class Program {

	//Blank placeholder prefab, its length on z
	static Transform Prefab (string name, float length)
	{
		Transform prefab = new GameObject (name).transform;
		prefab.localScale = new Vector3 (1, 1, length);
		return prefab;
	}

	static void Main ()
	{
		//Scene
		GameObject scene = new GameObject ("Scene");
		scene.AddComponent<GameControll> ();
		scene.AddComponent<AnimationManager> ();
		Generation generation = scene.AddComponent<Generation> ();

		//Prefabs
		generation.blockPrefab = new Transform[] { Prefab ("Block", 4), Prefab ("Block", 6) };
		generation.obstraclePrefab = new Transform[] { Prefab ("Obstracle", 5), Prefab ("Obstracle", 8) };
		generation.floorPrefab = Prefab ("Floor", 10);

		scene.SendMessage ("Start");

		//30 seconds at 50 frames a second
		Time.deltaTime = 0.02f;
		for (int frame = 1; frame <= 30 * 50; frame++) {
			scene.SendMessage ("Update");
			if (frame % 50 == 0) {
				System.Console.WriteLine ("time " + frame / 50 + " s, distance " + Generation.Distance.ToString ("0.00") + ", speed " + Generation.speed);
			}
		}
	}
}
