/*
 * Drives the player's launcher. It slides sideways within Boundary at the fixed height yMin and
 * turns to face the mouse. On Fire1 it spawns a fireball, plays a sound and uses up one of
 * AmountOfShots. After each shot, _fireRate seconds must pass before the next.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	/// <summary>
	/// xMin and xMax clamp the x position, while yMin is used as the fixed y.
	/// </summary>
	public float xMin, xMax;
	public float yMin;
}

public class FireSpawnerBehavior : MonoBehaviour
{
	public float Speed;
	public int AmountOfShots = 10;
	private float _fireRate = 0.1f;
	public Boundary Boundary;
	[SerializeField] GameObject _fireball;
    public AudioClip shot;

	private float _fireCD;
	private bool _fired;
	private Rigidbody2D _rigidBody;
	private Camera _camera;
    private AudioSource audio;
    // Use this for initialization
    void Start()
	{
		_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		_rigidBody = GetComponent<Rigidbody2D>();
        audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetButtonDown("Fire1") && !_fired && AmountOfShots > 0)
		{
			Shoot();
		}

		if (_fired)
		{
			if (_fireCD < _fireRate)
			{
				_fireCD += Time.deltaTime;
			}
			else
			{
				_fired = false;
				_fireCD = 0;
			}
		}
		Vector3 direction = _camera.ScreenToWorldPoint(Input.mousePosition);
		direction.x = direction.x - transform.position.x;
		direction.y = direction.y - transform.position.y;

		// Mouse straight to the right gives 0 degrees, straight above gives 90.
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

		transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

		float x = Input.GetAxis("Horizontal");

		_rigidBody.velocity = new Vector2(x * Speed, _rigidBody.velocity.y);

		// Setting y directly each frame means vertical velocity never moves the body.
		_rigidBody.position = new Vector2(Mathf.Clamp(_rigidBody.position.x, Boundary.xMin, Boundary.xMax), Boundary.yMin);
    }

	void Shoot()
	{
		Instantiate(_fireball, transform.position, transform.rotation);
		_fired = true;
		AmountOfShots--;
        audio.PlayOneShot(shot);

    }
}
