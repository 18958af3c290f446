/*
 * Counts frames until at least one second has passed, then shows that count as frames per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    private int fps;
    private float time;

    void Update()
    {
        time += Time.deltaTime;
        ++fps;

        if (time >= 1)
        {
            GetComponent<Text>().text = fps.ToString() + " fps";
            // Resetting to zero discards any time past one second, so each reading covers slightly
            // more than a second.
            time = 0;
            fps = 0;
        }
    }
}
