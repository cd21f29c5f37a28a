/*
 * Moves an AI racer along x beside the player, turning its x travel into a race distance that ends
 * the game at the goal and flags when the player has kept up.
 */
using UnityEngine;

public class planeFollower : MonoBehaviour {
    public Transform Player;
    float old_pos, start_pos;
    float Distance;
    float oldpos;
    float startSpeedTimeLeft;
    float speed = 10;
    // Start is called before the first frame update
    void Start() {
        // Taken before the snap below, so the starting gap to the player's x counts toward
        // Distance.
        oldpos = transform.position.x;
        transform.position = new Vector3(Player.transform.position.x, transform.position.y);
        startSpeedTimeLeft = 5f;
        speed = GamePlayController.Instance.GoalTime;
        Debug.Log("Speed" + speed);
    }

    // Update is called once per frame
    void Update() {

        // Ten units of travel give a distance of 24.
        Distance = (transform.position.x - oldpos) * 2.4f;

        if (Distance >= GamePlayController.Instance.GOAL)
        {
            GamePlayController.Instance.GameOverReason = "AI Reached The Goal!";
            GamePlayController.Instance.GameOver();
            
        }
        // After five seconds, the GoalTime speed set in Start drops to 10.
        if ((startSpeedTimeLeft -= Time.deltaTime) <= 0)
        {
            speed = 10;
        }
        if (Distance <= GUIController.Instance.Distance)
        {
            GUIController.Instance.playerReached = true;

        }
        Debug.Log("PlaneDist" + Distance);
        // Stays 15 above the player at a fixed depth of 25.
        transform.position = new Vector3(transform.position.x + (speed * Time.deltaTime), Player.transform.position.y+15, 25);
    }
}
