/*
 * Turns its object about Z by speed degrees per frame. The angle falls when isClockwise is set
 * (a falling Z angle turns clockwise on screen) and rises otherwise, wrapping into 0–360.
 */
using UnityEngine;

public class CircleBGController : MonoBehaviour
{
    public float speed;
    public bool isClockwise;
    private float rotationZ;
    private void Update()
    {
        if(!isClockwise)
        {
            rotationZ += speed;
            if (rotationZ >360)
            {
                rotationZ -= 360;
            }
        }
        if (isClockwise)
        {
            rotationZ -= speed;
            if (rotationZ < 0)
            {
                rotationZ += 360;
            }
        }

        Quaternion quat = Quaternion.Euler(0, 0, rotationZ);
        transform.rotation = quat;

    }
}
