/*
 * Shows one item's stats, icon and name in a panel; enabling a panel makes it the static active
 * one. Show subscribes the close control and opens the panel, and Unshow unsubscribes it and hides
 * the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptWorldMapViewItemStats : MonoBehaviour {

	public ScriptPlayerStats stats;
	public static ScriptWorldMapViewItemStats _instActive;
	public SpriteRenderer srSprite;
	public Text txtItemTitle;
	public ScriptMouseDownDel goCloseDel;

	void OnEnable() {
		_instActive = this;
	}

	void Update() {
		
	}

	#region public
	public void Show(string itemToShow) 
	{
		goCloseDel.onMouseDownCicDel += CloseButtonClic;
		gameObject.SetActive(true);

		stats.itemStatViewerName = itemToShow;
		stats.Refresh();

		GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemToShow);
		itemInfo.SetSpriteIcon(srSprite);

		txtItemTitle.text = itemInfo.name;
	}

	public void Unshow() 
	{
		goCloseDel.onMouseDownCicDel -= CloseButtonClic;
		gameObject.SetActive(false);
	}

	void CloseButtonClic() {
		Unshow();
	}

	#endregion
}
