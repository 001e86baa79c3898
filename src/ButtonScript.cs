using UnityEngine;
using UnityEngine.UI;


public class ButtonScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Each method loads a scene by build index, so the scene order in the build settings must
	/// match these numbers.
	/// </summary>
	public void LoadLevel1(){
		Application.LoadLevel (1);
	}
	
	public void LoadLevel2(){
		Application.LoadLevel (2);
	}
	
	public void LoadLevel3(){
		Application.LoadLevel (3);
	}

	public void LoadLevel4(){
		Application.LoadLevel (4);
	}

	public void LoadLevel5(){
		Application.LoadLevel (5);
	}
}
