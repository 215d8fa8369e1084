/*
 * Saves the static ScoreData as a small binary file in the app's persistent data folder. Save
 * writes a format tag and then five ints in a fixed order. Load reads them back in that same
 * order. It replaces Data only when the file is long enough and starts with that tag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

[System.Serializable]
public class ScoreData
{
	public int score;
	public int storyHighestLevel;
	public int accuracyScore;
	public int robotFrenzyScore;
    public int killedDonalds; //este no se ve en los scores
}

public class Scores
{
	private const int SaveFormat = 0x53434F31;

	public   Scores() { }
	public static ScoreData Data = new ScoreData ();

	//Save game data
	public static void Save()
	{
		FileStream file = File.Create(Application.persistentDataPath + "/gamedatatrump.gd");
		BinaryWriter writer = new BinaryWriter(file);
		writer.Write(SaveFormat);
		writer.Write(Data.score);
		writer.Write(Data.storyHighestLevel);
		writer.Write(Data.accuracyScore);
		writer.Write(Data.robotFrenzyScore);
		writer.Write(Data.killedDonalds);
		writer.Close();
	}

	//Load game data
	public static void Load()
	{
		if(File.Exists(Application.persistentDataPath + "/gamedatatrump.gd"))
		{
			FileStream file = File.Open(Application.persistentDataPath + "/gamedatatrump.gd", FileMode.Open);
			BinaryReader reader = new BinaryReader(file);
			// The tag plus five 4-byte ints gives 4 + 5×4 = 24 bytes. A shorter file or a
			// different tag leaves Data unchanged.
			if (file.Length >= 24 && reader.ReadInt32() == SaveFormat)
			{
				ScoreData data = new ScoreData();
				data.score = reader.ReadInt32();
				data.storyHighestLevel = reader.ReadInt32();
				data.accuracyScore = reader.ReadInt32();
				data.robotFrenzyScore = reader.ReadInt32();
				data.killedDonalds = reader.ReadInt32();
				Data = data;
			}
			reader.Close();
		}
	}
}
