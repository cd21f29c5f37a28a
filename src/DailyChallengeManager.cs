/*
 * Holds a public Button array and two private strings, with no behaviour.
 */
using UnityEngine;

using UnityEngine.UI;


public class DailyChallengeManager : MonoBehaviour
{
    
    public Button[] DailyButtons;
    string LeaderID;
    string message;

   
}
