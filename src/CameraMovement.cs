/*
 * Moves the camera up while W is held and down while S is held, stopping once a counter of
 * per-frame steps passes a limit in either direction.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float MovementDistance;
    private int _currentDistance;
    public int Speed;

    // Use this for initialization
    void Start()
    {
        _currentDistance = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W) && _currentDistance <= MovementDistance)
        {
            transform.position += new Vector3(0, Speed) * Time.deltaTime;
            // Counts Speed once per frame held, not world units moved; with MovementDistance 10
            // and Speed 4 the counter goes 0, 4, 8, 12 before W stops acting.
            _currentDistance += Speed;
        }

        if (Input.GetKey(KeyCode.S) && _currentDistance >= -MovementDistance)
        {
            transform.position += new Vector3(0, -Speed) * Time.deltaTime;
            _currentDistance -= Speed;
        }
    }
}
