/*
 * Drives one race button on the race selection screen. All buttons share the selection through the
 * static selectedIndex and selectedRace, and a tap stores this button's index and race there. Each
 * button's Update compares selectedIndex with its own index to switch between its selected and
 * unselected sprites. When a button becomes selected, it refreshes the character preview through
 * calcSys and fills the shared title and description texts for its race. isShowingSelected makes
 * each switch happen once rather than on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Script_GUI_RaceSelection_RaceButton : MonoBehaviour
{
    public Text txtTitle;
    public Text txtDescription;

    /// <summary>
    /// Description text for each race. A GRace value missing from this table makes the lookup in
    /// Update throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<GRace, string> dicRaceDescriptions = new Dictionary<GRace, string>()
    {
        {GRace.Human, "Humans have been part of life in the world for many thousands of years, " +
            "now, after a battle, with the culmination of the demise of society as it was known, " +
            "orchestrated by the highest echelons, have gone astray and have forgotten how to discern between good and evil. " +
            "Each has chosen the path that believes that it is correct. The survival of the fittest is the law that dominates them." },
        {GRace.Eyego, "The Eyegos are one-eyed beings, mutations of humans by high radiation in different parts of the Earth. " +
            "They are aberrant and tend to be marginalized by his own, people not recognized them as human " +
            "and often contemptuously naming them \"cara-pescado\". They are rational beings." },
        {GRace.Demon, "The demon are creatures, previously only seen in Scripture and most ancient cultures, " +
            "but came to the new world as part of the conspiracy of the war. Reborn from a fossil, " +
            "specimen zero was the beginning of a new race, after his role in the plan at the end of the world, " +
            "wandering in the land as fully autonomous and rational beings." },
        {GRace.Ztrulhus, "During the war, reality tore, and creatures from other worlds began to walk on land. " +
            "The Z´trulhus are a race of mythical beings with their own culture and history, yet it is not known " +
            "exactly what they are doing in our world. They are characterized by their tentacles. There are records " +
            "of both friendly and hostile behavior. It says anyone who has crossed the dimensional fluctuations " +
            "have not returned to tell the tale." },
        {GRace.Hybrathot, "During the war, reality tore, and creatures from other worlds began to walk on land. " +
            "The Hybrathot´s are a race of mythical beings with their own culture and history, yet it is not " +
            "known what exactly they are doing in our world. They are characterized by their horns on the forehead. " +
            "There are records of both friendly and hostile behavior. It says anyone who has crossed the " +
            "dimensional fluctuations have not returned to tell the tale." },
        {GRace.Nuryakrothep, "During the war, reality tore, and creatures from other worlds began to walk on land. " +
            "Nuryakrothep, known, also, as \"Nurs\" are a race of mythical beings with their own culture and history, " +
            "still not known what exactly they are doing in our world. They are characterized by their vehement " +
            "insolence, hostility and aggressiveness. Records speak of them as hostile majority. There are " +
            "no records that someone has entered their dimension." },
        {GRace.Reptile, "The reptilians are living beings that come from constant mutations during triggered nuclear war. " +
            "At the beginning, devoid of bipedalism, they gave evidence to scientists of rational thought. They were subjected to " +
            "experiments and successfully developed almost in the image and likeness of the human being. " +
            "They spread rapidly due to their supernatural development reaching maturity in months. " +
            "They tend to be friendly, but many have chosen to betray the human life calling themselves an Aryan supremacy."},
        {GRace.Mazamba, "The Mazamba are creatures that, after the Holocaust, woke up from the depths of the Earth. Hidden from humanity, " +
            "observing the world from the distance, due to its mysterious, solitary and secretive nature. They came to the surface to see the weakness of the human " +
            "and how they were ravaging the planet. The Mazamba are passive-aggresive beings and some developed an exceptional intelligence of evolutionary manner " +
            "in a matter of days, others only are beasts."},
        {GRace.Undead, "Known as undead in the world, due to their appearance almost mortuary, they roam the world devouring living beings. "+
            "They come from a strange biochemical attack that was spread to eradicate mass. Those who did not die became what are now... it is said that it is a mutation, "+
            "others say that it's evolution and survival of the fittest. Some act as zombies, and others maintain their intelligence as they were normal."},
        {GRace.Vampire, "Vampires, out of Mythology with which they were characterized, are walkers from both day and night. "+
            "These beings are part of a failed experiment where scientists attempted to modify the human genome to fight in the Holocaust. "+
            "It ended with a massacre in the laboratories. The patient zero contaminated the rest of humans in their way and they spread their blood. "+
            "They are rational beings."},
        {GRace.Robot, "During the war, humans developed combat robots with a high artificial intelligence. Without a conscience, these machines "+
            "only exist to fulfill its purpose of extermination. However, it would not last long this situation when one of them, with the ability to learn how "+
            "to analyze the scene of combat, realized that it was only used by humans. Their rebellion spread like a virus, in secret, to form an autonomous " +
            "legion."}
    };
    /// <summary>
    /// The race this button stands for, copied to selectedRace on a tap.
    /// </summary>
    public GRace gRace;
    /// <summary>
    /// Shared by every button. It is -1 until some button's Start runs, and Start then sets it to
    /// 1.
    /// </summary>
    public static int selectedIndex = -1;
    public static GRace selectedRace;
    /// <summary>
    /// Compared with selectedIndex, so buttons need distinct indexes for only one of them to show
    /// as selected.
    /// </summary>
    public int index;
    public CalcSysScript calcSys;
    /// <summary>
    /// Body type passed to calcSys, together with index, when this button becomes selected.
    /// </summary>
    public CalcSysBodyType bodyType;

    // Use this for initialization
    void Start ()
    {
        // Child sprites are found by name; Start throws if either child is missing.
        goSelected = transform.Find ("spr_selected").gameObject;
        goNotSelected = transform.Find ("spr_notselected").gameObject;

        // Every button's Start writes the same defaults. After loading, the button whose index is
        // 1 shows as selected, and the stored race is Human whichever race that button has.
        selectedIndex = 1;
        selectedRace = GRace.Human;
        // Starting from the unselected look lets the first Update switch the index-1 button over,
        // which also fills the texts and the preview.
        isShowingSelected = false;
        goSelected.SetActive (false);
        goNotSelected.SetActive (true);
    }

    /// <summary>
    /// True while the selected sprite is shown; it keeps Update from repeating the refresh on every
    /// frame.
    /// </summary>
    private bool isShowingSelected;
    private GameObject goSelected;
    private GameObject goNotSelected;
	
    void Update ()
    {
        // On becoming selected, the button swaps sprites, refreshes the preview and sets the texts
        // once.
        if (selectedIndex == index && !isShowingSelected)
        {
            isShowingSelected = true;
            goSelected.SetActive (true);
            goNotSelected.SetActive (false);
            calcSys.SetBodyTypeIndexAndRefresh (bodyType, index);
            // Underscores in the enum name are shown as spaces, so a name like A_B reads as A B.
            txtTitle.text = gRace.ToString ().Replace ("_", " ");
            txtDescription.text = dicRaceDescriptions [gRace];
        }
        else if (selectedIndex != index && isShowingSelected)
        {
            isShowingSelected = false;
            goSelected.SetActive (false);
            goNotSelected.SetActive (true);
        }
    }

    /// <summary>
    /// Only the statics change here; each button's visual switch happens in its next Update.
    /// </summary>
    public void cOnTouch ()
    {
        selectedIndex = index;
        selectedRace = gRace;
    }
}
