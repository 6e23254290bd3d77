/*
 * Drives the player's craft with physics forces from either the arrow keys or two Arduino analog
 * inputs. Update chooses the input source, turns it into a direction in the object's local frame
 * and stores it. FixedUpdate then pushes the Rigidbody along that direction, scaled by
 * speedModifier. The static arduinoInit flag becomes true the first time the board reports a
 * connection, and colorScript also reads it to switch its color input.
 */
using UnityEngine;
using Uniduino;

public class ufoController : MonoBehaviour {

    public Uniduino.Arduino arduino;
    int pinA0 = 0;
    int pinA1 = 1;
    public float pinValueA0 = 0f;
    public float pinValueA1 = 0f;
    public float speedModifier = 3f;
    public static bool arduinoInit = false;

    public float speedForward;
    public float speedSideways;
    private Rigidbody rb;
    private Vector3 moveDirection;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();

        arduino = Uniduino.Arduino.global;
        arduino.Setup(ConfigurePins);
    }

    void ConfigurePins()
    {
        arduino.pinMode(pinA0, PinMode.ANALOG);
        arduino.pinMode(pinA1, PinMode.ANALOG);

        // tell Arduino that we want to receive callbacks about the pins status changes:
        arduino.reportAnalog(pinA0, 1);
        arduino.reportAnalog(pinA1, 1);
    }

    void Update()
    {
        if (!arduinoInit && arduino.Connected)
        {
            arduinoInit = true;
        }

        if (!arduinoInit)
        {
            if (Input.GetKeyDown("up"))
            {
                speedForward = .5f;
            }
            // Releasing a key zeroes that axis even if the opposite key is still held: pressing
            // down while holding up and then releasing down stops forward motion.
            if (Input.GetKeyUp("up"))
            {
                speedForward = 0;
            }

            if (Input.GetKeyDown("down"))
            {
                speedForward = -.5f;
            }
            if (Input.GetKeyUp("down"))
            {
                speedForward = 0;
            }

            if (Input.GetKeyDown("right"))
            {
                speedSideways = .5f;
            }
            if (Input.GetKeyUp("right"))
            {
                speedSideways = 0;
            }

            if (Input.GetKeyDown("left"))
            {
                speedSideways = -.5f;
            }
            if (Input.GetKeyUp("left"))
            {
                speedSideways = 0;
            }
        }

        if (arduinoInit)
        {
            pinValueA0 = arduino.analogRead(pinA0);
            pinValueA1 = arduino.analogRead(pinA1);

            // Centers the 0–1023 reading on 512, so 0 gives -1, 512 gives 0 and 1023 gives about
            // 0.998, which means a mid-scale reading applies no force.
            speedForward = (pinValueA0 - 512f)/ 512f;
            speedSideways = (pinValueA1 - 512f)/ 512f;

        }
        moveDirection = (Vector3.forward * speedForward) + (Vector3.right * speedSideways);
        moveDirection = transform.TransformDirection(moveDirection);
    }

    void FixedUpdate()
    {
        rb.AddForce(moveDirection *speedModifier);
    }
}
