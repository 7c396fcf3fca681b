/*
 * Keeps a flag for whether the banner should show and copies that flag onto bannerObj's active
 * state.
 */
using UnityEngine;

// 広告バナーの表示領域(広告SDKはバナーの表示状態だけを受け取る)
public class AdMobBannerView : MonoBehaviour
{
    [SerializeField]
    private GameObject bannerObj;

    private bool isShowBanner;

    public bool IsShowBanner()
    {
        return isShowBanner;
    }

    public void ShowBanner()
    {
        isShowBanner = true;
        bannerObj.SetActive(true);
    }

    public void HideBanner()
    {
        isShowBanner = false;
        bannerObj.SetActive(false);
    }

    public void ReloadBanner()
    {
        Debug.Log("[AdMob] reload banner");
        // Turning the banner off before reapplying the flag makes a shown banner deactivate and
        // reactivate, while a hidden one stays off.
        bannerObj.SetActive(false);
        bannerObj.SetActive(isShowBanner);
    }

    public void DestroyBanner()
    {
        isShowBanner = false;
        bannerObj.SetActive(false);
    }
}
