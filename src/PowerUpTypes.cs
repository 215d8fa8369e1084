/// <summary>
/// Power-up kinds; None comes first, so it is the default value.
/// </summary>
public enum PowerUpTypes {
    None, TomatoGun, CakeGun, SlowTime
}
