/*
 * Shows a banner once when the scene starts. After initializing ads, it polls the "banner"
 * placement every second and shows it when the placement is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class DisplayBannerAdMM : MonoBehaviour
{

    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", true);
        // The coroutine is started by its name string, so renaming ShowBannerWhenReady breaks this
        // call without a compile error.
        StartCoroutine("ShowBannerWhenReady");
    }

    IEnumerator ShowBannerAd()
    {
        yield return new WaitForSeconds(2f);
        Advertisement.Banner.Show();
    }

    IEnumerator ShowBannerWhenReady()
    {
        while (!Advertisement.IsReady("banner"))
        {
            Debug.Log("banner not ready");
            yield return new WaitForSeconds(1f);
        }
        Advertisement.Banner.Show("banner");
    }
}
