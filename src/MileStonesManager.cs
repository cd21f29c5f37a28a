/*
 * Fills the milestone panel's title and total from the PlayerPrefs counter MilesDriven or
 * RaceComp, depending on which click handler runs; a missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class MileStonesManager : MonoSingleton<MileStonesManager>
{
    public Text TitleText;
    public Text TotalMileStone;
    public void MilesClick()
    {
        TitleText.text = "MILES DRIVEN";
        Debug.Log(PlayerPrefs.GetInt("MilesDriven"));
        TotalMileStone.text = "TOTAL MILES DRIVEN\n\n" + PlayerPrefs.GetInt("MilesDriven");
    }
    public void RaceClick()
    {
        TitleText.text = "RACES COMPLETED";

        TotalMileStone.text = "TOTAL RACES  COMPLETED\n\n" + PlayerPrefs.GetInt("RaceComp");
    }

}
