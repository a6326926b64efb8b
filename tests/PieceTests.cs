/*
 * Moves the truck onto the level's pieces and checks their responses: the lane and heading lock,
 * gates, crash effects, cracked road, drums, the lever-worked door, animation speed and the
 * end-of-level score sequence. Drive places the truck at a z distance along the course, and Flag
 * reads one Animator bool.
 */
using UnityEngine;
using Xunit;

public class PieceTests : Game
{
	static bool Flag (string name, string flag)
	{
		bool value;
		// A flag that was never set counts as false.
		return Find (name).GetComponent<Animator> ().bools.TryGetValue (flag, out value) && value;
	}

	[Fact]
	public void TruckKeepsItsLaneAndHeading ()
	{
		GamePlay g = Level ();
		// After 0.3 seconds the truck is put back at x = 0 with its yaw zeroed, while its height,
		// distance and pitch stay.
		Do ("move Truck1(Clone) 5 1 40");
		g.PlayerVehicle.transform.eulerAngles = new Vector3 (10, 90, 0);
		Do ("wait 0.3");
		Assert.Equal (new Vector3 (0, 1, 40), g.PlayerVehicle.transform.position);
		Assert.Equal (new Vector3 (10, 0, 0), g.PlayerVehicle.transform.eulerAngles);
	}

	[Fact]
	public void GateOpensWhileInsideAndParkingGatesOpenOnLeaving ()
	{
		Level ();
		// The middle gate is open at z = 100 and closed again at 120. The parking gates stay shut
		// at 150 and open once the truck reaches 170.
		Drive (100);
		Assert.True (Flag ("Gate", "OpenGate"));
		Drive (120);
		Assert.False (Flag ("Gate", "OpenGate"));
		Drive (150);
		Assert.False (Flag ("GateLeft", "OpenGate"));
		Drive (170);
		Assert.True (Flag ("GateLeft", "OpenGate") && Flag ("GateRight", "OpenGate"));
	}

	[Fact]
	public void CrashMakesAnEffectAndVibratesOnlyWhilePlaying ()
	{
		Level ();
		// A crash at z = 200 vibrates and spawns an explosion that is gone after about two
		// seconds. After the level ends, the same crash does not vibrate.
		Assert.Contains ("Vibrate", Drive (200));
		Assert.True (Active ("explosion_asteroid(Clone)"));
		Do ("wait 2.1");
		Assert.False (Active ("explosion_asteroid(Clone)"));
		Drive (380);
		Drive (100);
		Assert.DoesNotContain ("Vibrate", Drive (200));
	}

	[Fact]
	public void CrackedRoadShakesThenFallsPieceByPiece ()
	{
		Level ();
		Transform cracks = Find ("Cracks").transform;
		Vector3 start = cracks.GetChild (0).localPosition;
		// At 250 the cracks start shaking. At 270 all eight pieces are unparented and given
		// rigidbodies within two seconds.
		Drive (250);
		Do ("wait 0.1");
		Assert.NotEqual (start, cracks.GetChild (0).localPosition);
		Drive (270);
		Do ("wait 2");
		Assert.Equal (0, cracks.childCount);
		for (int i = 1; i <= 8; i++) {
			Assert.Null (Find ("Piece" + i).transform.parent);
			Assert.NotNull (Find ("Piece" + i).GetComponent<Rigidbody> ());
		}
	}

	[Fact]
	public void DrumsFallOnce ()
	{
		Level ();
		Drive (300);
		Rigidbody drum = Find ("Drum3").GetComponent<Rigidbody> ();
		Assert.Equal (10, drum.mass);
		// Lowering the mass by hand and passing the drums again shows that their setup runs only
		// once.
		drum.mass = 1;
		Drive (340);
		Drive (300);
		Assert.Equal (1, drum.mass);
	}

	[Fact]
	public void LeverTapOpensTheStoneDoorOnce ()
	{
		Level ();
		// A tap away from the lever does nothing. A tap on it opens both doors, starts the lever
		// animation and hides the hint, and later taps do not reopen the doors.
		Do ("tap 20 20");
		Assert.False (Flag ("DoorLeft", "openClose"));
		Do ("tap 400 240");
		Assert.True (Flag ("DoorLeft", "openClose") && Flag ("DoorRight", "openClose"));
		Assert.True (Find ("leaver").GetComponent<Animator> ().enabled);
		Assert.False (Active ("Hint"));
		Find ("DoorLeft").GetComponent<Animator> ().SetBool ("openClose", false);
		Do ("tap 400 240");
		Assert.False (Flag ("DoorLeft", "openClose"));
	}

	[Fact]
	public void AnimationSpeedQuickensEveryChild ()
	{
		Level ();
		Assert.Equal (1.6f, Find ("Windmill1").GetComponent<Animator> ().speed);
		Assert.Equal (1.6f, Find ("Windmill2").GetComponent<Animator> ().speed);
	}

	[Fact]
	public void EnemyDownShowsTheHudAndShowScoreStopsTheTruck ()
	{
		GamePlay g = Level ();
		Do ("press GamePlay.enemyDown");
		Assert.True (Active ("UI 5"));
		Assert.False (Active ("UI 9"));
		// showScore raises drag to 5 and makes the truck kinematic within two seconds. The score
		// text is not refreshed between the 2- and 4-second checks but has been by 6.
		Do ("press GamePlay.showScore");
		Assert.Equal (5, g.PlayerVehicle.GetComponent<Rigidbody> ().drag);
		Do ("wait 2");
		Assert.True (g.PlayerVehicle.GetComponent<Rigidbody> ().isKinematic);
		string shown = Text ("score_txt");
		Assert.Equal ("Time : " + (int)timer.timeLeft, shown);
		Do ("wait 2");
		Assert.Equal (shown, Text ("score_txt"));
		Do ("wait 2");
		Assert.Equal ("Time : " + (int)timer.timeLeft, Text ("score_txt"));
		Assert.NotEqual (shown, Text ("score_txt"));
	}
}
