/*
 * Starts speech and filters physical contacts: touching the main hero makes a speaking character
 * talk, and contacts between other Collizion holders or involving the dead are switched off.
 */
using UnityEngine;

public class Collizion : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<MainHeroScript>() && GetComponent<CanSpeakScript>())
        {
            GetComponent<CanSpeakScript>().saySomething();
        }
    }

    /// <summary>
    /// Runs every physics step while in contact, so saySomething and its random roll repeat for as
    /// long as the main hero keeps touching.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        
        if (collision.gameObject.GetComponent<MainHeroScript>() && GetComponent<CanSpeakScript>())
        {
        GetComponent<CanSpeakScript>().saySomething();
        }

        if (collision.gameObject.GetComponent<Collizion>()
            && !collision.gameObject.GetComponent<MainHeroScript>()
            && !this.GetComponent<MainHeroScript>())
        {
            // Ignoring is permanent for this pair, so non-hero characters pass through each other
            // after their first contact.
            Physics2D.IgnoreCollision(collision.gameObject.transform.GetComponent<Collider2D>(), this.GetComponent<Collider2D>());
        }

        if (collision.gameObject.GetComponent<EnemyPerson>())
        {
            if(!collision.gameObject.GetComponent<EnemyPerson>().isAlive || !this.GetComponent<HeroScript>().isAlive)
            {
                Physics2D.IgnoreCollision(collision.gameObject.transform.GetComponent<Collider2D>(), this.GetComponent<Collider2D>());
            }
        }

    }

}
