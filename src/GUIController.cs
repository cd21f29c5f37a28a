using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race HUD: coins and points collected, race time, distance and both trucks' progress. It ends
/// the race when the player or the rival reaches GamePlayController.GOAL.
/// </summary>
public class GUIController : MonoSingleton<GUIController>
{
    // the player's truck root (GamePlayController.VehicleRoot)
    public GameObject vehicle;
    // player's and rival's progress, both filled up to GOAL
    public Slider MiniMap, AISlider;
    // 0 coin effect, 1 fuel effect
    public ParticleSystem[] _parts;
    public ParticleSystem _Smoke;
    public GameObject rpmNeedle;
    public Text DistanceMeasured, CoinsText, PointsText, TimerText;
    public int _ResultCoinValue;
    public int Points;
    // x travelled times 2.4, the same scale as planeFollower
    public float Distance;
    public float timer;
    public bool playerReached, _isground, _makeNear;

    float startX;
    float aiStartX;
    bool raceOver;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        startX = vehicle.transform.position.x;
        aiStartX = GamePlayController.Instance.AICar.transform.position.x;
    }

    void Update()
    {
        if (raceOver)
        {
            return;
        }
        GamePlayController game = GamePlayController.Instance;
        // The ghost (planeFollower) may have ended the race already.
        if (game.ResultPanel.activeSelf)
        {
            raceOver = true;
            return;
        }
        if (!game.CanDrive)
        {
            return;
        }

        timer += Time.deltaTime;
        TimerText.text = timer.ToString("0.00");
        Distance = (vehicle.transform.position.x - startX) * 2.4f;
        DistanceMeasured.text = Distance.ToString("0000");
        MiniMap.value = Distance;
        float aiDistance = (game.AICar.transform.position.x - aiStartX) * 2.4f;
        AISlider.value = aiDistance;

        // The player is checked first, so reaching the goal in the same frame as the rival wins.
        if (Distance >= game.GOAL)
        {
            raceOver = true;
            game.success = true;
            game.GameOver();
        }
        else if (aiDistance >= game.GOAL)
        {
            raceOver = true;
            game.success = false;
            game.GameOver();
        }
    }

    public void CoinsToShow(int n)
    {
        _ResultCoinValue += n;
        CoinsText.text = _ResultCoinValue.ToString();
    }

    public void PointsToADD(int n)
    {
        Points += n;
        PointsText.text = Points.ToString();
    }
}
