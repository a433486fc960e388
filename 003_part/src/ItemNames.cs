/*
 * Loads a word list from a text asset and builds item names by joining two different random words
 * with a capital first letter, e.g. "iron" plus "fang" gives "Ironfang".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemNames : MonoBehaviour
{
	public TextAsset inputFile;
	public List<string> words = new List<string>();

	public ItemNames(){}
	public void Awake()
	{
		string fileText = inputFile.text;
		// Makes one entry per newline-separated line, lowercased, skipping duplicates.
		string[] lines = fileText.Split(new char[]
		{
			'\n'
		});
		
		for (int i = 0; i < lines.Length; i++)
		{
			string word = lines[i];
			word = word.ToLower();
			if(!this.words.Contains(word))
			{
				this.words.Add(word);
			}
		}
	}

	public string CreateWordForItem()
	{
		string firstWord = this.words[UnityEngine.Random.Range(0, this.words.Count)];
		string secondWord = string.Empty;
		// Rerolls until it gets a non-empty word different from the first, so the list needs at
		// least one such word or this loop never ends.
		while (secondWord.Length < 1 || secondWord == firstWord)
		{
			secondWord = this.words[UnityEngine.Random.Range(0, this.words.Count)];
		}
		string itemName = firstWord + secondWord;
		itemName = itemName.Substring(0, 1).ToUpper() + itemName.Substring(1);
		return itemName;
	}
}
