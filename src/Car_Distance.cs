using UnityEngine;
using UnityEngine.UI;


public class Car_Distance : MonoBehaviour {

    float airPoints;
    int showAddpoints;
    bool Addpoints;
    bool firstTime = false;
    int test;
    public Text pointAnimPoints;
    // Use this for initialization

    void Start () {
        firstTime = false;
    }

	/// <summary>
	/// The first trigger entry of any kind is ignored. Only later entries into a Floor trigger
	/// start the count.
	/// </summary>
	void OnTriggerEnter(Collider other) {
        if (!firstTime)
        {
            firstTime = true;
        }
        else
        {


            if (other.gameObject.tag == "Floor")
            {
                // A landing less than five seconds ago still has its reset and ground touch due;
                // they would cut into this stretch, so they are cancelled and the reset is done now.
                CancelInvoke("GoBackToNormal");
                CancelInvoke("GroundTouch");
                GoBackToNormal();

                // Adds 100 every 0.1 s after a 0.5 s delay and shows the running total. Two
                // seconds inside gives about 16 ticks, or 1600, paid out on exit.
                InvokeRepeating("GIVEPOINTS", 0.5f, 0.1f);
                MonoSingleton<GUIController>.Instance._isground = false;
            }

        }
    }


	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Floor")
        {
            MonoSingleton<GUIController>.Instance.PointsToADD((int)airPoints);
            CancelInvoke("GIVEPOINTS");
            // The display clears one second after exit, but _isground turns true only after five
            // seconds, unless the car is back over the Floor by then.
            Invoke("GoBackToNormal", 1);
            Invoke("GroundTouch", 5);
            Addpoints = false;



        }
	}

    void GoBackToNormal()
    {
        airPoints = 0;
        pointAnimPoints.text = string.Empty;
        pointAnimPoints.gameObject.transform.localScale = new Vector2(1, 1);
    }

    void GroundTouch()
    {
        MonoSingleton<GUIController>.Instance._isground = true;
    }
    void GIVEPOINTS()
    {
        airPoints += 100;
        pointAnimPoints.text = airPoints.ToString();
    }

}
