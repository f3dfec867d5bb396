/*
 * Moves a shot each frame along movementVector scaled by xSpeed. It destroys the shot outside a
 * ±100 box, when its animation reaches the Trash state, or when it hits an object named left or
 * right. Trigger contacts hand the shot to a rune or fighter as damage.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

    public float xSpeed;
    public int shotBy;
    public Vector2 movementVector;

	// Update is called once per frame
	void Update () {
        // Translate defaults to local space, so the path follows the object's rotation; xSpeed 10,
        // vector (1,0) and deltaTime 0.02 move it 0.2 units.
        transform.Translate(new Vector3((xSpeed * movementVector.x) * Time.deltaTime, (xSpeed * movementVector.y) * Time.deltaTime, 0));

        //kills projectile that's out of bounds
        if (transform.position.x > 100 || transform.position.x < -100 || transform.position.y > 100 || transform.position.y < -100)
        {
            Destroy(gameObject);
        }

        if (GetComponentsInChildren<Animator>()[0].GetCurrentAnimatorStateInfo(0).IsName("Trash"))
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Only colliders with a grandparent are handled: a name containing Rune gets a TakeDamage
        // message, anything else passes this shot to the Fighter on its grandparent.
        if (collider.transform.parent != null && collider.transform.parent.parent != null)
        {
            if (collider.transform.name.Contains("Rune"))
            {
                collider.transform.SendMessage("TakeDamage", this);
            }
            else
            {
                collider.transform.parent.parent.GetComponent<Fighter>().TakeDamage(this);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.transform.name == "left" || collider.transform.name == "right")
        {
            Destroy(gameObject);
        }
    }
}
