/*
 * Handles a trigger contact from a hitbox owned by a fighter. A rune collider receives this
 * hitbox's color by SendMessage. Any other target's Fighter, two levels up, takes damage from the
 * attacker's currentOffense, first being pushed up if the attacker is in BBUp.
 */
using UnityEngine;

public class HitboxCollisionDetector : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.transform.parent != null && collider.transform.parent.parent != null)
		{
			if(collider.transform.name.Contains("Rune"))
			{
				collider.transform.SendMessage("TakeDamage", this.GetComponent<SpriteRenderer>().color);
			}
			else
			{

				if(transform.parent.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BBUp"))
				{
					collider.transform.parent.parent.GetComponent<Fighter>().PushUp();
				}
				collider.transform.parent.parent.GetComponent<Fighter>().TakeDamage(transform.parent.parent.GetComponent<Fighter>().currentOffense, this.GetComponent<SpriteRenderer>().color);
			}
		}
	}
}
