using UnityEngine;

public class LearnScript : MonoBehaviour
{
    /// <summary>
    /// Shows learn page n, the child "Learn" + n.
    /// </summary>
    public void openText(int n)
    {
        transform.Find("Learn" + n).gameObject.SetActive(true);
    }
}
