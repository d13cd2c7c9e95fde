/*
 * Shows a banner ad again and again. A countdown in Update starts ShowBannerWhenReady every 20
 * seconds, and that coroutine waits until the "banner" placement is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class DisplayBannerAdContinuous : MonoBehaviour
{

    private float AdTimer;

    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", true);
        AdTimer = 20.0f;
    }

    void Update()
    {
        AdTimer -= Time.deltaTime;
        // The timer is reset to 20 after each start. If the banner stays unready for longer than
        // that, a second polling coroutine runs alongside the first.
        if (AdTimer <= 0)
        {
            StartCoroutine("ShowBannerWhenReady");
            AdTimer = 20.0f;
        }

    }

    IEnumerator ShowBannerAd()
    {
        yield return new WaitForSeconds(2f);
        Advertisement.Banner.Show();
    }

    IEnumerator ShowBannerWhenReady()
    {
        // Polls once a second rather than every frame.
        while (!Advertisement.IsReady("banner"))
        {
            yield return new WaitForSeconds(1f);
        }
        Advertisement.Banner.Show("banner");
    }
}
