/*
 * Keyboard-only counterpart of colorScript for a second crystal. Keys 7, 8 and 9 raise red, green
 * and blue by 0.1, and keys 4, 5 and 6 lower them, within 0 to 1. Touching a tagged light source
 * colors that source and copies its channel into the crystal.
 */
using UnityEngine;

public class colorScript2 : MonoBehaviour {

    public Material crystal;
    bool redValue = false;
    bool greenValue = false;
    bool blueValue = false;
    public float r = 0;
    public float g = 0;
    public float b = 0;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        ConfigureColors();
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "RedLightSource")
        {
            collision.gameObject.GetComponent<Renderer>().material.color = new Color(r, 0, 0, 1);
            // The other two channels are kept from the crystal's current color, so each source
            // changes only its own channel.
            crystal.SetColor("_Color", new Color(r, crystal.color.g, crystal.color.b));
        } else if (collision.gameObject.tag == "GreenLightSource")
        {
            collision.gameObject.GetComponent<Renderer>().material.color = new Color(0, g, 0, 1);
            crystal.SetColor("_Color", new Color(crystal.color.r, g, crystal.color.b));
        } else if (collision.gameObject.tag == "BlueLightSource")
        {
            collision.gameObject.GetComponent<Renderer>().material.color = new Color(0, 0, b, 1);
            crystal.SetColor("_Color", new Color(crystal.color.r, crystal.color.g, b));
        }
    }

    float Remap(float value, float from1, float to1, float from2, float to2)
    {
        // Maps value linearly from one range onto another; for example, 0.5 mapped from 0–1 onto
        // 0–10 gives 5.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    void ConfigureColors()
    {
        if (Input.GetKeyDown("7"))
        {
            r += 0.1f;
        }
        if (Input.GetKeyDown("4"))
        {
            r -= 0.1f;
        }

        if (Input.GetKeyDown("8"))
        {
            g += 0.1f;
        }
        if (Input.GetKeyDown("5"))
        {
            g -= 0.1f;
        }

        if (Input.GetKeyDown("9"))
        {
            b += 0.1f;
        }
        if (Input.GetKeyDown("6"))
        {
            b -= 0.1f;
        }

        // Because clamping happens after the key checks, an extra press at 1 or at 0 has no
        // effect.
        r = Mathf.Clamp(r, 0, 1);
        g = Mathf.Clamp(g, 0, 1);
        b = Mathf.Clamp(b, 0, 1);
    }
}
