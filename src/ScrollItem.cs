using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Base for one kind of scroll entry; Scroll reaches these members by name through SendMessage.
/// </summary>
public abstract class ScrollItem<T> : MonoBehaviour {

    public T data;

    protected Button button;

    public static GameObject lastCenaPressed = null;

    /// <summary>
    /// Requires a Button on the same object; a missing one makes ButtonSetup throw.
    /// </summary>
    public void Start()
    {
        button = gameObject.GetComponent<Button>();

        ButtonSetup(button);
    }
    protected void ButtonSetup(Button but)
    {
        // Clears listeners first so a repeated setup never wires the click twice.
        but.onClick.RemoveAllListeners();
        but.onClick.AddListener(handleButton);
    }

    void handleButton()
    {
        Debug.Log("Button pressed!");

        OnClick(); //da uradi razlicite stvari za definisanu vrstu itema u scroll-u
    }

    public abstract void OnClick();
    public abstract void SetData(object objData);

    public abstract void OnLanguageChange();//inicijalno se stavi u scroll

    public abstract void RefreshUnlockItemData();//da se refreshuju price za unlock

    //itemi se onemoguce tako sto im se iskljuci onClick eventualno moze i obican setActive(false)
    public void setOnOnClickAction(int index)
    {
        button.onClick.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly); //on
    }

    public void setOffOnClickAction(int index)
    {
        button.onClick.SetPersistentListenerState(index, UnityEventCallState.Off); //funkcija je iskljucena
    }

    public void ResetCenaAnimator()
    {
        Debug.Log("ResetCenaAnimator()");
    }
}
