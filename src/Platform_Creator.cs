/*
 * When a Vehicle-tagged collider enters this trigger, hands TrackManager three transforms taken
 * from the parent's hierarchy and asks it to build a random track for Cretor_ID.
 */
using UnityEngine;

public class Platform_Creator : MonoBehaviour
{
    public int Cretor_ID;
    void OnCollisionEnter(Collision collision)
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Vehicle")
        {
            Debug.Log("CretePath");
            Debug.Log("CreatorID " + Cretor_ID);
            // The parent needs a child at index 1 with at least three children, or GetChild
            // throws.
            TrackManager.Instance._randomtrackTransform[0] = transform.parent.GetChild(1).GetChild(0).transform;
            TrackManager.Instance._randomtrackTransform[1] = transform.parent.GetChild(1).GetChild(1).transform;
            TrackManager.Instance._randomtrackTransform[2] = transform.parent.GetChild(1).GetChild(2).transform;
            TrackManager.Instance.CreateRandomTrack(Cretor_ID);
        }
    }
}
