/*
 * While moving is true, walks the object sideways at movementModifier units per second and turns
 * back when a short forward ray hits any collider.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float movementModifier = 50;
    public int directionModifier = 1;

    public bool moving = true;


    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            RaycastHit2D ray = Physics2D.Raycast(transform.position + new Vector3(0f, 0.3f, 0f), new Vector3(directionModifier, 0f, 0f), 0.6f);
            Debug.DrawRay(transform.position + new Vector3(0f, 0.3f, 0f), new Vector3(directionModifier, 0f, 0f)*0.6f, Color.yellow);
            if (ray.collider != null)
            {
                Debug.Log(ray.collider.gameObject.name);
                directionModifier *= -1;
                // Negating x scale mirrors the sprite so it faces the new walking direction.
                transform.localScale = Vector3.Scale(new Vector3(-1, 1, 1), transform.localScale);
            }

            // deltaTime makes speed per second, not per frame.
            transform.Translate(Vector3.right * movementModifier * directionModifier * Time.deltaTime);
        }
    }
}
