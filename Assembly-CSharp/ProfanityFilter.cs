/*
 * Filters text by running it through a new ProfanityParser on each call, passing '*' as the mask
 * character and thorough filtering.
 */
using CIELO.Slur;
using UnityEngine;

public class ProfanityFilter
{
	public string FilterWords(string inputWords)
	{
		return new ProfanityParser().RemoveProfanity(inputWords, '*', Filtering.Thorough);
	}
}
