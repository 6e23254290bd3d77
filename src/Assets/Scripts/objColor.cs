/*
 * Compares the player's crystal material m with the clue material each frame, one channel at a
 * time, within a tolerance of error. Each matching channel sets a static found flag, paints its
 * indicator material in that channel's color and drives an Arduino pin high. Each mismatch clears
 * the flag, grays the indicator and drives the pin low. The flags are static, so every instance
 * shares them, and LevelManager reads them.
 */
using UnityEngine;
using Uniduino;

public class objColor : MonoBehaviour
{

    public Material m;
    public Material clueColor;
    public Material fred;
    public Material fgreen;
    public Material fblue;
    public float error;
    public static bool redIsFound = false;
    public static bool greenIsFound = false;
    public static bool blueIsFound = false;
    public Uniduino.Arduino arduino;

    // Use this for initialization
    void Start()
    {
        m.SetColor("_Color", Color.black);
        fred.SetColor("_Color", Color.white);
        fgreen.SetColor("_Color", Color.white);
        fblue.SetColor("_Color", Color.white);
    }

    // Update is called once per frame
    void Update()
    {
        CheckColor();
    }

    public void CheckColor()
    {
        // Matches when the two values differ by at most error. With m.r 0.6, clue 0.5 and error
        // 0.1, both 0.5 <= 0.5 and 0.7 >= 0.5 hold, so red counts as found.
        if (m.color.r - error <= clueColor.color.r && m.color.r + error >= clueColor.color.r)
        {
            redIsFound = true;
            ColorFound('r');
            arduino.digitalWrite(9, 1);
        }
        else
        {
            redIsFound = false;
            fred.SetColor("_Color", Color.gray);
            arduino.digitalWrite(9, 0);
        }

        if (m.color.g - error <= clueColor.color.g && m.color.g + error >= clueColor.color.g)
        {
            greenIsFound = true;
            ColorFound('g');
            arduino.digitalWrite(10, 1);
        }
        else
        {
            greenIsFound = false;
            fgreen.SetColor("_Color", Color.gray);
            arduino.digitalWrite(10, 0);
        }

        if (m.color.b - error <= clueColor.color.b && m.color.b + error >= clueColor.color.b)
        {
            blueIsFound = true;
            ColorFound('b');
            arduino.digitalWrite(11, 1);
        }
        else
        {
            blueIsFound = false;
            fblue.SetColor("_Color", Color.gray);
            arduino.digitalWrite(11, 0);
        }
    }

    public void ColorFound(char color)
    {
        if (color == 'r')
        {
            fred.SetColor("_Color", Color.red);
        } else if (color == 'g')
        {
            fgreen.SetColor("_Color", Color.green);
        } else if (color == 'b')
        {
            fblue.SetColor("_Color", Color.blue);
        } else
            Debug.Log("Wrong color code :(");
    }
}
