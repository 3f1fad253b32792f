/*
 * Each frame, clamps this object's x between farLeft and farRight and its y between farBottom and
 * farTop, leaving z unchanged.
 */
using UnityEngine;

public class ObjetwithinCam : MonoBehaviour
{

    public Transform farTop;
    public Transform farBottom;
    public Transform farLeft;
    public Transform farRight;

    void Update()
    {
        Vector3 v3 = transform.position;
        v3.x = Mathf.Clamp(v3.x, farLeft.position.x, farRight.position.x);
        v3.y = Mathf.Clamp(v3.y, farBottom.position.y, farTop.position.y);
        transform.position = v3;
    }
}
