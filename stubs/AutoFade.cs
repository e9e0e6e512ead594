// Replacement for the AutoFade script: LoadLevel loads the level after fadeOutTime seconds of
// game time (nothing is drawn).
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        var fade = new GameObject("AutoFade").AddComponent<AutoFade>();
        fade.StartCoroutine(fade.Fade(level, fadeOutTime));
    }

    IEnumerator Fade(string level, float fadeOutTime)
    {
        yield return new WaitForSeconds(fadeOutTime);
        Application.LoadLevel(level);
    }
}
