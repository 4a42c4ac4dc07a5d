public enum Screen
{
    CustomLevel
}
