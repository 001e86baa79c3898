using UnityEngine;

public class Splash : MonoBehaviour {
    private float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The splash screen shows for 4 seconds, then loads scene 6.
        timer += Time.deltaTime;
        if(timer > 4){
            Application.LoadLevel(6);
        }
	}
}
