/// <summary>
/// Effect kinds; ParticleFX.FindParticleInfo returns each value's number, so EnemyDeath gives 0.
/// </summary>
public enum FXType
{
    EnemyDeath
}
