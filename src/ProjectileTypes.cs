/// <summary>
/// Projectile kinds, whose values 0, 1 and 2 index the cannon's three pools.
/// </summary>
public enum ProjectileTypes {
    Boot, Tomatoe, Cake
}
