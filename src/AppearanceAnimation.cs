using UnityEngine;

public class AppearanceAnimation : MonoBehaviour {
    bool isAppearing;
    float scale;

    void Start () {
	}

    /// <summary>
    /// Each time it is enabled, the object grows from 0 toward 1 by 0.1 per frame. That takes about
    /// ten frames, so the speed depends on frame rate.
    /// </summary>
    void OnEnable()
    {
        scale = 0;
        transform.localScale = new Vector3(0, 0, 0);
        isAppearing = true;
    }


	// Update is called once per frame
	void Update () {
        if (isAppearing)
        {
            scale += 0.1f;
            if (scale <= 1)
            {
                transform.localScale = new Vector3(scale, scale, scale);
            }
            else
            {
                // Ten steps of 0.1f add up to just over 1, so the last step sets the full size.
                transform.localScale = new Vector3(1, 1, 1);
                isAppearing = false;
            }
        }
	}
}
