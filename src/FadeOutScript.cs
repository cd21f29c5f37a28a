using UnityEngine;
using System.Collections;

public class FadeOutScript : MonoSingleton<FadeOutScript> {

	void Awake () {
        // Registers this instance as the singleton as soon as the object wakes.
        MonoSingleton<FadeOutScript>.Instance = this;
    }
	
	public void FadeOut ()
    {
        // The other fade, if still running, would undo this one every frame, so it is stopped.
        StopAllCoroutines();
        StartCoroutine(DoFade());
	}

    IEnumerator DoFade()
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        while (canvas.alpha >0)
        {
            // At 0.05 alpha per second, a full fade takes about 20 seconds. FadeIn runs at the
            // same rate.
            canvas.alpha -= Time.deltaTime * 0.05f;
            yield return null;
        }
        yield return null;       
    }

    public void FadeIn()
    {
        // As in FadeOut, a fade out still running is stopped.
        StopAllCoroutines();
        StartCoroutine(DoFadeIn());
    }

    IEnumerator DoFadeIn()
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        canvas.interactable = true;
        while (canvas.alpha<1)
        {
            canvas.alpha += Time.deltaTime * 0.05f;
            yield return null;
        }
        yield return null;
    }
}
