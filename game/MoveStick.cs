/*
 * Turns mouse movement into one stick's motion each physics step: vertical mouse movement sets
 * velocity along the stick and horizontal movement sets its spin. Presses that begin over the GUI
 * controls lock input until the primary button is released in Update. Holding only the primary
 * input moves the stick and marks it active; holding both inputs on the active stick shoots, using
 * raw axes and a faster spin.
 */
using UnityEngine;

public class MoveStick : MonoBehaviour
{

    public GameObject otherStick;
    public GameObject mainCamera;

    // Strings
    public string primaryButton = "Fire1";
    public string secondaryButton = "Fire2";
    public string primaryKey = "q";
    public string secondaryKey = "w";

    /// <summary>
    /// Marks this stick as the active one; a primary-only press sets it here and clears it on
    /// otherStick.
    /// </summary>
    public bool pressed = true;

    private void Awake()
    {

    }

    // Called every rendered frame: a release is reported in one frame only, which may have no
    // physics step
    private void Update()
    {
        // Check mouse button releases
        if (Input.GetButtonUp(primaryButton))
        {
            GuiScript.locked = false;
        }
    }

    // Called at the fixed physics rate
    private void FixedUpdate()
    {

        // Check clicks in game window
        if (Input.GetButtonDown(primaryButton))
        {
            if (GuiScript.mouseWithinControl || GuiScript.locked)
            {
                GuiScript.locked = true;
            }
        }

        // Return if the mouse is locked by the controls
        if (GuiScript.locked)
        {
            // While locked, the stick's velocities are left as they were and not reset.
            return;
        }


        double accelerator = 1;


        // Check button state combinations
        bool leftPressed = Input.GetButton(primaryButton) || Input.GetKey(primaryKey);
        bool rightPressed = Input.GetButton(secondaryButton) || Input.GetKey(secondaryKey);


        double mouseX;
        double mouseY;


        if (leftPressed && !rightPressed)
        {
            Screen.lockCursor = true;
            mouseX = Input.GetAxis("Mouse X");
            mouseY = Input.GetAxis("Mouse Y");

            otherStick.GetComponent<MoveStick>().pressed = false;
            pressed = true;
        }
        else
        {
            if (leftPressed && rightPressed && pressed)
            {   //we are shooting

                // Speeds up the spin only, not the shift, and uses raw axes without input
                // smoothing.
                accelerator = 2.5;
                mouseX = Input.GetAxisRaw("Mouse X");
                mouseY = Input.GetAxisRaw("Mouse Y");
            }
            else
            {

                mouseY = 0;
                mouseX = 0;
            }

            // Control lock

            if (!rightPressed)
            {
                Screen.lockCursor = false;
            }
        }




        const double normalizer = 0.7;
        // Scales with the measured frame rate, e.g. 40 fps gives 0.7 and 80 fps gives 1.4.
        double multiplier = normalizer * (GuiScript.actualFramerate / 40.0);
        double shiftValue = GuiScript.shiftSliderValue;
        double rotateValue = GuiScript.rotateSliderValue;
        // Slider 0 maps to 0.5, 0.5 to 1.0 and 1.0 to 2.0; both branches give 1.0 at 0.5, so the
        // factor has no jump there.
        double shiftScalingFactor = (shiftValue < 0.5) ? (0.5 + shiftValue) : (2.0 * shiftValue);
        double rotateScalingFactor = (rotateValue < 0.5) ? (0.5 + rotateValue) : (2.0 * rotateValue);
        int rotateDirection = (GuiScript.invertRotation) ? 1 : -1;
        // Example: mouseY 0.1 at 40 fps with slider 0.5 gives 0.1 × 100 × 0.7 × 1.0 = 7 along the
        // stick's local z.
        rigidbody.velocity =
            transform.TransformDirection(new Vector3(0.0F, 0.0F, (float)(mouseY * 100 * multiplier * shiftScalingFactor)));

        rigidbody.angularVelocity =
            transform.TransformDirection(new Vector3(0, 0, (float)(rotateDirection * mouseX * accelerator * 8 * multiplier * rotateScalingFactor)));
    }



}
