/*
 * Builds each scene in code and registers the builders by name in Engine.scenes, where
 * Engine.Start and Application.LoadLevel look them up after clearing the previous scene. Small
 * helpers create named objects placed by z and x, text labels, images, sprite lists, box colliders
 * and animators, and each scene method then assigns script fields to what it built. AddComponent
 * runs Awake at once, before the fields below it are set, so scripts see those fields only from
 * Start, on the next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's five scenes in code, with the objects and fields their scripts use.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.scenes ["Splash"] = Splash;
		Engine.scenes ["MainMenu"] = MainMenu;
		Engine.scenes ["Vehicleselect"] = Vehicleselect;
		Engine.scenes ["LevelSelection"] = LevelSelection;
		Engine.scenes ["Level1"] = Level1;
	}

	/// <summary>
	/// Parameter order is z before x, and y is always 0: Obj("Obstacle", null, 200) sits at local
	/// (0, 0, 200).
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float z = 0, float x = 0)
	{
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		// Set after parenting, so the offset is measured from the parent.
		g.transform.localPosition = new Vector3 (x, 0, z);
		return g;
	}

	static Text Label (string name, GameObject parent = null, string text = "")
	{
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Img (string name, GameObject parent = null)
	{
		return Obj (name, parent).AddComponent<Image> ();
	}

	static Sprite[] Sprites (params string[] names)
	{
		return names.Select (n => new Sprite (n)).ToArray ();
	}

	/// <summary>
	/// The box is centred on the object, so a size of 6 reaches 3 units each way.
	/// </summary>
	static GameObject Box (GameObject g, float x, float y, float z, bool trigger, string tag = "Untagged")
	{
		Collider c = g.AddComponent<Collider> ();
		c.size = new Vector3 (x, y, z);
		c.isTrigger = trigger;
		g.tag = tag;
		return g;
	}

	static Animator Anim (string name, GameObject parent, float z = 0, float x = 0)
	{
		return Obj (name, parent, z, x).AddComponent<Animator> ();
	}

	static void Splash ()
	{
		Obj ("Splash").AddComponent<Splash> ();
		Obj ("LoadingScreen").AddComponent<LoadingScreen> ().loadingTexture = new Texture ("loading");
	}

	static void MainMenu ()
	{
		GameObject menu = Obj ("MainMenu");
		menu.AddComponent<AudioSource> ();
		MainMenuBttn_Click m = menu.AddComponent<MainMenuBttn_Click> ();
		Label ("ScoreText");
		m.soudnBttn = Img ("SoundButton");
		m.soundBttnTexture = Sprites ("sound_on", "sound_off");
		m.warning_panel = Label ("QuitWarning", null, "Quit the game?").gameObject;
		// Starts inactive, so Find and the host's show command skip it until a script activates
		// it.
		m.warning_panel.SetActive (false);
	}

	static void Vehicleselect ()
	{
		CarSelection s = Obj ("CarSelection").AddComponent<CarSelection> ();
		s.TotalCoin = Label ("TotalCoin");
		s.car_ = Img ("Car");
		s.car = Sprites ("car1", "car2");
		s.lockIcon = new[] { Img ("Lock") };
		GameObject buy = Obj ("Buy");
		s.buy = buy.AddComponent<Button> ();
		s.BuyText = new[] { Label ("BuyText", buy, "BUY").gameObject };
		s.CostText = new[] { Label ("CostText", Obj ("Price")).gameObject };
		s.specs = new[] { Img ("Speed"), Img ("Power"), Img ("Load") };
		s.storePanel = Label ("StorePanel", null, "Not enough coins: visit the store").gameObject;
		Obj ("Next").AddComponent<Button> ();
		Obj ("Prev").AddComponent<Button> ();
	}

	static void LevelSelection ()
	{
		GameObject g = Obj ("LevelSelection");
		g.AddComponent<AudioSource> ();
		LevelSelection l = g.AddComponent<LevelSelection> ();
		l.minSwipeDistX = l.minSwipeDistY = 50;
		l.btnContainer = Img ("Levels");
		// Twenty buttons, Level1 to Level20, go under Levels, each with a Number label and three
		// Star images.
		for (int i = 1; i <= 20; i++) {
			GameObject b = Obj ("Level" + i, l.btnContainer.gameObject);
			b.AddComponent<Button> ();
			Label ("Number", b);
			GameObject stars = Obj ("Stars", b);
			for (int j = 0; j < 3; j++)
				Img ("Star", stars);
		}
	}

	static void Level1 ()
	{
		GameObject gp = Obj ("GamePlay", null, -20);
		gp.AddComponent<TrollyManagement> ();
		GamePlay g = gp.AddComponent<GamePlay> ();
		gp.AddComponent<soundControll> ();
		gp.AddComponent<AD> ();
		gp.AddComponent<AudioSource> ().enabled = false;

		// Thirteen empty panels, "UI 0" to "UI 12"; the lines below fill 0, 1, 2, 3, 5, 6, 10 and
		// 12 and leave the rest empty.
		g.UI = Enumerable.Range (0, 13).Select (i => Obj ("UI " + i)).ToArray ();
		LevelEndStat end = g.UI [0].AddComponent<LevelEndStat> ();
		end.title = Label ("Title", g.UI [0]);
		end.stonesText = Label ("Stones", g.UI [0]);
		end.timeText = Label ("Time", g.UI [0]);
		end.fuelText = Label ("Fuel", g.UI [0]);
		g.stars = Obj ("stars", g.UI [0]);
		for (int i = 0; i < 3; i++)
			Img ("Star", g.stars);
		Label ("Message", g.UI [1], "LEVEL FAILED");
		Label ("Message", g.UI [2], "ALL LEVELS COMPLETE");
		Label ("Message", g.UI [3], "PAUSED");
		g.UI [6].AddComponent<Image> ();
		g.StartSprite = Sprites ("ready", "go");
		Label ("Message", g.UI [12], "More time for 100 coins?");
		g.tut = new[] { Label ("tut0", g.UI [10], "Tilt to drive").gameObject, Label ("tut1", g.UI [10], "Use the pedals").gameObject };
		Label ("P_txt", g.UI [5]);
		Label ("parking_txt", g.UI [5]);
		Label ("Distance_mesh", g.UI [5]);
		// Added on the label itself, so the timer's GetComponent<Text> finds it.
		Label ("Timer", g.UI [5]).gameObject.AddComponent<timer> ();
		g.totalPath = Obj ("totalPath", g.UI [5]).AddComponent<Slider> ();
		// totalPath runs to 100, while fuel keeps the Slider's default maximum of 1.
		g.totalPath.maxValue = 100;
		g.fuel = Obj ("fuel", g.UI [5]).AddComponent<Slider> ();
		Label ("score_txt");

		g.trackPostion = Obj ("trackPostion");
		g._EnemyPosition = Obj ("_EnemyPosition");
		// Eight markers 50 apart along z, from 0 to 350.
		for (int i = 0; i < 8; i++)
			Obj ("Marker" + i, g._EnemyPosition, i * 50).AddComponent<Renderer> ();
		g.LevelPath = Enumerable.Range (1, 20).Select (i => Obj ("Path" + i)).ToArray ();
		GameObject effect = Obj ("explosion_asteroid");
		g.Players = new[] { Truck ("Truck1", effect), Truck ("Truck2", effect) };
		// The paths, the effect and both trucks leave the live lists, so they get no frames or
		// contacts until Instantiate copies them.
		foreach (GameObject prefab in g.LevelPath.Append (effect).Concat (g.Players))
			Engine.Prefab (prefab);

		// The track runs along z: gate trigger at 100, parking gates at 150, a solid obstacle at
		// 200, crack at 250, drums at 300 and the parking trigger at 380.
		Box (Obj ("OpenGate", Anim ("Gate", null, 100).gameObject), 6, 4, 2, true, "OpenGate");
		GameObject gates = Obj ("ParkingGates", null, 150);
		Anim ("GateLeft", gates, 0, -2);
		Anim ("GateRight", gates, 0, 2);
		Box (Obj ("ParkingGate", gates), 6, 4, 2, true, "ParkingGate");
		Box (Obj ("Obstacle", null, 200), 2, 2, 2, false, "collision");
		CrackRoad crack = Box (Obj ("CrackRoad", null, 250), 6, 4, 6, true).AddComponent<CrackRoad> ();
		crack.vibrateObject = Obj ("Cracks", crack.gameObject);
		for (int i = 1; i <= 8; i++)
			Obj ("Piece" + i, crack.vibrateObject);
		DrumContainer drums = Box (Obj ("DrumContainer", null, 300), 6, 4, 4, true).AddComponent<DrumContainer> ();
		drums.drumContainer = Obj ("Drums", drums.gameObject);
		for (int i = 1; i <= 3; i++)
			Obj ("Drum" + i, drums.drumContainer);
		Box (Obj ("Parking", null, 380), 6, 4, 6, true).AddComponent<ParkingTrigger> ();

		Leaver leaver = Obj ("Leaver").AddComponent<Leaver> ();
		// The lever scene is built 50 units along x, away from the track.
		leaver.camera = Obj ("LeverCamera", null, 0, 50).AddComponent<Camera> ();
		GameObject door = Obj ("StoneDoor", null, 10, 50);
		Anim ("DoorLeft", door, 0, -1);
		Anim ("DoorRight", door, 0, 1);
		leaver.liver = Box (Obj ("leaver", door), 1, 1, 1, false);
		leaver.liver.AddComponent<Animator> ().enabled = false;
		Obj ("Hint", leaver.liver);
		leaver.readyForGateOpen = true;

		GameObject windmills = Obj ("Windmills", null, 0, -50);
		windmills.AddComponent<AnimationSpeed> ();
		Anim ("Windmill1", windmills);
		Anim ("Windmill2", windmills);
	}

	/// <summary>
	/// Each truck is a solid, kinematic 2 x 2 x 4 box whose driving scripts start disabled, with a
	/// trigger bed one unit toward -z from its centre.
	/// </summary>
	static GameObject Truck (string name, GameObject effect)
	{
		GameObject car = Box (Obj (name), 2, 2, 4, false);
		car.AddComponent<Rigidbody> ().isKinematic = true;
		car.AddComponent<CarGameplay> ().partical_prefab = effect;
		car.AddComponent<CarController> ().enabled = false;
		car.AddComponent<CarAudio> ().enabled = false;
		car.AddComponent<CarUserControl> ().enabled = false;
		GameObject bed = Box (Obj ("Bed", car, -1), 2, 2, 2, true);
		bed.AddComponent<StoneTrigger> ();
		// The twenty 0.2 cubes all sit at the bed's centre, so on the first physics step after
		// Instantiate copies a truck, StoneTrigger gets twenty entries and counts 20.
		for (int i = 1; i <= 20; i++)
			Box (Obj ("Stone" + i, bed), 0.2f, 0.2f, 0.2f, false, "Stone");
		return car;
	}
}
