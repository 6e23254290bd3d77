/*
 * Holds the red, green and blue levels that the player applies to the crystal material by touching
 * light sources. Once ufoController reports a connected Arduino, the levels come from three analog
 * pins each frame; until then, keys step them up and down. While this object touches a light
 * source tagged red, green or blue, that source shows its own channel at the current level, and
 * the crystal takes that channel while keeping its other two.
 */
using UnityEngine;
using Uniduino;

public class colorScript : MonoBehaviour {

    int pinValueA2 = 0;
    int pinValueA3 = 0;
    int pinValueA4 = 0;

    int pinA2 = 2;
    int pinA3 = 3;
    int pinA4 = 4;

    int pin9 = 9;
    int pin10 = 10;
    int pin11 = 11;

    public Uniduino.Arduino arduino;
    public Material crystal;
    public float r = 0;
    public float g = 0;
    public float b = 0;

    bool redValue = false;
    bool greenValue = false;
    bool blueValue = false;

    // Use this for initialization
    void Start () {
        arduino = Uniduino.Arduino.global;
        // ConfigurePins is passed to Setup as a callback, so pin modes and analog reporting are
        // set there rather than here.
        arduino.Setup(ConfigurePins);
    }

    void ConfigurePins() {
        arduino.pinMode(pinA2, PinMode.ANALOG);
        arduino.pinMode(pinA3, PinMode.ANALOG);
        arduino.pinMode(pinA4, PinMode.ANALOG);

        // Pins 9 to 11 start as low outputs; objColor later writes them high or low according to
        // which channels match.
        arduino.pinMode(pin9, PinMode.OUTPUT);
        arduino.pinMode(pin10, PinMode.OUTPUT);
        arduino.pinMode(pin11, PinMode.OUTPUT);

        // tell Arduino that we want to receive callbacks about the pins status changes:
        arduino.reportAnalog(pinA2, 1);
        arduino.reportAnalog(pinA3, 1);
        arduino.reportAnalog(pinA4, 1);

        arduino.digitalWrite(pin9, 0);
        arduino.digitalWrite(pin10, 0);
        arduino.digitalWrite(pin11, 0);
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
            // Only the touched channel is replaced and the other two are read back from the
            // crystal, so contacts with different sources build up the color over time.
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
        // Linear map. With the 0–1023 to 0–1 call below, a reading of 512 gives about 0.5.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    void ConfigureColors()
    {
        if (ufoController.arduinoInit)
        {
            pinValueA2 = arduino.analogRead(pinA2);
            pinValueA3 = arduino.analogRead(pinA3);
            pinValueA4 = arduino.analogRead(pinA4);

            r = Remap(pinValueA2, 0, 1023, 0, 1);
            g = Remap(pinValueA3, 0, 1023, 0, 1);
            b = Remap(pinValueA4, 0, 1023, 0, 1);
        } if (!ufoController.arduinoInit)
        {
            // Each key press moves a channel by 0.1, and the clamp below keeps it within 0 to 1,
            // so ten presses from 0 reach the top.
            if (Input.GetKeyDown("1"))
            {
                r += 0.1f;
            }
            if (Input.GetKeyDown("q"))
            {
                r -= 0.1f;
            }

            if (Input.GetKeyDown("2"))
            {
                g += 0.1f;
            }
            if (Input.GetKeyDown("w"))
            {
                g -= 0.1f;
            }

            if (Input.GetKeyDown("3"))
            {
                b += 0.1f;
            }
            if (Input.GetKeyDown("e"))
            {
                b -= 0.1f;
            }

            r = Mathf.Clamp(r, 0, 1);
            g = Mathf.Clamp(g, 0, 1);
            b = Mathf.Clamp(b, 0, 1);
        }   
    }
}
