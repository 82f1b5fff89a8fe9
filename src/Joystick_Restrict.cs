using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// This script makes the joystick in Joystick Scene no go passed certain parameters by checking the distance between
/// the Joystick and the Joystick_Back and make it so that the Joystick always comes back to the Joystick_Back
/// </summary>
public class Joystick_Restrict : MonoBehaviour
{
    private float speedtest = 0.15f;
    Vector3 initialScreenPos;
    Vector3 initialPos;
    public bool CanDrag = true;

    /// <summary>
    /// This is how far out the Joystick can move in angles detection.
    /// </summary>
    public float MovementRadius = 0.5f;

    public bool Right = false;
    public bool Left = false;
    public bool Interacting = false;


    private void OnMouseDown()
    {
        // The screen depth of the knob is kept so the mouse can be turned back into a world point
        // on the same plane.
        initialScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        initialPos = transform.position;
    }

    /// <summary>
    /// When the Joystick is being "dragged" several things occur as per the "if" statements
    /// </summary>
    private void OnMouseDrag()
    {
        if (CanDrag == true)
        {
            // This part makes the Joystick follow the mouse keeping a reference of the InitialScreenPosition like you saw in the beginning
            Vector3 currentScreenPos = new Vector3(Mouse.current.position.ReadValue().x, Mouse.current.position.ReadValue().y, initialScreenPos.z);
            Vector3 Destination_to_Go = Camera.main.ScreenToWorldPoint(currentScreenPos);
            gameObject.transform.position = Destination_to_Go;
            // These are several mathematical calculations to gather the distance of the destination of the Joystick from the Joystick_Back
            Vector3 Offset = Destination_to_Go - GameObject.Find("Joystick Back").transform.position;
            float Magnitude = Offset.magnitude;

            // If it goes beyond the allowed radius of the Joystick_Back, it stops it from going further
            if (Magnitude > MovementRadius)
            {
                // This part makes it so that when the center of the Joystick goes beyond the Movement radius, it is kept on the edge of that radius
                transform.position = GameObject.Find("Joystick Back").transform.position + (Offset / Magnitude) * MovementRadius;
            }
            else
            {

                transform.position = Destination_to_Go;
            }
            // This part makes it so that when the joystick moves beyond a threshold it stops with the movement until its let go
            if (Magnitude > MovementRadius * 7)
            {
                CanDrag = false;
            }
        }
        if (CanDrag == false)
        {
            transform.position = GameObject.Find("Joystick Back").transform.position;
        }
    }

    /// <summary>
    /// When the joystick is let go it makes the center of the Joystick go back to its position
    /// </summary>
    private void OnMouseUp()
    {
        Cursor.visible = true;
        CanDrag = true;
        transform.position = GameObject.Find("Joystick Back").transform.position;
    }

    // Start is called before the first frame update
    void Start()
    {
        initialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // These are several "if" statements that designates what direction the Joystick is being oriented towards by
        // Making bools true or false
        if (transform.position.x > GameObject.Find("Joystick Back").transform.position.x + (MovementRadius / 2))
        {
            Right = true;
            Left = false;
        }
        else
            Right = false;


        if (transform.position.x < GameObject.Find("Joystick Back").transform.position.x - (MovementRadius / 2))
        {
            Right = false;
            Left = true;
        }
        else
            Left = false;

        // Interacting only changes when the knob is exactly centred in X, which with float
        // positions mostly means after a snap back.
        if (transform.position.x == GameObject.Find("Joystick Back").transform.position.x && transform.position.y > GameObject.Find("Joystick Back").transform.position.y + ((MovementRadius / 3) * 2))
        {
            Interacting = true;
        }

        if (transform.position.x == GameObject.Find("Joystick Back").transform.position.x && transform.position.y < GameObject.Find("Joystick Back").transform.position.y + ((MovementRadius / 3) * 2))
        {
            Interacting = false;
        }

        if (transform.position == GameObject.Find("Joystick Back").transform.position)
        {
            Right = false;
            Left = false;
            Interacting = false;
        }
    }

}
