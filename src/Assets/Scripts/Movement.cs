/*
 * Moves the object's CharacterController each frame from the horizontal and vertical input axes,
 * turned into the object's local frame and scaled by speed per second.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float speed;

    Vector3 moveDirection = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        CharacterController controller = GetComponent<CharacterController>();

        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;

        controller.Move(moveDirection * Time.deltaTime);
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {

    }
}
