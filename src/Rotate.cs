/*
 * Turns its transform every frame by speed degrees about the chosen local axis. The step is per
 * frame rather than scaled by Time.deltaTime, so the turning rate follows the frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public enum Axis { X_axis, Y_axis, Z_axis };

    public Axis axis;
    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (axis.Equals(Axis.X_axis))
        {
            transform.Rotate(new Vector3(speed, 0, 0));
        }
        else if (axis.Equals(Axis.Y_axis))
        {
            transform.Rotate(new Vector3(0, speed, 0));
        }
        else if (axis.Equals(Axis.Z_axis))
        {
            transform.Rotate(new Vector3(0, 0, speed));
        }

    }
}
