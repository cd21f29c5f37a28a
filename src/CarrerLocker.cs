/*
 * Each time this object is enabled, sets whether the career button for its level can be pressed.
 * It refreshes the shared CareerData list from DataController and finds the entry whose CarrerID
 * equals LevelID. The CareerManager button at index LevelID is made interactable, and the first
 * child shown, only when that entry is Completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarrerLocker : MonoBehaviour {
    CareerList _CareerData;
    public int LevelID;
    public bool enableVictory;
    
    void OnEnable () {   
        _CareerData= MonoSingleton<DataController>.Instance.CareerData;
        _CareerData._careerdata = MonoSingleton<DataController>.Instance.GetCareerResult();


        for (int i = 0; i < _CareerData._careerdata.Count; i++)
        {
            if (_CareerData._careerdata[i].CarrerID == LevelID)
            {
                if (_CareerData._careerdata[i].Completed == true)
                {
                    MonoSingleton<CareerManager>.Instance.CareerButtons[LevelID].interactable = true;
                    transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    MonoSingleton<CareerManager>.Instance.CareerButtons[LevelID].interactable = false;
                }

            }
        }

        // Level 1 always leaves this object's own Button pressable, whatever its saved state.
        if (LevelID==1)
        {
               GetComponent<Button>().interactable = true;       
        }
	}

}
