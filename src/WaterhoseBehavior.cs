/*
 * Alternates between spouting and resting, switching every StopTimer seconds. While on, it spawns
 * a droplet every SpawnRate seconds and hands each droplet this hose for its speed and angle.
 */
using UnityEngine;

public class WaterhoseBehavior : MonoBehaviour {
	[Range(0, 10)]
	public float StopTimer;
	[Range(0, 10)]
	public float Speed;
	[Range(0, 1)]
	public float SpawnRate;
	[Range(0, 360)]
	public float WDRotation;
	[SerializeField] GameObject _waterdroplets;
	float _activeTimer;
	float _spawnTimer;
	bool _activate;

	void Update()
	{
		_activeTimer += Time.deltaTime;

		if (_activeTimer > StopTimer)
		{
			_activeTimer = 0;
			// _activate starts false, so nothing spawns during the first StopTimer seconds.
			_activate = !_activate;
		}

		if (_activate)
		{
			_spawnTimer += Time.deltaTime;
			if (_spawnTimer > SpawnRate)
			{
				_spawnTimer = 0;
				GameObject droplet = Instantiate(_waterdroplets, transform.position, transform.rotation);
				droplet.GetComponent<WaterdropletBehavior>().Spawner = gameObject.GetComponent<WaterhoseBehavior>();
			}
		}
	}
}
