using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the About button's click handler, whose body is empty.
/// </summary>
public class UIAboutScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void buttonAboutClicked()
    {

    }

}
