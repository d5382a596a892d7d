/*
 * Tests the track builder Generation in a scene run by hand, as the example's Main does. Play
 * resets the static flags shared by all tests, adds the components with short placeholder prefabs
 * and sends Start. Row reads Generation's private arrays through reflection. Frame then compares z
 * positions taken before and after one Update.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GenerationTests {

	/// <summary>
	/// Names of the private Transform arrays in Generation, read by Row
	/// </summary>
	static readonly string[] Rows = { "blocks", "obstracles", "floors" };

	//Scene as Unity holds it, started, with the game running once loading is done
	static Generation Play (GameObject scene)
	{
		// Static flags outlive each test, so each run resets them; GameControll's Start then sets
		// iLoad back to true
		GameControll.iLoad = false;
		GameControll.pause = false;
		// True here because Play adds no AnimationManager; a scene that already has one gets false
		// again from its Start
		AnimationManager.aniComplite = true;
		Controller.iDie = false;
		Controller.iFly = false;
		Time.deltaTime = 0.02f;
		scene.AddComponent<GameControll> ();
		Generation generation = scene.AddComponent<Generation> ();
		generation.blockPrefab = new Transform[] { Piece (4), Piece (6) };
		generation.obstraclePrefab = new Transform[] { Piece (5), Piece (8) };
		generation.floorPrefab = Piece (10);
		scene.SendMessage ("Start");
		return generation;
	}

	static Transform Piece (float length)
	{
		Transform piece = new GameObject ("Piece").transform;
		piece.localScale = new Vector3 (1, 1, length);
		return piece;
	}

	//A row, private to Generation as in Unity
	static Transform[] Row (Generation generation, string name)
	{
		// Gives the live array, so later reads see positions after later frames
		return (Transform[])typeof (Generation).GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (generation);
	}

	//Where a piece lies end to end after the previous one
	static float After (Transform previous, Transform piece)
	{
		// A piece of length 6 after one at z 0 of length 4 lies at 0 + 2 + 3 = 5
		return previous.position.z + previous.localScale.z / 2 + piece.localScale.z / 2;
	}

	//Plays one frame, and returns how far toward the player each piece moved
	static Dictionary<Transform, float> Frame (Generation generation)
	{
		Dictionary<Transform, float> moved = new Dictionary<Transform, float> ();
		foreach (string name in Rows) {
			foreach (Transform piece in Row (generation, name)) {
				moved [piece] = piece.position.z;
			}
		}
		generation.gameObject.SendMessage ("Update");
		// Walks a copy of the keys, since the loop writes into the dictionary
		foreach (Transform piece in new List<Transform> (moved.Keys)) {
			moved [piece] = moved [piece] - piece.position.z;
		}
		return moved;
	}

	[Fact]
	public void StartLaysOutTheTrack ()
	{
		Generation generation = Play (new GameObject ("Scene"));
		int count = Row (generation, "blocks").Length;
		// Count lies between 15 and 49, both included
		Assert.InRange (count, 15, 49);
		Assert.Equal (50, Row (generation, "obstracles") [0].position.z);
		foreach (string name in Rows) {
			Transform[] row = Row (generation, name);
			Assert.Equal (count, row.Length);
			// Floors show indices 0 to 6, blocks and obstacles 0 to 3
			int shown = name == "floors" ? 6 : 3;
			for (int i = 0; i < count; i++) {
				Assert.Equal (i <= shown, row [i].gameObject.activeSelf);
				Assert.Equal ("Generated Map", row [i].parent.gameObject.name);
				if (i > 0) {
					Assert.Equal (After (row [i - 1], row [i]), row [i].position.z, 0.001f);
				}
			}
		}
		Assert.Equal (10, Generation.speed);
		Assert.Equal (0, Generation.Distance);
	}

	[Fact]
	public void UpdateMovesTheTrackAndShowsNearPieces ()
	{
		Generation generation = Play (new GameObject ("Scene"));
		foreach (KeyValuePair<Transform, float> moved in Frame (generation)) {
			// 10 speed, 0.02 s and a factor of 1.2 give 0.24 per frame
			Assert.Equal (10 * 0.02f * 1.2f, moved.Value, 0.001f);
			// A hidden piece must lie at least 100 from the origin
			Assert.True (moved.Key.gameObject.activeSelf || Vector3.Distance (Vector3.zero, moved.Key.position) >= 100);
		}
		Assert.Equal (0.1f, Generation.Distance, 0.0001f);

		//Flying doubles the move, not the distance
		Controller.iFly = true;
		// 0.48 per frame, while distance grows by the same 0.1 as before
		Assert.All (Frame (generation).Values, moved => Assert.Equal (2 * 10 * 0.02f * 1.2f, moved, 0.001f));
		Assert.Equal (0.2f, Generation.Distance, 0.0001f);
	}

	[Fact]
	public void SpeedStepsUpWithDistanceToItsMax ()
	{
		Generation generation = Play (new GameObject ("Scene"));
		// One frame adds 0.1, so distance goes from 49.95 to 50.05 and crosses the first step
		Generation.Distance = 49.95f;
		generation.gameObject.SendMessage ("Update");
		Assert.Equal (10.5f, Generation.speed);
		Assert.Equal (100, generation.speedAddDistance);

		// A 0.5 step would give 14.3, so 14 shows the cap
		Generation.speed = 13.8f;
		Generation.Distance = 100;
		generation.gameObject.SendMessage ("Update");
		Assert.Equal (14, Generation.speed);
	}

	[Fact]
	public void PassedPiecesAreHiddenAndPutAfterTheirNeighbour ()
	{
		Generation generation = Play (new GameObject ("Scene"));
		// 3000 frames at 0.02 s is 60 seconds of play
		for (int frame = 0; frame < 3000; frame++) {
			foreach (KeyValuePair<Transform, float> moved in Frame (generation)) {
				//Hidden when put at the far end
				Assert.True (moved.Value > 0 || !moved.Key.gameObject.activeSelf);
			}
		}
		//None is left behind, and each row is a ring: all but the rearmost piece follow the one before
		foreach (string name in Rows) {
			Transform[] row = Row (generation, name);
			int following = 0;
			for (int i = 0; i < row.Length; i++) {
				Assert.True (row [i].position.z >= -row [i].localScale.z - 0.2f);
				// Index 0 compares with the last piece, so the row wraps
				if (System.Math.Abs (After (row [(i + row.Length - 1) % row.Length], row [i]) - row [i].position.z) < 0.01f) {
					following++;
				}
			}
			// Exactly one piece, the rearmost, breaks the chain
			Assert.Equal (row.Length - 1, following);
		}
	}

	[Fact]
	public void TrackHoldsStillUntilTheGameRuns ()
	{
		GameObject scene = new GameObject ("Scene");
		// Added before Play, so its Start runs with the others and its Update comes first in each
		// frame
		scene.AddComponent<AnimationManager> ();
		Generation generation = Play (scene);
		Transform piece = Row (generation, "blocks") [0];

		//Start animation, 2 seconds
		for (int frame = 0; frame < 99; frame++) {
			scene.SendMessage ("Update");
		}
		Assert.Equal (0, piece.position.z);
		Assert.Equal (0, Generation.Distance);
		scene.SendMessage ("Update");
		// After 101 frames the countdown is below zero, however the 100th frame rounds
		scene.SendMessage ("Update");
		Assert.True (Generation.Distance > 0);

		//Loading, paused, dead
		float z = piece.position.z;
		GameControll.iLoad = false;
		scene.SendMessage ("Update");
		GameControll.iLoad = true;
		GameControll.pause = true;
		scene.SendMessage ("Update");
		GameControll.pause = false;
		Controller.iDie = true;
		scene.SendMessage ("Update");
		// None of the three blocked frames moved the piece
		Assert.Equal (z, piece.position.z);
	}
}
