/*
 * Sets the object's Z rotation each frame from an angle that changes by angularSpeed per frame,
 * not per second, so spin rate follows frame rate.
 */
using UnityEngine;
public class RotateObject : MonoBehaviour
{
    public float angularSpeed;
    float alpha = 0;
    // Update is called once per frame
    private void Update()
    {
        ProcessRotate(); 
    }
    [SerializeField]
    public RotateDirection chooseRotateDir;

    void ProcessRotate()
    {
        switch (chooseRotateDir)
        {
            case RotateDirection.Counter_Clockwise:
                // A rising Z angle turns counter-clockwise on screen. This case raises alpha and
                // resets it to 0 only after that frame's angle is applied. For example, speed 1.5
                // from 359.5 shows 361, then restarts at 0.
                alpha += angularSpeed;
                transform.eulerAngles = new Vector3(0, 0, alpha);
                if (alpha >= 360)
                {
                    alpha = 0;
                }
                    break;
            // The mirror case, clockwise, lowers alpha and resets to 0 once it reaches -360.
            case RotateDirection.Clockwise:
                alpha -= angularSpeed;
                transform.eulerAngles = new Vector3(0, 0, alpha);
                if (alpha <= -360)
                {
                    alpha = 0;
                }
                break;
        }
    }
}
