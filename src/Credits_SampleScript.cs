/*
 * Reveals a credits button once a PlayerPrefs counter reaches 7, and lets that button open and
 * close a credits panel under ParentUIElement. Start resets the counter to 1 and starts a check
 * that repeats every five seconds until the button exists. Btn_CreditsPlus_Pressed raises the
 * counter and plays SomeSound when it lands exactly on 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Credits_SampleScript : MonoBehaviour
{
    public GameObject ParentUIElement;
    public GameObject Btn_Credits;
   
    public GameObject Panel_Credits;
    private GameObject Btn_Credits_TempGO;
    private GameObject Panel_Credits_TempGO;
    public AudioSource SomeSound;
    void Start()
    {
        PlayerPrefs.SetInt("CREDITS", 1);
        PlayerPrefs.Save();
        StartCoroutine(Btn_CreditsBtn_Check());
    }
    IEnumerator Btn_CreditsBtn_Check()
    {
        if(PlayerPrefs.GetInt("CREDITS") >= 7)
        {
        Btn_Credits_TempGO = Instantiate(Btn_Credits, ParentUIElement.transform, false);
        Btn_Credits_TempGO.GetComponent<Button>().onClick.AddListener(() => { Btn_Credits_Appear(); });
        }
        yield return new WaitForSeconds(5);
        // Once a button exists, the chain of checks stops, so only one button is made.
        if (Btn_Credits_TempGO == null)
        {
            StartCoroutine(Btn_CreditsBtn_Check());
        }
    }
    public void Btn_Credits_Appear()
    {
        // Only one panel is kept open, so the stored one is the one that its button closes.
        Destroy(Panel_Credits_TempGO);
        Panel_Credits_TempGO = Instantiate(Panel_Credits, ParentUIElement.transform, false);
        // The close button must be the panel prefab's first child.
        Panel_Credits_TempGO.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { Btn_Credits_Disappear(); });
    }
    public void Btn_Credits_Disappear()
    {
        Destroy(Panel_Credits_TempGO);
    }
    public void Btn_CreditsPlus_Pressed(int num)
    {
        PlayerPrefs.SetInt("CREDITS", PlayerPrefs.GetInt("CREDITS") + num);
        PlayerPrefs.Save();
        // A jump from 5 to 8 skips the sound.
        if(PlayerPrefs.GetInt("CREDITS") == 7)
        {
            SomeSound.Play();
        }
    }
}
