using UnityEngine;

/// <summary>
/// Creates candles at Start in Circle or Waypoint mode; PlaceInScene spawns nothing here.
/// </summary>
public class CandleSpawner : MonoBehaviour
{
    public SpawnMode Mode;
    public int AmountCandles;
    [Header("CircleMode")]
    public Vector2 MidPoint;
    public float Radius;
    public float RotationSpeed;
    [Tooltip("Note: Place them apart evenly")]
    [Header("WaypointMode")]
    public Vector2[] Waypoints;
    public bool Loop;
    public float Speed;
    [Range(0, 10)]
    public float height;
    [Header("CandleTypes")]
    public GameObject[] Candles;

    public enum SpawnMode
    {
        PlaceInScene,
        Circle,
        Waypoint
    }

    // Use this for initialization
    void Start()
    {
        // Lifts every waypoint by height once, before candles are placed on them and before any
        // candle reads them.
        for (int i = 0; i < Waypoints.Length; i++)
        {
            Waypoints[i] += new Vector2(0, height);
        }
        //CircleMode
        if (Mode == SpawnMode.Circle)
        {
            for (int i = 0; i < AmountCandles; i++)
            {
                GameObject newCandle = Instantiate(Candles[Random.Range(0, Candles.Length)]);
                newCandle.transform.position = MidPoint;
                newCandle.transform.Translate(0, Radius, 0);
                // Float division: 7 candles stand 360/7 = 51.4 degrees apart, evenly round the circle.
                newCandle.transform.RotateAround(MidPoint, Vector3.forward, (360f / AmountCandles) * i);
                newCandle.GetComponent<CandleBehaviour>().CandleSpawner = gameObject.GetComponent<CandleSpawner>();
            }
        }
        //WaypointMode
        if (Mode == SpawnMode.Waypoint)
        {
            int i = 0;
            int candlesPerSegment;
            int segmentStep = 0;
            float LengthLine = 0;
            if (!Loop)
            {
                // An open path has one segment fewer than it has waypoints; e.g. 12 candles over 4
                // waypoints gives 12/3 = 4 per segment, rounded up so no candle runs past the last
                // waypoint, where one may stand. Fewer than two waypoints divides by zero.
                candlesPerSegment = Mathf.Max(1, (AmountCandles + Waypoints.Length - 3) / (Waypoints.Length - 1));
            }
            else
            {
                candlesPerSegment = (AmountCandles + Waypoints.Length - 1) / Waypoints.Length;
            }
            for (int y = 0; y < AmountCandles; y++)
            {
                GameObject newCandle = Instantiate(Candles[Random.Range(0, Candles.Length)]);
                newCandle.transform.position = Waypoints[i];
                // On a loop the last segment runs back to waypoint 0, so the candle heads there
                // next.
                if (Loop && i == Waypoints.Length - 1)
                {
                    LengthLine = Vector2.Distance(Waypoints[i], Waypoints[0]);
                    // Candle offset along the segment is (length / candlesPerSegment) * segmentStep,
                    // e.g. length 8, 4 candles, step 2 puts it 4 units along.
                    newCandle.transform.position = Vector2.MoveTowards(newCandle.transform.position, Waypoints[0], (LengthLine / candlesPerSegment) * segmentStep);
                    newCandle.GetComponent<CandleBehaviour>().ActiveWayPoint = 0;
                }
                else
                {
                    LengthLine = Vector2.Distance(Waypoints[i], Waypoints[i + 1]);
                    newCandle.transform.position = Vector2.MoveTowards(newCandle.transform.position, Waypoints[i + 1], (LengthLine / candlesPerSegment) * segmentStep);
                    newCandle.GetComponent<CandleBehaviour>().ActiveWayPoint = i + 1;
                }
                // After candlesPerSegment steps the spawner moves on to the next segment and restarts
                // the offset.
                if (segmentStep != 0 && segmentStep % candlesPerSegment == 0)
                {
                    segmentStep = 0;
                    i++;
                }
                segmentStep++;
                newCandle.GetComponent<CandleBehaviour>().CandleSpawner = gameObject.GetComponent<CandleSpawner>();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
