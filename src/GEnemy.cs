/*
 * Holds the settings for one kind of enemy as settable properties with no logic of their own.
 * These are its names, an AI behaviour name, six CalcSys_ integers, spawn probability, starting
 * aggro channel, loot chance, maximum HP, an optional GClass and optional sound file names.
 */
using UnityEngine;

public class GEnemy {


	public string Name { get; set; }
	public string DialogueName { get; set; }

	public string AIBehaviourName { get; set; }

	public int CalcSys_H
	{
		get;
		set;
	}

	public int CalcSys_F
	{
		get;
		set;
	}

	public int CalcSys_A
	{
		get;
		set;
	}

	public int CalcSys_B
	{
		get;
		set;
	}

	public int CalcSys_L
	{
		get;
		set;
	}

	public int CalcSys_W
	{
		get;
		set;
	}


	public float SpawnProb
	{
		get; set;
	}

	public PlayerScript.AggroChannel InitialAggroChannel {
		get;
		set;
	}

	public int LootChance {
		get;
		set;
	}

	public int MaxHP {
		get;
		set;
	}

	public GClass CustomLinage { get; set; }

	public string OptionalSoundStepFilename { get; set; }

	public string OptionalSoundRandomSayFilename { get; set; }

    public string OptionalSoundDieFileName { get; set; }

}
