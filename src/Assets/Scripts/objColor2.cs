/*
 * Runs the same per-channel tolerance check as objColor for a second crystal, but starts its
 * material at white and sends no Arduino output. LevelManager reads these static flags when the
 * crystal lacks an objColor.
 */
using UnityEngine;

public class objColor2 : MonoBehaviour {

    public Material m;
    public Material clueColor;
    public Material fred;
    public Material fgreen;
    public Material fblue;
    public float error;
    public static bool redIsFound = false;
    public static bool greenIsFound = false;
    public static bool blueIsFound = false;

    // Use this for initialization
    void Start () {
        // Starting white puts every channel at 1, so any clue channel within error of 1 counts as
        // found from the first frame.
        m.SetColor("_Color", Color.white);
        fred.SetColor("_Color", Color.white);
        fgreen.SetColor("_Color", Color.white);
        fblue.SetColor("_Color", Color.white);
    }
	
	// Update is called once per frame
	void Update () {
        CheckColor();
    }

    public void CheckColor()
    {
        // Passes when the channels differ by no more than error; with error 0, only an exact float
        // match passes.
        if (m.color.r - error <= clueColor.color.r && m.color.r + error >= clueColor.color.r)
        {
            redIsFound = true;
            ColorFound('r');
        } else
        {
            redIsFound = false;
            fred.SetColor("_Color", Color.gray);
        }

        if (m.color.g - error <= clueColor.color.g && m.color.g + error >= clueColor.color.g)
        {
            greenIsFound = true;
            ColorFound('g');
        } else
        {
            greenIsFound = false;
            fgreen.SetColor("_Color", Color.gray);
        }

        if (m.color.b - error <= clueColor.color.b && m.color.b + error >= clueColor.color.b)
        {
            blueIsFound = true;
            ColorFound('b');
        } else
        {
            blueIsFound = false;
            fblue.SetColor("_Color", Color.gray);
        }
    }

    /// <summary>
    /// Colors one indicator; any code other than r, g or b only logs a message.
    /// </summary>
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
