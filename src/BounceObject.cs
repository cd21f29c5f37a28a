/*
 * Moves the object 0.02 units up or down every frame. The direction flips every 1.5 seconds, first
 * after floatStrength seconds, so the object bobs in place.
 */
using UnityEngine;
public class BounceObject : MonoBehaviour {
    Vector2 floatY;
    float originalY;
    public float floatStrength;
    bool Move;
    float _timer;

    // Use this for initialization
    void Start () {
        _timer = 2f;
        Move = true;
        InvokeRepeating("ChangeTimer", floatStrength, 1.5f);
    }
    void ChangeTimer()
    {
        Move = !Move;
    }


    // Update is called once per frame
    void Update () {
        if (Move)
        {
            transform.Translate(Vector3.up * 0.02f);

        }
        else
        {
            transform.Translate(-Vector3.up * 0.02f);
        }
    }    
}
