public enum HealthUI
{
    Light
}
