/*
 * Eases this object toward the pose of one CameraPositions entry. ChangePosition picks the index
 * and arms a two-second timer, and Update lerps position and rotation each frame until it runs
 * out.
 */
using UnityEngine;

public class MenuCameraPositions : MonoSingleton<MenuCameraPositions>
{
    public Transform[] CameraPositions;
    public int _newpos = 0;
    public bool _ismoveCamera = false;
    float _timer;
    void Start()
    {

    }
    void Awake()
    {
        Instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        if (_ismoveCamera)
        {

            // Each frame closes a fraction of the remaining gap, so motion slows near the target.
            transform.position = Vector3.Lerp(transform.position, CameraPositions[_newpos].transform.position, Time.deltaTime * 2f);
            transform.rotation = Quaternion.Lerp(transform.rotation, CameraPositions[_newpos].transform.rotation, Time.deltaTime * 2f);
            if ((_timer -= Time.deltaTime) <= 0)
            {
                _ismoveCamera = false;
            }
        }

    }
    public void ChangePosition(int pos)
    {
        _newpos = pos;
        _timer = 2f;
        _ismoveCamera = true;
    }

}
