using UnityEngine;

public class UserGeneratedLevel
{
    public TutorialPlaying tutorialPlayingDb = new TutorialPlaying();

    public class TutorialPlaying
    {
        public const string ClosedKey = "CustomLevelTutorialClosed";

        /// <summary>
        /// The editor tutorial plays until the player closes it.
        /// </summary>
        public bool CheckObjectPlacedDm()
        {
            return PlayerPrefs.GetInt(ClosedKey) == 0;
        }
    }
}
