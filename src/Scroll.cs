/*
 * Fills a horizontal scroll list by cloning a hidden template child, and can move the list so a
 * chosen chapter comes into view. AddList clears the old items, clones the template once per data
 * object, attaches the item component named by a string and hands it the object through a SetData
 * message. Language, price and scroll updates only raise flags; LateUpdate consumes each flag once
 * per frame and broadcasts to every child except the template. ScrollToLast picks the target
 * chapter from GlobalVariables.storyBook, and ScrollToPosition derives the content's anchored x
 * from the widths of the items before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scroll : MonoBehaviour
{
    /// <summary>
    /// Inactive template that AddButton clones; it stays a child, so each loop over children skips
    /// it by the name ButtonEmpty.
    /// </summary>
    protected GameObject buttonEmpty;
    /// <summary>
    /// Set from outside to request a refresh; LateUpdate clears it before broadcasting, so several
    /// requests in one frame give one broadcast.
    /// </summary>
    public bool refreshLaguage = false;
    public bool refreshPrice = false;
    /// <summary>
    /// True from AddList until ClearFlag runs two seconds later; ScrollingFromUpdate returns early
    /// while it is set.
    /// </summary>
    protected bool onClear = false;
    private bool inScrollFunction = false;
    private bool isCalled = false;
    private string tempNameScrollTo = string.Empty;

    // Use this for initialization 
    public void Awake()
    {
        // The child must be named ButtonEmpty, otherwise Find returns null and reading gameObject
        // throws.
        buttonEmpty = transform.Find("ButtonEmpty").gameObject;
        buttonEmpty.SetActive(false);

        // The ScrollRect is on the parent; each value change only raises isCalled, so many events
        // in one frame are handled once in LateUpdate.
        transform.parent.GetComponent<ScrollRect>().onValueChanged.AddListener((e) => OnScrolling());
    }

    private void LateUpdate()
    {
        if (refreshLaguage)
        {
            refreshLaguage = false;

            foreach (Transform child in transform)
            {
                if (child.name != "ButtonEmpty")
                {
                    child.SendMessage("OnLanguageChange");
                }
            }
        }

        if (isCalled)
        {
            isCalled = false;
            ScrollingFromUpdate();
        }

        if (refreshPrice)
        {
            refreshPrice = false;

            foreach (Transform child in transform)
            {
                if (child.name != "ButtonEmpty")
                {
                    child.SendMessage("RefreshUnlockItemData");
                }
            }
        }
    }

    public void ClearScroll()
    {
        for (int tempFreezX = 0; inScrollFunction && tempFreezX < 1000; tempFreezX++) ;

        GameObject.Find("Canvas").GetComponent<NativeManager>().ScrollClearItem(); //-da obrise Native add - ako je startovao

        foreach (Transform child in transform)
        {
            if (child.name != "ButtonEmpty")
            {
                Debug.Log("DestroyItem");
                Destroy(child.gameObject);
            }
        }
    }

    void ClearFlag()
    {
        Debug.Log("ClearFlag");
        onClear = false;
        OnScrolling();
    }

    public GameObject AddButton()
    {
        GameObject tempButton = Instantiate(buttonEmpty, buttonEmpty.transform.position, buttonEmpty.transform.rotation) as GameObject;

        // The clone inherits the template's inactive state, so it has to be switched on here.
        tempButton.SetActive(true);

        tempButton.transform.SetParent(this.transform);
        // SetParent keeps the world transform by default, which can alter localScale; copying the
        // template's scale keeps every clone the same size.
        tempButton.transform.localScale = buttonEmpty.transform.localScale;

        return tempButton;
    }
    public void AddButton(string componentName, object data)
    {
        var tempObj = AddButton();
        // componentName must be a type name that Type.GetType resolves; ScrollManager passes
        // ScrolItemChapter.
        tempObj.AddComponent(Type.GetType(componentName));
        // The new component receives its item through SetData, which ScrollItem subclasses declare
        // as SetData(object).
        tempObj.GetComponent(Type.GetType(componentName)).SendMessage("SetData", data);
    }

    //dodatak - test - dodavanjea dugmadica na scroll u editoru
    public void Test(int num)
    {
        ClearScroll();
        for (int i = 0; i < num; i++)
        {
            AddButton();
        }
    }

    //dodatak - dodato da se pripremi lista za scoll za ispis
    public void AddList(string name, List<object> listItems)
    {
        onClear = true;
        ClearScroll();

        foreach (var item in listItems)
        {
            AddButton(name, item);
        }

        // ClearFlag clears onClear after two seconds and then requests one scroll update.
        Invoke("ClearFlag", 2);

        // The new items get OnLanguageChange on a following LateUpdate so they fill in their
        // texts.
        refreshLaguage = true;
    }

    //function uz scroll
    public void OnScrolling()
    {
        isCalled = true;
    }

    private void ScrollingFromUpdate()
    {
        if (onClear) return; //dodat test flag dok se radi __claer - da se ne start-a poziv
    }

    public void ScrollToLast()
    {
        //назначаем следующую сцену
        tempNameScrollTo = string.Empty;
        // Chapters are walked in order: the loop stops before taking the name of the first End or
        // Lock chapter, and stops after taking the name of the first FreeToUnlock chapter.
        // Example: states [other, other, FreeToUnlock, Lock] target the third chapter, [other,
        // Lock] the first; an empty list, or a first chapter that is End or Lock, leaves the name
        // empty and ScrollToPosition does nothing.
        foreach (StoryChapter item in GlobalVariables.storyBook.listChapter)
        {
            if (item.state == GlobalEnum.ChapterStatus.End || item.state == GlobalEnum.ChapterStatus.Lock)
                break;

            tempNameScrollTo = item.name;

            if (item.state == GlobalEnum.ChapterStatus.FreeToUnlock)
                break;
        }

        ScrollToPosition();
    }

    public void ScrollToPosition()
    {
        int tempIndex = -1;
        // Chapter names are expected to be numeric; with no numeric target tempIndex stays -1 and
        // the list is not moved.
        if (!int.TryParse(tempNameScrollTo, out tempIndex)) tempIndex = -1;

        if (tempIndex > -1)
        {
            float spacingDefault = transform.GetComponent<HorizontalLayoutGroup>().spacing;

            // Each item before the target moves the content left by its width plus the layout
            // spacing, starting from the left padding.
            float newPos = transform.GetComponent<HorizontalLayoutGroup>().padding.left;

            float halfCurentItem = 0;
            foreach (Transform child in transform)
            {
                ScrolItemChapter scrol = child.GetComponent<ScrolItemChapter>();
                if (scrol != null)
                {
                    if (scrol.data.name != tempNameScrollTo)
                    {
                        float width = child.GetComponent<RectTransform>().rect.width;
                        newPos += -(width + spacingDefault);
                        // Holds half the width of the last chapter item passed, not of the target
                        // itself.
                        halfCurentItem = width / 2.0f;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // Any other child except the template also shifts the content, but only when
                    // its width is positive.
                    if (child.name != "ButtonEmpty")
                    {
                        float width = child.GetComponent<RectTransform>().rect.width;
                        if (width > 0)
                        {
                            newPos += -(width + spacingDefault);
                        }
                    }
                }
            }

            // Example: padding 10, spacing 5 and two chapter items of width 100 before the target
            // give newPos = 10 - 105 - 105 = -200 and halfCurentItem = 50, so x = -200 + 5 - 25 =
            // -220. If the name is not found, every item is passed.
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(newPos + spacingDefault - halfCurentItem/2.0f, transform.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }
}
