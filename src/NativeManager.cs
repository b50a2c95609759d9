using UnityEngine;

/// <summary>
/// Owns the native ad slot of the menu: shows it inside the chapter scroll and takes it back to
/// the Canvas before the scroll is cleared.
/// </summary>
public class NativeManager : MonoBehaviour
{
    public GameObject nativeAd;

    public void AddToScrollUI(GameObject scroll, int index)
    {
        nativeAd.transform.SetParent(scroll.transform);
        nativeAd.transform.SetSiblingIndex(index);
        nativeAd.SetActive(true);
    }

    public void ScrollClearItem()
    {
        nativeAd.SetActive(false);
        nativeAd.transform.SetParent(transform);
    }
}
