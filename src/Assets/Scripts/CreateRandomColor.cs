/*
 * Gives material m a random color once at startup and logs each channel before applying it.
 */
using UnityEngine;

public class CreateRandomColor : MonoBehaviour
{
    private float randomRed;
    private float randomBlue;
    private float randomGreen;
    public Material m;

    void Start()
    {
        // Integer Range excludes its upper bound, so this yields 0 to 10, which becomes 0.0 to 1.0
        // in steps of 0.1 after dividing.
        randomRed = Random.Range(0, 11) / 10f;
        Debug.Log("red: " + randomRed);
        randomGreen = Random.Range(0, 11) / 10f;
        Debug.Log("gre: " + randomGreen);
        randomBlue = Random.Range(0, 11) / 10f;
        Debug.Log("blu: " + randomBlue);
        Debug.Log("------");
        m.SetColor("_Color", new Color(randomRed, randomGreen, randomBlue));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
