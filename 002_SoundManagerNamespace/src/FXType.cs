public enum FXType
{
    EnemyDeath
}
