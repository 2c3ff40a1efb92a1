/*
 * Pans the camera sideways while a touch drags outside UI elements, and stops the camera from
 * following the main hero once a drag moves it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Swipe : MonoBehaviour {
    private float previous;
    private float diff;
    private float timeLast;
    public float speed;
    private CameraScript cameraScript;
    // Use this for initialization
    void Start () {

        cameraScript = FindObjectOfType<CameraScript>();
    }

    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0) {
            // Touches over UI are ignored so button presses do not scroll the view.
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {  if (Input.anyKeyDown) {
                    previous = Input.mousePosition.x;
                }
                else if (Input.anyKey) {
                    diff = Input.mousePosition.x - previous;
                    previous = Input.mousePosition.x;
                    // Zero moves are skipped and jumps of 200 pixels or more are dropped; with
                    // speed 0.01, a 50-pixel drag to the right shifts the camera 0.5 units left.
                    if (Mathf.Abs(diff) > 0 && Mathf.Abs(diff) < 200) {
                        cameraScript.goToMainHero = false;
                        cameraScript.transform.position = new Vector3(cameraScript.transform.position.x - diff * speed, cameraScript.transform.position.y, cameraScript.transform.position.z);
                    }
                }
                else if (Input.GetButtonUp("Fire1")) {
                }
            }
        }
    }
}
