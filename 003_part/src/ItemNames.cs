using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemNames : MonoBehaviour
{
	public TextAsset inputFile;
	public List<string> words = new List<string>();

	public ItemNames(){}
	/// <summary>
	/// Reads one word per line, lowercased, skipping duplicates.
	/// </summary>
	public void Awake()
	{
		string text = inputFile.text;
		string[] array = text.Split(new char[]
		{
			'\n'
		});
		
		for (int i = 0; i < array.Length; i++)
		{
			string text2 = array[i];
			// A trailing carriage return from Windows line endings stays on the word.
			text2 = text2.ToLower();
			if(!this.words.Contains(text2))
			{
				this.words.Add(text2);
			}
		}
	}

	/// <summary>
	/// Joins two different random words and capitalizes the first letter.
	/// </summary>
	public string CreateWordForItem()
	{
		string text = this.words[UnityEngine.Random.Range(0, this.words.Count)];
		string text2 = string.Empty;
		// Loops forever if the list has fewer than two distinct non-empty words.
		while (text2.Length < 1 || text2 == text)
		{
			text2 = this.words[UnityEngine.Random.Range(0, this.words.Count)];
		}
		string text3 = text + text2;
		text3 = text3.Substring(0, 1).ToUpper() + text3.Substring(1);
		return text3;
	}
}
