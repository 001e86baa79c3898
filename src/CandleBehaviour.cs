/*
 * Moves a spawned candle each frame in the pattern its CandleSpawner sets, either orbiting the
 * spawner's midpoint or walking its waypoint list. It lights up and adds its points to the canvas
 * ScoreManager once enough fireballs have hit it. Update reads CandleSpawner every frame, so it
 * must be set before then.
 */
using UnityEngine;

public class CandleBehaviour : MonoBehaviour
{
    public Sprite LightenUp;
    public int NumberOfHits;
    public int Points;
    private int _currentNumberHits;
    private bool _isActive;
    public CandleSpawner CandleSpawner;
    /// <summary>
    /// Index into CandleSpawner.Waypoints of the point this candle is heading for.
    /// </summary>
    public int ActiveWayPoint;
    private bool _movingForward = true;

    // Use this for initialization
    void Start()
    {
        _currentNumberHits = 0;
        _isActive = false;
    }
	
    // Update is called once per frame
    void Update()
    {
        Debug.Log(CandleSpawner);
        //Rotating mode
        if (CandleSpawner.Mode == CandleSpawner.SpawnMode.Circle)
        {
            transform.RotateAround(CandleSpawner.MidPoint, Vector3.forward, CandleSpawner.RotationSpeed * Time.deltaTime);
        }
        //Waypoint mode
        if (CandleSpawner.Mode == CandleSpawner.SpawnMode.Waypoint)
        {
            transform.position = Vector2.MoveTowards(transform.position, CandleSpawner.Waypoints[ActiveWayPoint], CandleSpawner.Speed * Time.deltaTime);
            // Exact equality works because MoveTowards lands precisely on the target once it is
            // within one step.
            if ((Vector2)transform.position == CandleSpawner.Waypoints[ActiveWayPoint])
            {
                //Going Forward
                if (_movingForward)
                {
                    ActiveWayPoint++;
                }
                //Going Backwards
                else
                {
                    ActiveWayPoint--;
                }
                //if going to final waypoint, start from beginning
                if (CandleSpawner.Loop && ActiveWayPoint == CandleSpawner.Waypoints.Length)
                {
                    ActiveWayPoint = 0;
                }
                //starts moving backwards
                else if (!CandleSpawner.Loop && ActiveWayPoint == CandleSpawner.Waypoints.Length)
                {
                    _movingForward = false;
                    ActiveWayPoint = CandleSpawner.Waypoints.Length - 1;
                }
                //Change direction to forwards
                if (!_movingForward && ActiveWayPoint == 0)
                {
                    _movingForward = true;
                }
            }
        }
    }

    //If a fireball touches this
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Once lit, further hits are ignored, so the points are added only once.
        if (coll.CompareTag("Fireball") && !_isActive)
        {
            _currentNumberHits++;
            if (_currentNumberHits >= NumberOfHits)
            {
                // Needs a scene object named "Canvas" carrying the ScoreManager.
                GameObject.Find("Canvas").GetComponent<ScoreManager>().Score += Points;
                GetComponent<SpriteRenderer>().sprite = LightenUp;
                _isActive = true;  
            }
        }

    }
}
