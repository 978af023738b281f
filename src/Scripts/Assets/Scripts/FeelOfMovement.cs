/*
 * Moves the object right at `speed` units per second and destroys it seven seconds after Start.
 */
using UnityEngine;

public class FeelOfMovement : MonoBehaviour
{
    public float speed = 1;

    void Start()
    {
        Destroy(this.gameObject, 7);
    }

    void Update()
    {
        this.transform.Translate(Vector2.right * this.speed * Time.deltaTime);
    }
}
