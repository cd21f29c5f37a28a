/*
 * Logs "collide" when an object tagged Ground touches this object, whether through a solid
 * collision or a trigger.
 */
using UnityEngine;

public class CarRotator : MonoBehaviour
{
    private Quaternion targetRotation;
    private bool rotateend = false;
    private Vector3 targetAngles;
    public float smooth = 1f;
    public void Start()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        { 
            Debug.Log("collide");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ground")
        {
            Debug.Log("collide");
        }
    }
}
