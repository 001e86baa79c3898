using UnityEngine;

public class WaterdropletBehavior : MonoBehaviour
{

    public WaterhoseBehavior Spawner;
    private float _deathTimer;
    // Use this for initialization
    void Start()
    {
        // Spreads each drop up to 10 degrees either way around the hose's direction.
        transform.Rotate(0, 0, Spawner.WDRotation + Random.Range(-10f, 10f));
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along the drop's own rotated down axis.
        transform.Translate(Vector2.down * Spawner.Speed * Time.deltaTime);
        _deathTimer += Time.deltaTime;
        //Destroy after 3 seconds
        if (_deathTimer > 3)
        {
            Destroy(gameObject);
        }
        // Keeps the drop at z = -1, so it draws in front of other sprites.
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
    }
    //destroy if touching fireball
    void OnTriggerEnter2D(Collider2D col)
    {
        // Water puts out a fireball by destroying it; the drop itself survives.
        if (col.transform.tag.Equals("Fireball"))
        {
            Destroy(col.gameObject);
        }
    }
}
