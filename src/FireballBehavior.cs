/*
 * Flies a fireball in a straight line toward where the mouse was when it spawned, facing that way,
 * and destroys it when no camera sees it.
 */
using UnityEngine;

public class FireballBehavior : MonoBehaviour {
	public float Speed = 6;
	private Vector3 _direction;
	private Camera _camera;
	
	// Use this for initialization
	void Start () {
		_camera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();

		Vector3 direction = _camera.ScreenToWorldPoint (Input.mousePosition);
		_direction = direction - transform.position;
		// Depth is zeroed before normalizing so the camera's z offset doesn't shrink the planar
		// direction.
		_direction.z = 0;
		_direction.Normalize ();
		direction.x = direction.x - transform.position.x;
		direction.y = direction.y - transform.position.y;
		
		float angle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle));
	}
	
	// Update is called once per frame
	void Update () {
		// Steps Speed units per frame, since the move is not scaled by Time.deltaTime.
		transform.position += _direction * Speed;
	}
	
	public void OnBecameInvisible() {
		Debug.Log ("'" + name + "' can *not* be seen anymore.");
		Destroy(gameObject);
	}
	
	
}
