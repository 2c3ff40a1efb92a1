/*
 * Moves the camera sideways toward a point ahead of the main hero and slides six background layers
 * to make a parallax effect. Start looks up the hero, the layers and the Game by scene path, so it
 * must run before the other methods. Every FixedUpdate recomputes targetX from the hero's position
 * and facing, but the camera only moves when the Game is not paused, goToMainHero is set and the
 * hero is right of x = -10. LateUpdate then clamps the camera to x in [-9, 432] and places the
 * layers from that clamped x.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject mainHero;
    /// <summary>
    /// Recomputed every FixedUpdate, even while paused or when goToMainHero is false.
    /// </summary>
    public float targetX;    

    private GameObject backPack1;
    private GameObject backPack2;
    private GameObject backPack3;
    private GameObject backPack4;
    private GameObject backPack5;
    private GameObject backPack6;

    public bool goToMainHero;

    private Game game;

    private float cameraSpeed = 3.5f;
    /// <summary>
    /// Lead distance in front of the hero: a hero at x = 10 with direction -1 gives targetX = 7.
    /// </summary>
    private float diffWithMH = 3;

    // Start is called before the first frame update
    void Start()
    {
        mainHero = GameObject.Find("HeroMain").gameObject;
        backPack1 = GameObject.Find("background/BackPack/1").gameObject;
        backPack2 = GameObject.Find("background/BackPack/2").gameObject;
        backPack3 = GameObject.Find("background/BackPack/3").gameObject;
        backPack4 = GameObject.Find("background/BackPack/4").gameObject;
        backPack5 = GameObject.Find("background/BackPack/5").gameObject;
        backPack6 = GameObject.Find("background/BackPack/6").gameObject;

        game = FindObjectOfType<Game>();
    }

    private void FixedUpdate()
    {
        // direction is multiplied straight into the offset, so it acts as a sign; a value of 0
        // would target the hero's own x.
        int direction = mainHero.GetComponent<MainHeroScript>().direction;
        float mainHeroX = mainHero.transform.position.x;
        targetX = mainHeroX + (direction * diffWithMH);

        if (!game.pause && goToMainHero)
        {
            if (mainHero.transform.position.x > -10f)
            {

                float disToEnd = targetX - transform.position.x;

                // Within 3 units the speed is a fixed 3 units per second; beyond that it equals
                // the distance, so a target 8 units away is approached at 8 per second. The
                // initial 3.5 is always overwritten before it is used.
                if (Mathf.Abs(disToEnd) < 3f)
                {
                    cameraSpeed = 3f;
                }
                else
                {
                    cameraSpeed = Mathf.Abs(disToEnd);
                }

                // A 0.1 unit dead zone: inside it the camera snaps exactly to targetX instead of
                // stepping past it back and forth.
                if (disToEnd > 0.1f)
                {
                    transform.Translate(Vector2.right * cameraSpeed * Time.deltaTime);
                }
                else if (disToEnd < -0.1f)
                {
                    transform.Translate(Vector2.left * cameraSpeed * Time.deltaTime);
                }
                else
                {
                    transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
                }
            }
        }
    }
    private void LateUpdate()
    {
        // The clamp runs every frame, after FixedUpdate's movement and whether or not the game is
        // paused.
        if (transform.position.x < -9f)
        {
            transform.position = new Vector3(-9f, transform.position.y, transform.position.z);
        }
        if (transform.position.x > 432f)
        {
            transform.position = new Vector3(432f, transform.position.y, transform.position.z);
        }
        parallax();
    }
    void parallax()
    {
        // Each layer sits at camera x times its factor. With the camera at x = 100, layer 1 goes
        // to 95 and layer 6 to -130. Factors near 1 keep a layer almost still on screen, and
        // negative ones move it against the camera.
        changeX(backPack1, 0.95f); changeX(backPack2, 0.9f); changeX(backPack3, 0.78f);
        changeX(backPack4, 0.5f); changeX(backPack5, -0.05f); changeX(backPack6, -1.3f);
    }
    private void changeX(GameObject back, float speed)
    {
        // Assigning a Vector2 to the position sets the layer's z to 0; its y is kept.
        back.transform.position = new Vector2(transform.position.x * speed, back.transform.position.y);
    }
}
