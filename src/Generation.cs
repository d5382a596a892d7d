/*
 * Builds an endless track from three rows of reused pieces (blocks, obstracles, floors) and
 * scrolls them toward the origin along negative z. Start creates a random number of each, lays
 * them end to end under one parent object and hides the farther ones. Update runs only while flags
 * held by other classes allow play. It adds to the static Distance, calls AddSpeed at each
 * threshold, moves every piece, shows pieces that come near the origin and moves pieces that have
 * passed behind to sit after the piece before them.
 */
using UnityEngine;

public class Generation : MonoBehaviour {

	//Distance 
	public static float Distance;
	//Speed set for inspector
	public static float speed = 10f;
	 
	//Block prefab for inspector
	public Transform[] blockPrefab;
	public Transform[] obstraclePrefab;
	public Transform floorPrefab;

	//Arrays
	private Transform[] blocks;
	private Transform[] obstracles;
	private Transform[] floors;

	//Start count blocks
	int StartBlockCount;
	//Nextposition
	float nextPosition = 0;
	float nextPositionFloor = 0;

	//Y axis
	public float posY = -0.75f;

	/// <summary>
	/// Obstracles start 50 units farther along z than blocks and floors.
	/// </summary>
	float nextPositionObstracles = 50;

	//Add speed date
	public float speedAddDistance = 50f;
	public float speedAdd = 0.5f;
	public float speedMax = 14;

	/// <summary>
	/// Multiplier on movement: 2 while flying, 1 otherwise.
	/// </summary>
	int cofSpeed = 1;

	void Start ()
	{
		//Set default speed
		speed = 10;

		//Random start blocks count
		StartBlockCount = Random.Range (15, 50);
		// Integer Random.Range excludes its upper bound, so there are 15 to 49 pieces per row; all
		// three arrays share this count.
		blocks = new Transform[StartBlockCount];
		obstracles = new Transform[StartBlockCount];
		floors = new Transform[StartBlockCount];

		//Empty for blocks
		GameObject EmptyBlocks = new GameObject ("Generated Map");

		//Generation blocks
		for (int i = 0; i < StartBlockCount; i++) {
		
			blocks [i] = Instantiate (blockPrefab [Random.Range (0, blockPrefab.Length)]);
			blocks [i].transform.SetParent (EmptyBlocks.transform);
			if (i != 0) {
				// Centers are spaced by half this piece's z-scale plus half the previous one's, so
				// pieces touch: lengths 10 and 6 give a step of 8.
				nextPosition = nextPosition + blocks [i].localScale.z / 2 + blocks [i - 1].localScale.z / 2;
			}
			blocks [i].Translate (0, posY, nextPosition);

			//Obstracles

			obstracles [i] = Instantiate (obstraclePrefab [Random.Range (0, obstraclePrefab.Length)]);
			obstracles [i].transform.SetParent (EmptyBlocks.transform);
			if (i != 0) {
				nextPositionObstracles = nextPositionObstracles + obstracles [i].localScale.z / 2 + obstracles [i - 1].localScale.z / 2;
			}

			obstracles [i].Translate (0, posY, nextPositionObstracles);

			//Floor
			floors [i] = Instantiate (floorPrefab);
			floors [i].transform.SetParent (EmptyBlocks.transform);
			if (i != 0) {
				nextPositionFloor = nextPositionFloor + floors [i].localScale.z / 2 + floors [i - 1].localScale.z / 2;
			}

			floors [i].Translate (0, posY, nextPositionFloor);
			//Deacticave faster
			if (i > 3) {
				// Blocks and obstracles after index 3 and floors after index 6 start hidden;
				// Update shows them once they come within 100 units of the origin.
				blocks [i].gameObject.SetActive (false);
				obstracles [i].gameObject.SetActive (false);
			}

			if (i > 6) {
				floors [i].gameObject.SetActive (false);
			}

		}
		Distance = 0;
	}

	void Update ()
	{
		//If loading done and animation complite and not dead
		if (GameControll.iLoad && GameControll.pause == false && AnimationManager.aniComplite == true && Controller.iDie == false) {

			//Do more speed by flyCards
			if (Controller.iFly == true) {
				cofSpeed = 2;
			} else {
				cofSpeed = 1;
			}

			//Add distance on frame
			Distance = Distance + speed / 2 * Time.deltaTime;

			// Distance grows at half the speed per second: at speed 10 that is 5 per second, so
			// the first threshold of 50 comes after about 10 seconds.
			if (Distance >= speedAddDistance) {
				
				AddSpeed ();

			}

			//Move blocks
			foreach (Transform block in blocks) {

				// Pieces move at 1.2 × speed × cofSpeed units per second, for example 12 at speed
				// 10 or 24 while flying.
				block.Translate (0, 0, -(speed * Time.deltaTime) * 1.2f * cofSpeed);

				if (Vector3.Distance (Vector3.zero, block.transform.position) < 100.0f) {
					block.gameObject.SetActive (true);
				}

			}

			foreach (Transform obstracle in obstracles) {

				obstracle.Translate (0, 0, -(speed * Time.deltaTime) * 1.2f * cofSpeed);

				if (Vector3.Distance (Vector3.zero, obstracle.transform.position) < 100.0f) {
					obstracle.gameObject.SetActive (true);
				}

			}

			foreach (Transform floor in floors) {

				floor.Translate (0, 0, -(speed * Time.deltaTime) * 1.2f * cofSpeed);

				if (Vector3.Distance (Vector3.zero, floor.transform.position) < 100.0f) {
					floor.gameObject.SetActive (true);
				}
			}

			//Set new positon 
			for (int i = 0; i < StartBlockCount; i++) {
				// A piece is recycled once its z drops below minus its own length minus 0.2, so it
				// is fully behind the origin.
				if (blocks [i].transform.position.z < -blocks [i].transform.localScale.z - 0.2f) { 

					blocks [i].gameObject.SetActive (false);

					if (i == 0) {
						// Index 0 follows the last element, so each row forms a loop. The new
						// position uses the neighbour's position after this frame's move.
						blocks [i].transform.position = new Vector3 (0, posY, blocks [i].transform.localScale.z / 2 + blocks [StartBlockCount - 1].localScale.z / 2 + blocks [StartBlockCount - 1].transform.position.z);
					} else {
						blocks [i].transform.position = new Vector3 (0, posY, blocks [i].transform.localScale.z / 2 + blocks [i - 1].localScale.z / 2 + blocks [i - 1].transform.position.z);
					}
				}

				if (obstracles [i].transform.position.z < -obstracles [i].transform.localScale.z - 0.2f) { 

					obstracles [i].gameObject.SetActive (false);

					if (i == 0) {
						obstracles [i].transform.position = new Vector3 (0, posY, obstracles [i].transform.localScale.z / 2 + obstracles [StartBlockCount - 1].localScale.z / 2 + obstracles [StartBlockCount - 1].transform.position.z);
					} else {
						obstracles [i].transform.position = new Vector3 (0, posY, obstracles [i].transform.localScale.z / 2 + obstracles [i - 1].localScale.z / 2 + obstracles [i - 1].transform.position.z);
					}
				}

				if (floors [i].transform.position.z < -floors [i].transform.localScale.z - 0.2f) { 

					floors [i].gameObject.SetActive (false);

					if (i == 0) {
						floors [i].transform.position = new Vector3 (0, posY, floors [i].transform.localScale.z / 2 + floors [StartBlockCount - 1].localScale.z / 2 + floors [StartBlockCount - 1].transform.position.z);
					} else {
						floors [i].transform.position = new Vector3 (0, posY, floors [i].transform.localScale.z / 2 + floors [i - 1].localScale.z / 2 + floors [i - 1].transform.position.z);
					}
				}
			}
		}
	}

	//Add speed
	void AddSpeed ()
	{
		speed = speed + speedAdd;
		// Thresholds double (50, 100, 200…), so increases come less often. Speed is clamped:
		// starting at 10, adding 0.5 reaches 14 after 8 increases.
		speedAddDistance = speedAddDistance * 2;
		if (speed > speedMax) {
			speed = speedMax;
		}
	}
}
