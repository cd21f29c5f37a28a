/*
 * On each frame's Escape press, a non-main-menu object clicks the Button on its own GameObject,
 * while a main-menu object opens the quit confirmation in the shared Message dialog.
 */
using UnityEngine;
using UnityEngine.UI;
public class AndroidBackButton : MonoBehaviour {

    public bool isMainMenu;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isMainMenu)
            {
                GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to quit?",MessageboxCase.ExitGame);
            }
        }
	}
}
