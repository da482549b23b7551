/*
 * Shows a notice with a title and text until its close button calls Unshow.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScriptWorldMapNotice : MonoBehaviour
{

    public Text txtTile;
    public Text txtContent;
    public ScriptMouseDownDel goCloseDel;
    public void Show(string title, string content)
    {
        // Show and Unshow should alternate, since each Show adds the close handler once more.
        goCloseDel.onMouseDownCicDel += CloseButtonClic;
        gameObject.SetActive(true);
        txtTile.text = title;
        txtContent.text = content;

    }

    public void Unshow()
    {
        goCloseDel.onMouseDownCicDel -= CloseButtonClic;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CloseButtonClic()
    {
        Unshow();
    }
}
