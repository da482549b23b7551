/*
 * Maps each LanguageTag to a fixed English display string through one switch statement. The text
 * is returned as literals, with no lookup table and no branch on the language constant.
 */
using UnityEngine;

public static class LanguageHelper
{
    const Language setUpLang = Language.English;

    public static string GetText(LanguageTag tag)
    {

        // Callers build messages from these strings, such as the Equipped text followed by a space
        // and the item name.
        switch(tag)
        {
            case LanguageTag.ThatIsImpossible:
                return "That is imposible...";
                
            case LanguageTag.Equipped:
                return "Equipped";

            case LanguageTag.Ahhhh:
                return "Ahhhhhh....";
                
            case LanguageTag.SelectATarget:
                return "SELECT A TARGET";
                
            case LanguageTag.Miss:
                return "Miss!";
                
            case LanguageTag.TooFarAway:
                return "Far!";
                
            case LanguageTag.Evade:
                return "Evaded!";
                
            case LanguageTag.YouTriedToMeleeAttackButItIsTooFarAway:
                return "You tried to melee attack but it is too far away... Try getting closer!";
                
            case LanguageTag.Obstacle:
                return "Obstacle!";
                
            case LanguageTag.CriticalHit:
                return "CRITICAL";
                
            case LanguageTag.SelectAnywhere:
            return "SELECT ANYWHERE";
                
            case LanguageTag.CryFace:
                return ":'(";
                
            case LanguageTag.NotEnoughActionPoints:
                return "Not enough action points";
                
            case LanguageTag.Crippled:
                return "CRIPPLED";
                
            case LanguageTag.SLAYED:
                return "SLAYED";
                
            case LanguageTag.Exhausted:
                return "Exhausted";
                
            case LanguageTag.OnlyHumans:
                return "Only Humans";
                
        }

        // Any tag not listed returns null. String concatenation treats null as empty, so such a
        // tag silently contributes no text to built messages.
        return null;
    }
}
