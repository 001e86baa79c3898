using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's scene is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's jobs, each scene built as the start builds it and run through the stand-in's frames.
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one. LoadLevel(0)
	/// empties the static scene list, and Scenes.Pixel(0, 5) is (400, 600), the top edge of level
	/// 1's view.
	/// </summary>
	public JobTests()
	{
		Application.LoadLevel(0);
		Input.keysHeld.Clear();
		Input.axes.Clear();
		Input.mousePosition = Scenes.Pixel(0, 5);
	}

	/// <summary>
	/// Time passed is frames times deltaTime: Run(39, 0.1f) is 3.9 s.
	/// </summary>
	static void Run(int frames, float deltaTime = 1 / 60f)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.RunFrame(deltaTime);
		}
	}

	/// <summary>
	/// Searches only active objects in the scene by name, and the first match wins.
	/// </summary>
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	static FireSpawnerBehavior Launcher() => Find<FireSpawnerBehavior>("Launcher");

	/// <summary>
	/// The press counts only in the first of these frames, because RunFrame clears pressed buttons
	/// at its end. The rest, 60 frames or one second by default, let the shot play out.
	/// </summary>
	static void Shoot(int frames = 60)
	{
		Input.PressButton("Fire1");
		Run(frames);
	}

	/// <summary>
	/// Compares to 3 decimal places, since positions come from float steps and rotations.
	/// </summary>
	static void AssertAt(float x, float y, GameObject go)
	{
		Assert.Equal(x, go.transform.position.x, 3);
		Assert.Equal(y, go.transform.position.y, 3);
	}

	[Fact]
	public void SplashAsksForTheMenuAfterFourSeconds()
	{
		Scenes.Build(0);
		// 3.9 s in, the level is still 0; two more frames make 4.1 s, and level 6 has been asked
		// for.
		Run(39, 0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Run(2, 0.1f);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsAskForLevelsOneToFive()
	{
		Scenes.Build(6);
		var menu = Find<ButtonScript>("Menu");
		for (int level = 1; level <= 5; level++)
		{
			// Calls LoadLevel1 to LoadLevel5 by name through reflection.
			typeof(ButtonScript).GetMethod("LoadLevel" + level).Invoke(menu, null);
			Assert.Equal(level, Application.loadedLevel);
		}
	}

	[Fact]
	public void CameraScrollsWhileWOrSIsHeldUntilItsCounterPassesTheDistance()
	{
		var camera = Scenes.Add<CameraMovement>("Main Camera");
		camera.Speed = 2;
		camera.MovementDistance = 5;
		Input.keysHeld.Add(KeyCode.W);
		Run(1, 0.5f);
		Assert.Equal(1, camera.transform.position.y);
		// The counter goes 0, 2, 4, 6 and stops past 5; then down from 6 to -6.
		Run(9, 0.5f);
		Assert.Equal(3, camera.transform.position.y);
		Input.keysHeld.Clear();
		Input.keysHeld.Add(KeyCode.S);
		// With S held, the counter steps from 6 down to -6 by 2. That is six moving frames of one
		// unit, taking the camera from 3 to -3.
		Run(10, 0.5f);
		Assert.Equal(-3, camera.transform.position.y);
	}

	[Fact]
	public void LauncherAimsAtTheMouseAndMovesWithinItsBoundary()
	{
		Scenes.Level1();
		GameObject launcher = GameObject.FindGameObjectWithTag("Player");
		launcher.transform.position = new Vector3(0, 2);
		Run(1, 0.5f);
		// The launcher started at y 2 and ends at y -4, the Boundary's yMin from Scenes.Level1,
		// after one frame.
		AssertAt(0, -4, launcher);
		// From the launcher at (0, -4), the point (3, -1) lies at (3, 3), a 45-degree aim, so its
		// x axis turns to (0.7071, 0.7071).
		Input.mousePosition = Scenes.Pixel(3, -1);
		Run(1, 0.5f);
		Vector3 aim = launcher.transform.rotation * new Vector3(1, 0);
		Assert.Equal(0.7071, aim.x, 3);
		Assert.Equal(0.7071, aim.y, 3);
		Input.axes["Horizontal"] = 1;
		Run(2, 0.5f);
		AssertAt(1, -4, launcher);
		Run(10, 0.5f);
		// Ten more frames would carry it past x 5, and xMax holds it there; xMin -5 does the same
		// on the way back.
		AssertAt(5, -4, launcher);
		Input.axes["Horizontal"] = -1;
		Run(20, 0.5f);
		AssertAt(-5, -4, launcher);
	}

	[Fact]
	public void Fire1SpawnsAFireballAtTheLauncherTakesAShotAndPlaysTheClip()
	{
		Scenes.Level1();
		Shoot(1);
		// The fireball found is the only one: the prefab from CreatePrefab stays outside the scene
		// and is never found.
		Assert.Equal(Launcher().transform.position, Assert.Single(Tagged("Fireball")).transform.position);
		Assert.Equal(4, Launcher().AmountOfShots);
		Assert.Same(Launcher().shot, Launcher().GetComponent<AudioSource>().lastPlayedClip);
	}

	[Fact]
	public void ShotsWaitForTheCooldownAndStopAtTheLast()
	{
		Scenes.Level1();
		Launcher().AmountOfShots = 2;
		// Frames of 0.05 s. Four presses yield only two fireballs, as AmountOfShots started at 2
		// and presses during the cooldown add none.
		Input.PressButton("Fire1");
		Run(1, 0.05f);
		Input.PressButton("Fire1");
		Run(2, 0.05f);
		Assert.Equal(1, Launcher().AmountOfShots);
		Input.PressButton("Fire1");
		Run(4, 0.05f);
		Input.PressButton("Fire1");
		Run(1, 0.05f);
		Assert.Equal(0, Launcher().AmountOfShots);
		Assert.Equal(2, Tagged("Fireball").Length);
	}

	[Fact]
	public void FireballHeadsWhereTheMouseWasAtSpawnAndGoesOnceOutOfView()
	{
		Scenes.Level1();
		Input.mousePosition = Scenes.Pixel(-3, 0);
		Shoot(2);
		GameObject fireball = Tagged("Fireball")[0];
		Input.mousePosition = Scenes.Pixel(5, -4);
		Run(1);
		// 0.2 a frame for two frames, toward (-3, 0) from (0, -4).
		AssertAt(-0.24f, -3.68f, fireball);
		// Sixty more frames carry it about 12 units, out of the camera's view (x within about
		// ±6.67, y within ±5). Render then sends it OnBecameInvisible.
		Run(60);
		Assert.Empty(Tagged("Fireball"));
	}

	[Fact]
	public void CircleCandlesStandApartAndTurnAroundTheMidPoint()
	{
		Scenes.Level1();
		var spawner = Find<CandleSpawner>("CandleSpawner");
		spawner.AmountCandles = 4;
		spawner.MidPoint = new Vector2(1, 2);
		spawner.RotationSpeed = 90;
		Run(1, 0.5f);
		GameObject[] candles = Tagged("Candle");
		Assert.Equal(4, candles.Length);
		// The four candles sit 90 degrees apart on the radius-2 circle. The first is straight
		// above (1, 2), and the next a quarter turn counterclockwise.
		AssertAt(1, 4, candles[0]);
		AssertAt(-1, 2, candles[1]);
		// At 90 degrees a second, half a second turns each candle 45 degrees counterclockwise, so
		// the first goes from (1, 4) to (1 - 1.4142, 2 + 1.4142).
		Run(1, 0.5f);
		AssertAt(1 - 1.4142f, 2 + 1.4142f, candles[0]);
	}

	static GameObject[] Waypoints(bool loop, int amountCandles, params Vector2[] waypoints)
	{
		// Clears whatever a previous call or the constructor left, so one test can build level 1
		// several times.
		Application.LoadLevel(0);
		Scenes.Level1();
		var spawner = Find<CandleSpawner>("CandleSpawner");
		spawner.Mode = CandleSpawner.SpawnMode.Waypoint;
		spawner.Waypoints = waypoints;
		spawner.Loop = loop;
		spawner.AmountCandles = amountCandles;
		spawner.height = 1;
		spawner.Speed = 2;
		Run(1, 0.5f);
		return Tagged("Candle");
	}

	[Fact]
	public void WaypointCandlesSpreadAlongTheLiftedPathAndTurnBackOrLoopRound()
	{
		Vector2[] triangle = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2) };
		GameObject[] candles = Waypoints(false, 3, triangle);
		// The spawner lifts the points by height in the array passed in, so the caller's own
		// triangle changes from (0, 0) to (0, 1).
		Assert.Equal(new Vector2(0, 1), triangle[0]);
		AssertAt(2, 1, candles[1]);
		AssertAt(2, 3, candles[2]);
		Run(1, 0.5f);
		AssertAt(1, 1, candles[0]);
		// The last candle turns back at the end, then forward again at the start.
		Run(2, 0.5f);
		AssertAt(2, 2, candles[2]);
		// From (2, 2): one unit down to (2, 1), two back to the start at (0, 1), then one forward
		// again to (1, 1).
		Run(4, 0.5f);
		AssertAt(1, 1, candles[2]);

		GameObject candle = Waypoints(true, 3, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2))[2];
		Run(2, 0.5f);
		// With Loop, the last point leads back to the first, so the candle at (2, 3) heads along
		// the diagonal to (0, 1). One unit along it is (-0.7071, -0.7071).
		AssertAt(2 - 0.7071f, 3 - 0.7071f, candle);

		// Fewer candles than segments, or a remainder, still stay on the path.
		AssertAt(2, 1, Waypoints(true, 2, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2))[1]);
		AssertAt(2, 3, Waypoints(false, 5, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2))[4]);
	}

	[Fact]
	public void FireballHitsLightACandleAtNumberOfHitsAndScoreOnce()
	{
		Scenes.Level1();
		var spawner = Find<CandleSpawner>("CandleSpawner");
		// Set before the first RunFrame, which is when the spawner's Start is sent.
		spawner.Mode = CandleSpawner.SpawnMode.PlaceInScene;
		// A copy of the candle prefab at the prefab's position (0, 0). Object.Instantiate puts it
		// in the scene, where triggers reach it.
		var candle = Object.Instantiate(spawner.Candles[0]).GetComponent<CandleBehaviour>();
		candle.CandleSpawner = spawner;
		candle.NumberOfHits = 2;
		var score = Find<ScoreManager>("Canvas");
		Input.mousePosition = Scenes.Pixel(0, 0);
		Shoot();
		Assert.Equal(0, score.Score);
		Assert.NotSame(candle.LightenUp, candle.GetComponent<SpriteRenderer>().sprite);
		Shoot();
		// Points is 10 in Scenes.Level1, and it is scored on the second hit.
		Assert.Equal(10, score.Score);
		Assert.Same(candle.LightenUp, candle.GetComponent<SpriteRenderer>().sprite);
		Shoot();
		// A third hit on the lit candle adds nothing.
		Assert.Equal(10, score.Score);
		// In PlaceInScene mode the spawner adds no candle and the scene's own stands still.
		Assert.Single(Tagged("Candle"));
		AssertAt(0, 0, candle.gameObject);
	}

	[Fact]
	public void HudShowsTheScoreEmptyWhileZeroAndTheShotsLeft()
	{
		Scenes.Level1();
		Run(1);
		Assert.Equal("", Find<Text>("HighscoreText").text);
		Assert.Equal("5", Find<Text>("BulletText").text);
		// Score is set directly, and the text shows it only after frames run.
		Find<ScoreManager>("Canvas").Score = 30;
		Shoot(2);
		Assert.Equal("Score: 30", Find<Text>("HighscoreText").text);
		Assert.Equal("4", Find<Text>("BulletText").text);
	}

	[Fact]
	public void LevelEndsWithTheFinalScoreOnceNoShotNorFireballIsLeft()
	{
		Scenes.Level1();
		Launcher().AmountOfShots = 1;
		// Aiming straight left along the launcher's row sends the one fireball off without meeting
		// a candle.
		Input.mousePosition = Scenes.Pixel(-6, -4);
		Run(1);
		GameObject panel = GameObject.Find("Canvas").transform.FindChild("Panel").gameObject;
		Input.PressButton("Fire1");
		Run(20, 0.1f);
		// After 20 frames, at 0.2 a frame, the fireball has gone at most 4 units and is still in
		// view, so the level goes on though no shot is left.
		Assert.False(panel.activeSelf);
		Find<ScoreManager>("Canvas").Score = 20;
		// By 40 frames it has passed x -6.67 and left the view; the score set in the meantime is
		// the one the panel shows.
		Run(20, 0.1f);
		Assert.True(panel.activeSelf);
		Assert.Equal("Final score: 20", panel.transform.FindChild("EndScore").GetComponent<Text>().text);
		Assert.Equal(0, Application.loadedLevel);
		Run(20, 0.1f);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void HoseIsOffThenOnInTurnsAndSpraysAtItsRate()
	{
		Scenes.Level1();
		var hose = Find<WaterhoseBehavior>("Waterhose");
		hose.StopTimer = 1;
		hose.SpawnRate = 0.25f;
		// Eight frames of 0.125 s make one second, the StopTimer length, with no water.
		Run(8, 0.125f);
		Assert.Empty(Tagged("Water"));
		Run(10, 0.125f);
		// Drops are counted by the Water tag given to the droplet prefab, as they stand in the
		// scene at that moment.
		Assert.Equal(3, Tagged("Water").Length);
		Run(8, 0.125f);
		Assert.Equal(3, Tagged("Water").Length);
		Run(5, 0.125f);
		Assert.Equal(4, Tagged("Water").Length);
		Assert.All(Tagged("Water"), drop => Assert.Same(hose, drop.GetComponent<WaterdropletBehavior>().Spawner));
	}

	[Fact]
	public void DropletMovesAlongItsTurnedDownAxisPutsOutFireballsAndDriesUp()
	{
		var hose = Scenes.Add<WaterhoseBehavior>("Waterhose");
		hose.StopTimer = 10;
		hose.Speed = 2;
		hose.WDRotation = 90;
		var drop = Scenes.Add<WaterdropletBehavior>("Waterdroplet");
		drop.Spawner = hose;
		drop.gameObject.AddComponent<CircleCollider2D>();
		// A bare collider with the Fireball tag and the default radius 0.5, like the droplet's.
		// The two touch once their centres are under 1 apart.
		Scenes.Add<CircleCollider2D>("Fireball", "Fireball").transform.position = new Vector3(2, 0);
		Run(1, 0.5f);
		// One unit along the down axis turned by 90 degrees, give or take 10.
		Assert.InRange(drop.transform.position.x, 0.98f, 1);
		Assert.InRange(drop.transform.position.y, -0.18f, 0.18f);
		Assert.Equal(-1, drop.transform.position.z);
		// At about one unit a frame, the drop reaches the collider at (2, 0) within these frames,
		// and OnTriggerEnter2D goes to both objects.
		Run(5, 0.5f);
		Assert.Empty(Tagged("Fireball"));
		Assert.NotNull(GameObject.Find("Waterdroplet"));
		Run(1, 0.5f);
		Assert.Null(GameObject.Find("Waterdroplet"));
	}
}
