/*
 * Drives one directional button of a spell input. Touching it hides its sprite, shows a note
 * rotated by touch order, plays a random note sound and appends its direction to a spell list. The
 * spell list and the playing sound are static, so every button shares one input sequence and one
 * note sound reference. Reset clears that shared list and re-arms the button, and the idle sprite
 * mirrors back and forth on a timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptSpellSystemBtn : MonoBehaviour
{
    public ScriptPlayerSpellSystem spellSystem;

    public SpriteRenderer sr;
    public GameObject goTorchLight;
    Timer timerSwitch  = new Timer();

    /// <summary>
    /// Static, so every button appends to the same list, and any single button's Reset clears the
    /// whole sequence.
    /// </summary>
    public static List<CardinalDirections> listCurrentSpell = new List<CardinalDirections>();

    public bool isTouched;

    // Start is called before the first frame update
    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        listCurrentSpell.Clear();
        timerSwitch.Reset(0.15f);

        sr.gameObject.SetActive(true);
        goTorchLight.SetActive(true);

        // Half the time the sprite starts mirrored, so idle buttons need not flip in step with
        // each other.
        if (RandomHelper.RandResult(50))
        {
            sr.flipX = !sr.flipX;
        }

        isTouched = false;
        goTorchLight.SetActive(false);
        goNote.SetActive(false);
    }

    /// <summary>
    /// Shared by all buttons. Update drops the reference once its object is deactivated, and Touch
    /// kills a still-active one before spawning the next, so a new note cuts off the previous one.
    /// </summary>
    private static SoundPlayerScript soundPlaying;

    public CardinalDirections btnDirection;
    public int touchIndex;
    public GameObject goNote;

    // Update is called once per frame
    void Update()
    {
        if (soundPlaying != null)
        {
            if (!soundPlaying.gameObject.activeSelf)
            {
                soundPlaying = null;
            }
        }
        
        // Each time the timer reports true, the idle sprite mirrors, which gives a back-and-forth
        // animation. Touch restarts the timer.
        if(timerSwitch.Update())
        {
            sr.flipX = !sr.flipX;
        }
    }

    public void Touch()
    {
        // A button counts once per Reset, so repeated touches neither replay a sound nor add to
        // the spell.
        if(isTouched)
        {
            return;
        }

        isTouched = true;        
        sr.gameObject.SetActive(false);
        goNote.SetActive(true);
        timerSwitch.Reset(0.15f);

        if (soundPlaying != null)
        {
            if (soundPlaying.gameObject.activeSelf)
            {
                soundPlaying.Kill();
                soundPlaying = null;
            }
        }

        soundPlaying = SoundPlayerScript.Spawn_SoundPlayer_AsSFX(spellSystem.arrNotesSounds[UnityEngine.Random.Range(0, spellSystem.arrNotesSounds.Length)], Camera.main.transform.position);
        
        // The order number is read from a static counter on ScriptPlayerSpellSystem and advanced
        // at the end. The direction is appended before the index is checked, and the counter only
        // advances if the switch does not throw.
        touchIndex = ScriptPlayerSpellSystem.btnTouchIndex;

        listCurrentSpell.Add(btnDirection);


        // Indexes 1 to 4 orient the note by turning it 180 degrees around X, Y or both (1: none,
        // 2: X, 3: Y, 4: both). Indexes 5 and 6 use the unrotated pose, and any other index
        // throws.
        switch (touchIndex)
        {
            case 1:
                {                    
                    goNote.transform.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                }
            case 2:
                {                    
                    goNote.transform.localEulerAngles = new Vector3(180, 0, 0);
                    break;
                }
            case 3:
                {                    
                    goNote.transform.localEulerAngles = new Vector3(0, 180, 0);
                    break;
                }
            case 4:
                {                    
                    goNote.transform.localEulerAngles = new Vector3(180, 180, 0);
                    break;
                }

            case 5:
                {
                    goNote.transform.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                }

            case 6:
                {
                    goNote.transform.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                }
            default:
                {
                    throw new System.Exception("Error not defined " + touchIndex);
                }
        }        



        ScriptPlayerSpellSystem.btnTouchIndex++;
    }
}
