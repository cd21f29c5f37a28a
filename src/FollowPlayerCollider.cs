/*
 * Keeps this collider behind Player. Outside water it follows forward progress only: old_pos keeps
 * the largest x seen, and the collider moves to 50 units behind the player only when that is
 * passed, so reversing leaves it in place. In water mode it tracks every frame, 894 units behind
 * and 7 above, at z -15.
 */
using UnityEngine;

public class FollowPlayerCollider : MonoBehaviour
{
    public Transform Player;
    float old_pos=0;
    float old_ypos=0;
    float start_pos = 0;
    public bool _Water = false;
    int Distance;
    // Use this for initialization
    void Start ()
    {
        old_pos = Player.transform.position.x;
        old_ypos = transform.position.y;
        start_pos = Player.transform.position.x;
        // This turns off collisions between layers 10 and 12 for the whole scene, not just this
        // object.
        Physics.IgnoreLayerCollision(10, 12, true);
    }
	void OnEnable()
    {
        old_pos = Player.transform.position.x;
        old_ypos = transform.position.y;
        start_pos = Player.transform.position.x;

    }

    // Update is called once per frame
    void Update ()
    {
        if (!_Water)
        {
            if (old_pos < Player.transform.position.x)
            {
                old_pos = Player.transform.position.x;
                transform.position = new Vector3(Player.transform.position.x - 50, Player.transform.position.y);
            }
        }
        else
        {
            transform.localRotation = Quaternion.identity;
            transform.position = new Vector3(Player.transform.position.x - 894, Player.transform.position.y+7, -15);
        }
    }

}
