using CIELO.Slur;
using UnityEngine;

public class ProfanityFilter
{
	/// <summary>
	/// Returns the input with profane words masked by '*', using the thorough filtering mode. A new
	/// parser is created on each call.
	/// </summary>
	public string FilterWords(string inputWords)
	{
		ProfanityParser profanityParser = new ProfanityParser();
		string outputWords = "";
		outputWords = profanityParser.RemoveProfanity(inputWords, '*', Filtering.Thorough);

		return outputWords;
	}
}
