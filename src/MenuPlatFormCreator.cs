/*
 * Moves _newTrack to _pos's position whenever a collider tagged Vehicle enters this trigger.
 */
using UnityEngine;

public class MenuPlatFormCreator : MonoBehaviour
{
    public Transform _newTrack;
    public Transform _pos;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Vehicle")
        {
            _newTrack.transform.position = _pos.transform.position;

        }
    }

}
