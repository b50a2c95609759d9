using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.UI;

/// <summary>
/// Fills the Scroll on the same object and places the native ad after the chapters are built.
/// </summary>
public class ScrollManager : MonoBehaviour {

    public Sprite[] spriteChapterThumb;
    public static Dictionary<string, Sprite> dicSpriteChapterThumb;
    
    private Scroll scroll = null;

    public void Awake () {
        scroll = GetComponent<Scroll>();

        // The static dictionary is rebuilt by each Awake; two sprites with the same name make Add
        // throw.
        dicSpriteChapterThumb = new Dictionary<string, Sprite>();
        foreach (var item in spriteChapterThumb)
        {
            dicSpriteChapterThumb.Add(item.name, item);
        }
    }

    //otvorite posle
    public void OpenScrollAfter(string name)
    {
        // Only the newest request survives; StopCoroutine by string only stops coroutines started
        // by string.
        StopCoroutine("OpenScrollAfterCorutine");
        StartCoroutine("OpenScrollAfterCorutine", name);
    }

    IEnumerator OpenScrollAfterCorutine(string name)
    {
        yield return new WaitForSeconds(GlobalVariables.timeForScrollRefresh);

        OpenScroll(name);
    }

    /// <summary>
    /// Otvori gornje prikazan tab pod kategorijom tip artikala i prikazi nazad dole odx njih
    /// </summary>
    /// <param name="name"></param>
    public void OpenScroll(string name)
    {
        bool nativeBanerVisible = false;

        List<object> tempList = new List<object>();
        // Only "Chapter" is handled; other names log an error but the scrollbar reset and ad step
        // still run.
        switch (name)
        {
            case "Chapter":
                foreach (var item in GlobalVariables.storyBook.listChapter)
                {
                    tempList.Add(item);
                }
                scroll.AddList("ScrolItemChapter", tempList);
                break;
            default:
                Debug.LogError("Pozvana je kategorija sa razlicitim imenom: - " + name);
                break;
        }

        // Resetting the scrollbar moves the view back to the start before ScrollToLast repositions
        // it.
        transform.parent.GetComponent<ScrollRect>().horizontalScrollbar.value = 0;

        if (!nativeBanerVisible)
            StartCoroutine("AddNativeAds"); //Native ads ubaciti na mesto gde je presao prvi chapter

        scroll.ScrollToLast();
    }

    public System.Collections.IList createList(Type myType)
    {
        Type genericListType = typeof(List<>).MakeGenericType(myType);
        return (System.Collections.IList)Activator.CreateInstance(genericListType);
    }

    IEnumerator AddNativeAds()
    {
        //moraju da se zavrse update u scroll-u da bi se pokrenuo nativni ads -//2sec za iOS - moze da bude i manje za android modele
        yield return null;

        // The ad index is one past the last unlocked scene.
        GameObject.Find("Canvas").GetComponent<NativeManager>().AddToScrollUI(this.gameObject, GlobalVariables.GetLastUnlockSceneIndex() + 1);//+1 Да поставиш фиксно да лупи сваки 2., а не поред последњег откљученог

        // Repeated because the inserted ad shifts every later item's position.
        scroll.ScrollToLast();
    }
}
