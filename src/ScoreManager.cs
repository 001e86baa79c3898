/*
 * Keeps the score and shows it, with the shots left, in UI text. The level ends once no shots
 * remain and no fireball exists: the end panel shows the final score, and scene 6 loads after
 * EndDelay seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	public int Score;
	public float EndDelay = 2;

	private Text _scoreText;
	private Text _bulletText;
	private GameObject _endScreen;
	private float _endTimer;
	private FireSpawnerBehavior _fireSpawner;
	
	// Use this for initialization
	void Start () {
		Score = 0;
		_scoreText = GameObject.Find ("HighscoreText").GetComponent<Text> ();
		_bulletText = GameObject.Find ("BulletText").GetComponent<Text> ();
		_endScreen = transform.FindChild ("Panel").gameObject;
		_endScreen.SetActive (false);
		_fireSpawner = GameObject.FindGameObjectWithTag ("Player").GetComponent<FireSpawnerBehavior> ();
	}
	
	// Update is called once per frame
	void Update () {
		// FinishLevel runs every frame while this holds, so _endTimer grows until it exceeds
		// EndDelay.
		if (_fireSpawner.AmountOfShots == 0 && GameObject.FindGameObjectsWithTag ("Fireball").Length == 0) {
			FinishLevel ();
			_endTimer += Time.deltaTime;
		}
		SetText ();
	}
	
	public void SetText(){
		// A zero score shows as empty text.
		if (Score != 0) {
			_scoreText.text = "Score: " + Score.ToString ();
		} else {
			_scoreText.text = "";
		}
		
		_bulletText.text = "" + _fireSpawner.AmountOfShots;
	}
	
	public void FinishLevel(){
		_endScreen.SetActive (true);
		_endScreen.transform.FindChild ("EndScore").GetComponent<Text> ().text = "Final score: " + Score;
		if (_endTimer > EndDelay) {
			Application.LoadLevel(6);
		}
	}
}
