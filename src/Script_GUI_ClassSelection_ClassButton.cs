/*
 * Drives one class card on the class-selection screen, and all cards share the static
 * selectedIndex and selectedClass. A tap routed to cOnTouch writes both statics. Each card's
 * Update compares selectedIndex with its own index and, only when that result changes, toggles its
 * selected and unselected sprites. When a card becomes selected, it copies its sprite, title,
 * description and attribute values into the shared panel fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Script_GUI_ClassSelection_ClassButton : MonoBehaviour {
    private Dictionary<int, int> dicClassAtts;
    public GClass gClass;
    public static int selectedIndex = -1;
                                        //NOTE2: Orders are: STR, DEX, INT, RAD, LCK, SPD
    public static GClass selectedClass;
    public int index;
    public SpriteRenderer srToChangeWhenSelected;
    public Text txtClassTitle, txtClassDescription, txtAtt_STR, txtAtt_DEX, txtAtt_INT, txtAtt_RAD, txtAtt_LCK, txtAtt_SPD;
    public string textClassTitle, textClassDescription;
    private GameObject goSelected, goNotSelected;
    private SpriteRenderer srClassSprite;
    private bool isShowingSelected;
    public Script_GUI_ClassSelection_ClassButton()
    {

    }

    void Start()
    {
        goSelected = transform.Find("spr_selected").gameObject;
        goNotSelected = transform.Find("spr_notselected").gameObject;

        // Each card's Start resets the selection to index 1 and LightCrawlers, so the screen
        // always opens on that choice, and the card shows that selection, not an earlier visit's.
        selectedIndex = 1;
        selectedClass = GClass.LightCrawlers;
        // isShowingSelected stays false here, so on the first Update the selected card also fills
        // the shared panel.
        goSelected.SetActive(selectedIndex == index);
        goNotSelected.gameObject.SetActive(!(selectedIndex == index));

        // The gClass enum value, cast to int, picks this class's attribute dictionary, whose keys
        // are 1 to 6 in the order noted above.
        dicClassAtts = GClassLibrary.GetClassAttributes[(int)gClass];

        srClassSprite = transform.Find("srClassSprite").GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if(selectedIndex == index && !isShowingSelected)
        {
            isShowingSelected = true;
            goSelected.gameObject.SetActive(true);
            goNotSelected.gameObject.SetActive(false);

            srToChangeWhenSelected.sprite = srClassSprite.sprite;
            txtClassTitle.text = this.textClassTitle;
            txtClassDescription.text = this.textClassDescription;
            foreach (KeyValuePair<int, int> kvp in dicClassAtts)
            {
                Text txtToChange = null;
                // Every key must be 1 to 6. Any other key leaves txtToChange null, and the
                // assignment below throws NullReferenceException.
                switch (kvp.Key)
                {
                    case 1:
                        txtToChange = txtAtt_STR;
                        break;
                    case 2:
                        txtToChange = txtAtt_DEX;
                        break;
                    case 3:
                        txtToChange = txtAtt_INT;
                        break;
                    case 4:
                        txtToChange = txtAtt_RAD;
                        break;
                    case 5:
                        txtToChange = txtAtt_LCK;
                        break;
                    case 6:
                        txtToChange = txtAtt_SPD;
                        break;
                    default:
                        break;
                }
                txtToChange.text = kvp.Value.ToString();
            }
        }
        else if(selectedIndex != index && isShowingSelected)
        {
            isShowingSelected = false;
            goSelected.SetActive(false);
            goNotSelected.gameObject.SetActive(true);
        }

        
    }
    public void cOnTouch()
    {
        // Changing only the statics is enough, because the next Update of every card picks up the
        // change.
        selectedIndex = index;
        selectedClass = this.gClass;
    }
}
