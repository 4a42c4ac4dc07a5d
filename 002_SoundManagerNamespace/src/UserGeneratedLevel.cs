public class UserGeneratedLevel
{
    public TutorialPlaying tutorialPlayingDb = new TutorialPlaying();

    public class TutorialPlaying
    {
        public bool CheckObjectPlacedDm()
        {
            return false;
        }
    }
}
