/*
 * Holds the game's dialogue scripts as static data: a static constructor builds one Dialogue per
 * speaker key and publishes the result through dicDialogues. Each Dialogue is a dictionary of
 * DialogueNodes keyed by a letter. Every node carries spoken Text, a DialogueNodeType parsed from
 * its name, an EndBehaviour string and, when that string is WAIT_ANSWER, a list of DialogueAnswer
 * choices with their own EndBehaviour. In this data a GO_ value names a node key in the same
 * dialogue, so the nodes form a graph with loops rather than a straight list. Some EndBehaviour
 * strings append a second token after the separator held in
 * OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The class has no instance state; all content lives in the static dictionary below, so it is used
/// through the type itself rather than through objects.
/// </summary>
public class DialogueLibrary
{
    /// <summary>
    /// The static constructor fills this once with four entries: NPC Greg, Demon Sign, Saviour
    /// First and GangLeader_Encounter_1. Keys use the default string comparer, so lookups are
    /// case-sensitive, and reading an unknown key through the indexer throws KeyNotFoundException.
    /// The field is public and not readonly, so other code can replace or edit it after startup.
    /// </summary>
    public static Dictionary<string, Dialogue> dicDialogues;

    /// <summary>
    /// This is the separator embedded in several EndBehaviour strings, such as END_N#p#ONE_DEVIL_NO
    /// or GO_H#p#give_and_equip_shotgun_mainplayer. The part before it is the usual behaviour and
    /// the part after it is an extra token. Because it is a const, its value is copied into reading
    /// code at compile time, and reading it does not run the static constructor.
    /// </summary>
    public const string OTHER_COMMANDS_WHEN_ENDING_DIALOGUE_INDICATOR = "#p#";

    /// <summary>
    /// Runs once, before the first access to dicDialogues, and builds every dialogue eagerly. A
    /// failure in here is wrapped in a TypeInitializationException, for example Enum.Parse getting
    /// a name that DialogueNodeType lacks (the match is case-sensitive) or Add meeting a duplicate
    /// key. That exception leaves the type unusable for the rest of the process, so a typo anywhere
    /// in this data breaks every later access to dicDialogues.
    /// </summary>
    static DialogueLibrary()
    {
        // The dictionary is built in a local and only assigned to the static field at the end, so
        // dicDialogues goes from null straight to the complete set of dialogues.
        Dictionary<string, Dialogue> dicContent = new Dictionary<string, Dialogue>();

        dicContent.Add("NPC Greg", new Dialogue()
        {
            Name = "NPC Greg",
            dicNodes = new Dictionary<string, DialogueNodes>()
            {
                {
                    "A", new DialogueNodes()
                    {
                   UniqueID = "A",
                            type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "FIRST"),
                            Text = "Get the fuck out of my sight you stupid tool asshole mother fucker.",
                            EndBehaviour = "WAIT_ANSWER",
                            listDialogueAnswers = new List<DialogueAnswer>()
                            {
                                 new DialogueAnswer() { Text = "Yes, sorry, I was just passing by", EndBehaviour = "END_N"},
                                new DialogueAnswer() { Text = "Fuck you dick head", EndBehaviour = "END_A"},
                                new DialogueAnswer() { Text = "I just want to ask some questions", EndBehaviour = "GO_B"}
                            }
                    }
           },
                {
                    "B", new DialogueNodes()
                    {
                           UniqueID = "B",
                            type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                            Text = "What do you want to know?",
                            EndBehaviour = "WAIT_ANSWER",
                            listDialogueAnswers = new List<DialogueAnswer>()
                            {
                                 new DialogueAnswer() { Text = "Where am I?", EndBehaviour = "GO_C"},
                                new DialogueAnswer() { Text = "I'm wondering how your blood tastes, I would like to open your head and suck your brain to see what it is like also.", EndBehaviour = "GO_D"},
                                new DialogueAnswer() { Text = "I have to go, bye.", EndBehaviour = "GO_E"}
                            }
                    }
                },
                {
                    "C", new DialogueNodes()
                    {
                        UniqueID = "C",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "You are in the wasteland you stupid fuck.",
                        EndBehaviour = "GO_B",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "D", new DialogueNodes()
                    {
                        UniqueID = "D",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "The only thing you will taste are my balls on your mouth",
                        EndBehaviour = "END_A",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "E", new DialogueNodes()
                    {
                        UniqueID = "E",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "OK dick head I have stuff to do, get lost or I will crush you.",
                        EndBehaviour = "END_N",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "F", new DialogueNodes()
                    {
                           UniqueID = "F",
                            type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "BEYOND"),
                            Text = "Now what?",
                            EndBehaviour = "WAIT_ANSWER",
                            listDialogueAnswers = new List<DialogueAnswer>()
                            {
                                 new DialogueAnswer() { Text = "I changed my mind, I will blow up your head", EndBehaviour = "END_A"},
                                new DialogueAnswer() { Text = "Please forgive me, bye.", EndBehaviour = "GO_G"}
                            }
                    }
                },
                {
                    "G", new DialogueNodes()
                    {
                        UniqueID = "G",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "What a dumb ass, get lost",
                        EndBehaviour = "END_N",
                        listDialogueAnswers = null,
                    }
                }
            }
        });

        dicContent.Add("Demon Sign", new Dialogue()
        {
            Name = "Demon Sign",
            dicNodes = new Dictionary<string, DialogueNodes>()
            {
                {
                    "A", new DialogueNodes()
                    {
                        UniqueID = "A",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "FIRST"),
                        Text = "Hello stranger",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer(){ Text = "Who are you?", EndBehaviour = "GO_B"},
                            new DialogueAnswer(){ Text = "I'm not afraid of you", EndBehaviour = "GO_C"},
                            new DialogueAnswer(){ Text = "Finally my lord, I've been waiting my whole life to  meet you", EndBehaviour = "GO_D"},
                        }
                    }
                },
                {
                    "B", new DialogueNodes()
                    {
                        UniqueID = "B",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I'm Strakun, I see you are all lonely in here, are you interested in making a deal?",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer(){ Text = "What kind of deal?", EndBehaviour = "GO_D"},
                            new DialogueAnswer(){ Text = "No, leave me alone.", EndBehaviour = "END_N#p#ONE_DEVIL_NO"},
                            new DialogueAnswer(){ Text = "Yes my lord.", EndBehaviour = "GO_D"},
                        }
                    }
                },
                {
                    "C", new DialogueNodes()
                    {
                        UniqueID = "C",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "The human kind have always feared what they don't know, and you don't know me.",
                        EndBehaviour = "GO_D",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "D", new DialogueNodes()
                    {
                        UniqueID = "D",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I can give you the power you have ever wanted.",
                        EndBehaviour = "GO_E",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "E", new DialogueNodes()
                    {
                        UniqueID = "E",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I can give you the strength of a thousand men.",
                        EndBehaviour = "GO_F",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "F", new DialogueNodes()
                    {
                        UniqueID = "F",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I can make you FREE.",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer(){ Text = "Why would you do that?", EndBehaviour = "GO_G"},
                            new DialogueAnswer(){ Text = "Speak now monster, what is there in for you.", EndBehaviour = "GO_H"},
                        }
                    }
                },
                {
                    "G", new DialogueNodes()
                    {
                        UniqueID = "G",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "Because it makes me sad to see you all lonely and serious in here.",
                        EndBehaviour = "GO_H",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "H", new DialogueNodes()
                    {
                        UniqueID = "H",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "In exchange, I want you to kill 10 persons every day for the rest of your life.",
                        EndBehaviour = "GO_I",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "I", new DialogueNodes()
                    {
                        UniqueID = "I",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "Say the words, and you shall be one with the shadows.",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer(){ Text = "I SHALL BE ONE WITH THE SHADOWS", EndBehaviour = "END_N#p#ONE_DEVIL_YES"},
                            new DialogueAnswer(){ Text = "Get lost you monster!", EndBehaviour = "END_N#p#ONE_DEVIL_NO"},
                        }
                    }
                }
            }
        });

        dicContent.Add("Saviour First", new Dialogue()
        {
            Name = "Saviour First",
            dicNodes = new Dictionary<string, DialogueNodes>()
            {
                {
                    "A", new DialogueNodes()
                    {
                        UniqueID = "A",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "FIRST"),
                        Text = "Quick!!! Let's go!! Juggernauts are coming!!",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "Calm down, who are you?", EndBehaviour = "GO_B"},
                            new DialogueAnswer(){ Text = "Give me a shotgun, now!", EndBehaviour = "GO_H#p#give_and_equip_shotgun_mainplayer"},
                            new DialogueAnswer(){ Text = "Raku estof marsenkai…", EndBehaviour = "GO_I"},
                        }
                    }
                },
                {
                    "B", new DialogueNodes()
                    {
                        UniqueID = "B",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I'm Kaliel, leader of the Rebellion, somebody from the Sector 8 told me you were here.",
                        EndBehaviour = "GO_C",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "C", new DialogueNodes()
                    {
                        UniqueID = "C",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "So if you are ready, let's go now!!, as I told you Juggernauts are coming!!",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "What do you want?", EndBehaviour = "GO_D"},
                            new DialogueAnswer(){ Text = "Why should I trust you?", EndBehaviour = "GO_E"},
                            new DialogueAnswer(){ Text = "Wait, what is a Juggernaut?", EndBehaviour = "GO_F"},
                        }
                    }
                },
                {
                    "D", new DialogueNodes()
                    {
                        UniqueID = "D",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I want you to come with me, now!",
                        EndBehaviour = "GO_C",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "E", new DialogueNodes()
                    {
                        UniqueID = "E",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "As far as I can tell, you have nothing to lose, plus I have dragged myself into a mess trying to rescue you, so you owe me that!",
                        EndBehaviour = "GO_C",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "F", new DialogueNodes()
                    {
                        UniqueID = "F",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "A Juggernaut is the result of a failed human experiment. It was supposed to be a super soldier…",
                        EndBehaviour = "GO_G",
                        listDialogueAnswers = null,
                    }
                },
                {
                    "G", new DialogueNodes()
                    {
                        UniqueID = "G",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "But instead they created the ultimate beast dog. We have to move now!!",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "I trust you, you can explain me further later on, let's go.", EndBehaviour = "END_N#p#finish_jailtime_saviour_talk_go_with_him"},
                            new DialogueAnswer(){ Text = "Time to die.", EndBehaviour = "END_A"},
                        }
                    }
                },
                {
                    "H", new DialogueNodes()
                    {
                        UniqueID = "H",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "I hope you know how to use it... Take this Shotgun… let's go!!",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer(){ Text = "Time to die.", EndBehaviour = "END_A"},
                            new DialogueAnswer() { Text = "Now we are talking. Who are you?", EndBehaviour = "GO_B"}
                        }
                    }
                },
                {
                    "I", new DialogueNodes()
                    {
                        UniqueID = "I",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "What do you mean? Raku estof? What's that?",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "What do you want?", EndBehaviour = "GO_D"},
                            new DialogueAnswer(){ Text = "Ritu macalo bandela…", EndBehaviour = "GO_J"},
                        }
                    }
                },
                {
                    "J", new DialogueNodes()
                    {
                        UniqueID = "J",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "Are you OK???",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "MACANTO PARTE MASELA FANDELA!!!", EndBehaviour = "END_A#p#jailtime_explode_saviour_and_drop_its_initial_loot"}
                        }
                    }
                },
            }
        });

        // This is the smallest dialogue. B has no answers and its behaviour is GO_A, so choosing
        // Have you seen any important lately? plays B and returns to A with the same three
        // answers. Only the END_A answer and the END_N#p#finish_encounter answer leave that loop,
        // so the conversation can repeat the B detour any number of times.
        dicContent.Add("GangLeader_Encounter_1", new Dialogue()
        {
            Name = "GangLeader_Encounter_1",
            dicNodes = new Dictionary<string, DialogueNodes>()
            {
                {
                    "A", new DialogueNodes()
                    {
                        UniqueID = "A",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "FIRST"),
                        Text = "Ah, hello there. I was just passing by and saw you from afar.",
                        EndBehaviour = "WAIT_ANSWER",
                        listDialogueAnswers = new List<DialogueAnswer>()
                        {
                            new DialogueAnswer() { Text = "Have you seen any important lately?", EndBehaviour = "GO_B"},
                            new DialogueAnswer(){ Text = "I wanted to get close so I could kick your ass. Time to die bitch.", EndBehaviour = "END_A"},
                            new DialogueAnswer(){ Text = "I'll just go now.", EndBehaviour = "END_N#p#finish_encounter"},
                        }
                    }
                },
                {
                    "B", new DialogueNodes()
                    {
                        UniqueID = "B",
                        type = (DialogueNodeType)Enum.Parse(typeof(DialogueNodeType), "CHAINED"),
                        Text = "Not really, just the usual blood, pain and suffering.",
                        EndBehaviour = "GO_A",
                        listDialogueAnswers = null,
                    }
                },
            }
        });

        // The finished dictionary is published last. In all four entries a Dialogue's Name equals
        // its key, so the Name of any Dialogue taken from here can be used to look the same entry
        // up again.
        dicDialogues = dicContent;
    }
}
