/*
 * Keeps one sound object alive across scenes whose named children each carry an AudioSource for
 * one effect, together with a global sound switch saved in PlayerPrefs under the key SoundOn.
 * Awake on the first instance caches those children in static fields; the static play and stop
 * methods, reached directly or through the string keys of SoundAction and SoundStopAction, then
 * act on them. All playback goes through PlayOnObject, which stays silent while soundOn is false.
 * The AudioSource on the scene's Canvas and on its Panel child is enabled or disabled to match the
 * switch at start, after each scene load and on every toggle. The static methods rely on Awake
 * having filled the fields first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Global switch read by PlayOnObject and CheckBackgroundMusic; loaded from PlayerPrefs in
	/// Awake and changed only through SoundOn and SoundOff.
	/// </summary>
	public static bool soundOn;
    /// <summary>
    /// Static so the static methods can reach them without an instance; they point at children of
    /// the one surviving manager object.
    /// </summary>
    private static GameObject clock, phone, bell, money, calling, 
        doorKnock, doorBell, doorOpen,phoneSMS, writeOnPaper, throwPaper,
        pistaljka, kosNavijaci, kiss, samar, photoCamera, brokenBottle, autoSirena, autoStart,kucanjeCasa, pucketanjeGrancica,
        rezanje, ppa, jumpWater, glassOnTable, doorBoom, sampanjac, aplauz, planeTurbulence, fairyDust,
        clickInterface, clickChoiceser, clickNext;

    private void Awake()
    {
        // The object survives scene loads, so the cached children stay valid after the scene that
        // created it is gone.
        DontDestroyOnLoad(this.gameObject);

        // When a scene holding another manager loads, the newcomer sees two instances and destroys
        // itself at once, before caching anything, so the static fields keep pointing at the first
        // object's children.
        if (FindObjectsOfType(GetType()).Length > 1)
            DestroyImmediate(this.gameObject);
        else
        {
            // Each child must exist under exactly these names; a missing one makes Find return
            // null, reading gameObject then throws, and the fields after it stay unassigned.
            clock = transform.Find("Clock").gameObject;
            phone = transform.Find("Phone").gameObject;
            bell = transform.Find("Bell").gameObject;
            money = transform.Find("Money").gameObject;
            calling = transform.Find("Calling").gameObject;
            doorKnock = transform.Find("DoorKnock").gameObject;
            doorBell = transform.Find("DoorBell").gameObject;
            doorOpen = transform.Find("DoorOpen").gameObject;
            phoneSMS = transform.Find("PhoneSMS").gameObject;
            writeOnPaper = transform.Find("WriteOnPaper").gameObject;
            throwPaper = transform.Find("ThrowPaper").gameObject;
            pistaljka = transform.Find("Pistaljka").gameObject;
            kosNavijaci= transform.Find("KosNavijaci").gameObject;
            kiss = transform.Find("Kiss").gameObject;
            samar = transform.Find("Samar").gameObject;
            photoCamera = transform.Find("PhotoCamera").gameObject;
            brokenBottle = transform.Find("BrokenBottle").gameObject;
            autoSirena = transform.Find("AutoSirena").gameObject;
            autoStart = transform.Find("AutoStart").gameObject;
            kucanjeCasa = transform.Find("KucanjeCasa").gameObject;
            pucketanjeGrancica = transform.Find("PucketanjeGrancica").gameObject;
            rezanje = transform.Find("Rezanje").gameObject;
            ppa = transform.Find("PPA").gameObject;
            jumpWater = transform.Find("JumpWater").gameObject;
            glassOnTable = transform.Find("GlassOnTable").gameObject;
            doorBoom = transform.Find("DoorBoom").gameObject;
            sampanjac = transform.Find("Sampanjac").gameObject;
            aplauz = transform.Find("Aplauz").gameObject;
            // The child name is spelled PlaneTurbulance, like the string key used in SoundAction
            // and SoundStopAction.
            planeTurbulence = transform.Find("PlaneTurbulance").gameObject;
            fairyDust = transform.Find("FairyDust").gameObject;
            clickInterface = transform.Find("Click_Interface").gameObject;
            clickChoiceser = transform.Find("Click_Choiceser").gameObject;
            clickNext = transform.Find("Click_Next").gameObject;
            
            // A saved value of zero means off and anything else means on; the music state is
            // applied without writing the preference back.
            if (PlayerPrefs.HasKey("SoundOn"))
            {
                soundOn = PlayerPrefs.GetInt("SoundOn") != 0;
                CheckBackgroundMusic();
            }
            else SoundOn();
        }
    }

    /// <summary>
    /// Unity calls this after each scene load; the manager survives the load, so the four effects
    /// that StopAllEffect covers are stopped and the new scene's music is matched to the switch.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        StopAllEffect();
        CheckBackgroundMusic();
    }

    /// <summary>
    /// Switches music by enabling or disabling the AudioSource component instead of calling Play or
    /// Stop. A scene without a Canvas is left alone, but a Canvas without an AudioSource makes the
    /// first assignment throw; the Panel child and its AudioSource are optional.
    /// </summary>
    public static void CheckBackgroundMusic()
    {
        var canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            canvas.GetComponent<AudioSource>().enabled = soundOn;

            if (canvas.transform.Find("Panel") != null)
            {
                var ambience = canvas.transform.Find("Panel").GetComponent<AudioSource>();
                if (ambience != null)
                    ambience.enabled = soundOn;
            }
        }
    }

    /// <summary>
    /// Flips the switch through SoundOn or SoundOff, so the new state is always saved and applied.
    /// </summary>
    public static void SoundSwitch()
    {
        if (soundOn)
            SoundOff();
        else SoundOn();
    }

    public static void SoundOff()
    {
        soundOn = false;
        // Save writes the preference immediately, so the choice survives even if the app ends
        // without a normal quit.
        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.Save();
        CheckBackgroundMusic();
        // Only the four effects in StopAllEffect are stopped; any other effect already playing
        // runs on.
        StopAllEffect();
    }

    public static void SoundOn()
    {
        soundOn = true;
        PlayerPrefs.SetInt("SoundOn", 1);
        PlayerPrefs.Save();
        // Turning sound on re-enables the music sources but starts no effects; they play again
        // only on their next Play call.
        CheckBackgroundMusic();
    }

    public static void SoundAction(string sound)
    {
        // Most keys match a child name and play that cached effect. The three click effects have
        // no key here and are played only through their own methods. An unknown key logs an error
        // and plays nothing.
        switch (sound)
        {
            case "Clock":
                PlayClock(); break;
            case "Phone":
                PlayPhone(); break;
            case "Bell":
                PlayBell(); break;
            case "Money":
                PlayMoney(); break;
            case "Calling":
                PlayCalling(); break;
            case "DoorKnock":
                PlayDoorKnock(); break;
            case "DoorBell":
                PlayDoorBell(); break;
            case "DoorOpen":
                PlayDoorOpen(); break;
            case "ThrowPaper":
                PlayThrowPaper(); break;
            case "WriteOnPaper":
                PlayWriteOnPaper(); break;
            case "PhoneSMS":
                PlayPhoneSMS(); break;
            case "Pistaljka":
                PlayPistaljka(); break;
            case "KosNavijaci":
                PlayKosNavijaci(); break;
            case "Kiss":
                PlayKiss(); break;
            case "Samar":
                PlaySamar(); break;
            case "PhotoCamera":
                PlayPhotoCamera(); break;
            case "AutoSirena":
                PlayAutoSirena(); break;
            case "AutoStart":
                PlayAutoStart(); break;
            case "KucanjeCasa":
                PlayKucanjeCasa(); break;
            case "PucketanjeGrancica":
                PlayPucketanjeGrancica(); break;
            case "Rezanje":
                PlayRezanje(); break;
            case "PPA":
                PlayPPA(); break;
            case "JumpWater":
                PlayJumpWater(); break;
            case "GlassOnTable":
                PlayGlassOnTable(); break;
            case "DoorBoom":
                PlayDoorBoom(); break;
            case "Sampanjac":
                PlaySampanjac(); break;
            case "Aplauz":
                PlayAplauz(); break;
            case "PlaneTurbulance":
                PlayPlaneTurbulance(); break;
            case "FairyDust":
                PlayFairyDust(); break;
            case "BrokenBottle":
                PlayBrokenBottle(); break;
            case "ClassroomQuiet":
                {
                    // These music keys load a clip from Resources by path, replace the Canvas clip
                    // and play it through PlayOnObject, so nothing starts while sound is off even
                    // though the clip is still swapped.
                    GameObject.Find("Canvas").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/UcionicaTisina");
                    PlayOnObject(GameObject.Find("Canvas"));
                }
                break;
            case "PartyMusic":
                {
                    GameObject.Find("Canvas").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/ZurkaMusic");
                    PlayOnObject(GameObject.Find("Canvas"));
                }
                break;
            case "SkolskoDvoriste":
                {
                    GameObject.Find("Canvas").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Skolsko dvoriste");
                    PlayOnObject(GameObject.Find("Canvas"));
                }
                break;
            case "RockMusic":
                {
                    GameObject.Find("Canvas").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/RockMus");
                    PlayOnObject(GameObject.Find("Canvas"));
                }
                break;
            default: Debug.LogError("Ne postoji akcija za SoundAction_" + sound); break;
        }
    }

    public static void SoundStopAction(string sound)
    {
        // Mirrors the effect keys of SoundAction; the music keys have no case here, so Canvas
        // music cannot be stopped by name.
        switch (sound)
        {
            case "Clock":
                StopClock(); break;
            case "Phone":
                StopPhone(); break;
            case "Bell":
                StopBell(); break;
            case "Calling":
                StopCalling(); break;
            case "DoorKnock":
                // The method name is spelled StopDoorNock while the key is DoorKnock; both refer
                // to the doorKnock child.
                StopDoorNock(); break;
            case "DoorBell":
                StopDoorBell(); break;
            case "DoorOpen":
                StopDoorOpen(); break;
            case "ThrowPaper":
                StopThrowPaper(); break;
            case "WriteOnPaper":
                StopWriteOnPaper(); break;
            case "PhoneSMS":
                StopPhoneSMS(); break;
            case "Pistaljka":
                StopPistaljka(); break;
            case "KosNavijaci":
                StopKosNavijaci(); break;
            case "Kiss":
                StopKiss(); break;
            case "Samar":
                StopSamar(); break;
            case "PhotoCamera":
                StopPhotoCamera(); break;
            case "AutoSirena":
                StopAutoSirena(); break;
            case "AutoStart":
                StopAutoStart(); break;
            case "KucanjeCasa":
                StopKucanjeCasa(); break;
            case "PucketanjeGrancica":
                StopPucketanjeGrancica(); break;
            case "Rezanje":
                StopRezanje(); break;
            case "PPA":
                StopPPA(); break;
            case "JumpWater":
                StopJumpWater(); break;
            case "GlassOnTable":
                StopGlassOnTable(); break;
            case "DoorBoom":
                StopDoorBoom(); break;
            case "Sampanjac":
                StopSampanjac(); break;
            case "Aplauz":
                StopAplauz(); break;
            case "PlaneTurbulance":
                StopPlaneTurbulance(); break;
            case "FairyDust":
                StopFairyDust(); break;
            case "BrokenBottle":
                StopBrokenBottle(); break;

            // Unknown keys log the same SoundAction_ prefix as the play switch, so the log line
            // does not tell a play from a stop.
            default: Debug.LogError("Ne postoji akcija za SoundAction_" + sound); break;
        }
    }

    /// <summary>
    /// Covers only bell, clock, phone and calling; SoundOff and scene loads call it, and every
    /// other effect must be stopped by its own method.
    /// </summary>
    public static void StopAllEffect()
    {
        StopBell();
        StopClock();
        StopPhone();
        StopCalling();
    }

    /*--------------------------------------------------------------*/
    //klok - sat
    public static void PlayClock()
    {
        // Each Play and Stop pair below forwards its cached child to PlayOnObject or StopOnObject;
        // a field still null because Awake has not run makes the call throw.
        PlayOnObject(clock);
    }

    public static void StopClock()
    {
        StopOnObject(clock);
    }
    /*-------------------------------------------------------------*/
    //telefon
    public static void PlayPhone()
    {
        PlayOnObject(phone);
    }

    public static void StopPhone()
    {
        StopOnObject(phone);
    }
    /*------------------------------------------------------------*/
    //zvono
    public static void PlayBell()
    {
        PlayOnObject(bell);
    }

    public static void StopBell()
    {
        StopOnObject(bell);
    }
    /*----------------------------------------------------------*/
    public static void PlayMoney()
    {
        PlayOnObject(money);
    }

    public static void StopMoney()
    {
        // No case in SoundStopAction reaches this method, so the money effect is stopped only by
        // calling it directly.
        StopOnObject(money);
    } 
    /*---------------------------------------------------------*/
    //Zvononje 
    public static void PlayCalling()
    {
        PlayOnObject(calling);
    }

    public static void StopCalling()
    {
        StopOnObject(calling);
    }
    /*------------------------------------------------------*/
    //DoorNock - kuca na vratima
    public static void PlayDoorKnock()
    {
        PlayOnObject(doorKnock);
    }

    public static void StopDoorNock()
    {
        StopOnObject(doorKnock);
    }
    /*------------------------------------------------------*/
    //DoorBell - Zvono na vratima
    public static void PlayDoorBell()
    {
        PlayOnObject(doorBell);
    }

    public static void StopDoorBell()
    {
        StopOnObject(doorBell);
    }
    /*-------------------------------------------------------*/
    //DoorOpen - vrata se otvaraju
    public static void PlayDoorOpen()
    {
        PlayOnObject(doorOpen);
    }

    public static void StopDoorOpen()
    {
        StopOnObject(doorOpen);
    }
    /*---------------------------------------------------------*/
    //Poruka na tel
    public static void PlayPhoneSMS()
    {
        PlayOnObject(phoneSMS);
    }

    public static void StopPhoneSMS()
    {
        StopOnObject(phoneSMS);
    }
    /*----------------------------------------------------------*/
    //WriteOnPaper
    public static void PlayWriteOnPaper()
    {
        PlayOnObject(writeOnPaper);
    }

    public static void StopWriteOnPaper()
    {
        StopOnObject(writeOnPaper);
    }
    /*-----------------------------------------------------------*/
    //ThrowPaper - zgnji papir
    public static void PlayThrowPaper()
    {
        PlayOnObject(throwPaper);
    }

    public static void StopThrowPaper()
    {
        StopOnObject(throwPaper);
    }
    /*----------------------------------------------------------*/
    //Pistaljka - Pistaljka na pocetku utakmice
    public static void PlayPistaljka()
    {
        PlayOnObject(pistaljka);
    }

    public static void StopPistaljka()
    {
        StopOnObject(pistaljka);
    }
    /*------------------------------------------------------------*/
    //KosNavijaci - sala
    public static void PlayKosNavijaci()
    {
        PlayOnObject(kosNavijaci);
    }

    public static void StopKosNavijaci()
    {
        StopOnObject(kosNavijaci);
    }
    /*---------------------------------------------------------------*/
    //Poljubac
    public static void PlayKiss()
    {
        PlayOnObject(kiss);
    }

    public static void StopKiss()
    {
        StopOnObject(kiss);
    }
    /*----------------------------------------------------------------*/
    //Smarce se
    public static void PlaySamar()
    {
        PlayOnObject(samar);
    }

    public static void StopSamar()
    {
        StopOnObject(samar);
    }
    /*---------------------------------------------------------------*/
    //Fotoaparat se pali
    public static void PlayPhotoCamera()
    {
        PlayOnObject(photoCamera);
    }

    public static void StopPhotoCamera()
    {
        StopOnObject(photoCamera);
    }
    /*----------------------------------------------------------------------*/
    //Sirena
    public static void PlayAutoSirena()
    {
        PlayOnObject(autoSirena);
    }

    public static void StopAutoSirena()
    {
        StopOnObject(autoSirena);
    }
    /*--------------------------------------------------------------------------*/
    //Auto Start
    public static void PlayAutoStart()
    {
        PlayOnObject(autoStart);
    }

    public static void StopAutoStart()
    {
        StopOnObject(autoStart);
    }
    /*--------------------------------------------------------------------------*/
    //Kucanje po vratima kabine
    public static void PlayKucanjeCasa()
    {
        PlayOnObject(kucanjeCasa);
    }

    public static void StopKucanjeCasa()
    {
        StopOnObject(kucanjeCasa);
    }
    /*---------------------------------------------------------------------------*/
    //Pucketanje grancica
    public static void PlayPucketanjeGrancica()
    {
        PlayOnObject(pucketanjeGrancica);
    }

    public static void StopPucketanjeGrancica()
    {
        StopOnObject(pucketanjeGrancica);
    }
    /*---------------------------------------------------------------------------*/
    //rezanje kruh top
    public static void PlayRezanje()
    {
        PlayOnObject(rezanje);
    }

    public static void StopRezanje()
    {
        StopOnObject(rezanje);
    }
    /*----------------------------------------------------------------------------*/
    //PPA
    public static void PlayPPA()
    {
        PlayOnObject(ppa);
    }

    public static void StopPPA()
    {
        StopOnObject(ppa);
    }
    /*-------------------------------------------------------------------------------*/
    //Skok u vodu
    public static void PlayJumpWater()
    {
        PlayOnObject(jumpWater);
    }

    public static void StopJumpWater()
    {
        StopOnObject(jumpWater);
    }
    /*--------------------------------------------------------------------------*/
    //Spusta cas na sto
    public static void PlayGlassOnTable()
    {
        PlayOnObject(glassOnTable);
    }

    public static void StopGlassOnTable()
    {
        StopOnObject(glassOnTable);
    }
    /*--------------------------------------------------------------------------*/
    //Probija vrata
    public static void PlayDoorBoom()
    {
        PlayOnObject(doorBoom);
    }

    public static void StopDoorBoom()
    {
        StopOnObject(doorBoom);
    }
    /*-------------------------------------------------------------------------*/
    //Cepaju sampanjac
    public static void PlaySampanjac()
    {
        PlayOnObject(sampanjac);
    }

    public static void StopSampanjac()
    {
        StopOnObject(sampanjac);
    }
    /*---------------------------------------------------------------------------*/
    //Aplauz
    public static void PlayAplauz()
    {
        PlayOnObject(aplauz);
    }

    public static void StopAplauz()
    {
        StopOnObject(aplauz);
    }
    /*-------------------------------------------------------------------------*/
    //Turbulence avion
    public static void PlayPlaneTurbulance()
    {
        PlayOnObject(planeTurbulence);
    }

    public static void StopPlaneTurbulance()
    {
        StopOnObject(planeTurbulence);
    }
    /*-------------------------------------------------------------------------*/
    //FairyDust magija
    public static void PlayFairyDust()
    {
        PlayOnObject(fairyDust);
    }

    public static void StopFairyDust()
    {
        StopOnObject(fairyDust);
    }
    /*----------------------------------------------------------------------------*/
    //BrokenBottle
    public static void PlayBrokenBottle()
    {
        PlayOnObject(brokenBottle);
    }

    public static void StopBrokenBottle()
    {
        StopOnObject(brokenBottle);
    }
    /*----------------------------------------------------------------------------*/
    //Click_Interface
    public static void PlayClickInterface()
    {
        // Not reachable through SoundAction; callers use this method directly for interface
        // clicks.
        PlayOnObject(clickInterface);
    }

    public static void StopClickInterface()
    {
        StopOnObject(clickInterface);
    }
    /*----------------------------------------------------------------------------*/
    //Click_Choiceser
    public static void PlayClickChoiceser()
    {
        PlayOnObject(clickChoiceser);
    }

    public static void StopClickChoiceser()
    {
        StopOnObject(clickChoiceser);
    }
    /*----------------------------------------------------------------------------*/
    //Click_Next
    public static void PlayClickNext()
    {
        // Like the other click sounds, this is silent while soundOn is false, because it goes
        // through PlayOnObject as well.
        PlayOnObject(clickNext);
    }

    public static void StopClickNext()
    {
        StopOnObject(clickNext);
    }

    /*--------------------------------------------------------------------*/
    public static void PlayOnObject(GameObject childSource)
    {
        // Plays only when the child has an AudioSource and sound is on; AudioSource.Play restarts
        // a clip that is already playing, so repeated calls start it again from the beginning.
        if (childSource.GetComponent<AudioSource>() != null && soundOn)
        {
            childSource.GetComponent<AudioSource>().Play();
        }
    }

    public static void StopOnObject(GameObject childSource)
    {
        // Stop does not depend on soundOn, so an effect still playing when sound is turned off can
        // be stopped.
        if (childSource.GetComponent<AudioSource>() != null)
        {
            childSource.GetComponent<AudioSource>().Stop();
        }
    }
}
