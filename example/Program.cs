// The start: plays the host's part that Unity would play, through the stand-in engine in stubs/UnityEngine.
// It builds each scene that a script asks for, feeds a fixed script of input and runs frames of 1/60 s.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

int level = -1, levelFrame = 0;
string hud = "";
bool ended = false;
for (int frame = 0; frame < 3600; frame++, levelFrame++)
{
	if (Application.loadedLevel != level)
	{
		Console.WriteLine("Scene " + Application.loadedLevel + " is asked for after " + frame + " frames.");
		if (level == 1)
		{
			Console.WriteLine("Level 1 is over; the run ends.");
			return;
		}
		level = Application.loadedLevel;
		levelFrame = 0;
		Scenes.Build(level);
	}
	else if (level == 6)
	{
		// The menu's Level 1 button.
		GameObject.Find("Menu").GetComponent<ButtonScript>().LoadLevel1();
	}
	else if (level == 1)
	{
		Play();
	}
	Engine.RunFrame(1 / 60f);
}
Console.WriteLine("Stopped after 3600 frames with no way back to the menu.");

// Moves the launcher right for half a second, then fires at a candle every half second while shots are left.
void Play()
{
	var launcher = GameObject.FindGameObjectWithTag("Player").GetComponent<FireSpawnerBehavior>();
	GameObject[] candles = GameObject.FindGameObjectsWithTag("Candle");
	Input.axes["Horizontal"] = levelFrame < 30 ? 1 : 0;
	if (levelFrame % 30 == 0 && levelFrame >= 60 && launcher.AmountOfShots > 0)
	{
		Vector3 target = candles[levelFrame / 30 % candles.Length].transform.position;
		Input.mousePosition = Scenes.Pixel(target.x, target.y);
		Input.PressButton("Fire1");
	}
	string shown = "HighscoreText \"" + Shown("HighscoreText") + "\", BulletText \"" + Shown("BulletText") + "\"";
	if (shown != hud)
	{
		Console.WriteLine(hud = shown);
	}
	GameObject panel = GameObject.Find("Canvas").transform.FindChild("Panel").gameObject;
	if (panel.activeSelf && !ended)
	{
		ended = true;
		var lit = candles.Select(c => c.GetComponent<CandleBehaviour>()).Where(c => c.GetComponent<SpriteRenderer>().sprite == c.LightenUp).ToList();
		Console.WriteLine("Panel \"" + panel.transform.FindChild("EndScore").GetComponent<Text>().text + "\"; candles lit: " + lit.Count + ", worth " + lit.Sum(c => c.Points));
	}
}

static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

// Builds in code what each scene would hold; blank placeholders stand for the sprites and the clip.
public static class Scenes
{
	public static void Build(int level)
	{
		if (level == 0)
		{
			Add<Splash>("Splash");
		}
		if (level == 6)
		{
			Add<ButtonScript>("Menu");
		}
		if (level == 1)
		{
			Level1();
		}
	}

	public static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
		new GameObject(name) { tag = tag }.AddComponent<T>();

	// A prefab with a sprite and a 2D collider.
	static T Prefab<T>(string name, string tag, float radius) where T : Component, new()
	{
		GameObject prefab = GameObject.CreatePrefab(name);
		prefab.tag = tag;
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite();
		prefab.AddComponent<CircleCollider2D>().radius = radius;
		return prefab.AddComponent<T>();
	}

	// Where level 1's camera shows a point: it stands at (0, 0) and shows 60 pixels a unit.
	public static Vector3 Pixel(float x, float y) => new Vector3(400 + 60 * x, 300 + 60 * y);

	// Sets a private [SerializeField] field, as the scene file does.
	static void Serialize(object script, string field, object value) =>
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

	public static void Level1()
	{
		var movement = Add<CameraMovement>("Main Camera", "MainCamera");
		movement.gameObject.AddComponent<Camera>();
		movement.transform.position = new Vector3(0, 0, -10);
		movement.Speed = 1;
		movement.MovementDistance = 60;

		var canvas = Add<ScoreManager>("Canvas");
		var panel = new GameObject("Panel");
		Add<Text>("HighscoreText").transform.SetParent(canvas.transform);
		Add<Text>("BulletText").transform.SetParent(canvas.transform);
		panel.transform.SetParent(canvas.transform);
		Add<Text>("EndScore").transform.SetParent(panel.transform);
		panel.SetActive(false);

		var launcher = Add<FireSpawnerBehavior>("Launcher", "Player");
		launcher.gameObject.AddComponent<Rigidbody2D>();
		launcher.gameObject.AddComponent<AudioSource>();
		launcher.transform.position = new Vector3(0, -4);
		launcher.Speed = 2;
		launcher.AmountOfShots = 5;
		launcher.Boundary = new Boundary { xMin = -5, xMax = 5, yMin = -4 };
		launcher.shot = new AudioClip();
		var fireball = Prefab<FireballBehavior>("Fireball", "Fireball", 0.25f);
		fireball.Speed = 0.2f;
		Serialize(launcher, "_fireball", fireball.gameObject);

		var candle = Prefab<CandleBehaviour>("Candle", "Candle", 0.5f);
		candle.LightenUp = new Sprite();
		candle.NumberOfHits = 1;
		candle.Points = 10;
		var spawner = Add<CandleSpawner>("CandleSpawner");
		spawner.Mode = CandleSpawner.SpawnMode.Circle;
		spawner.AmountCandles = 6;
		spawner.MidPoint = new Vector2(0, 2);
		spawner.Radius = 2;
		spawner.RotationSpeed = 30;
		spawner.Waypoints = new Vector2[0];
		spawner.Candles = new[] { candle.gameObject };

		var hose = Add<WaterhoseBehavior>("Waterhose");
		hose.transform.position = new Vector3(6, 4);
		hose.StopTimer = 2;
		hose.Speed = 2;
		hose.SpawnRate = 0.5f;
		Serialize(hose, "_waterdroplets", Prefab<WaterdropletBehavior>("Waterdroplet", "Water", 0.1f).gameObject);
	}
}
