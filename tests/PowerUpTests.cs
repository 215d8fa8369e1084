/*
 * Checks the power-ups in Classic mode, with its own spawning turned off so that only objects
 * placed by the test are on screen. Equip puts one power-up of a chosen type in play and taps it.
 * Each test then checks the effect on the cannon, the UI bar or enemy speed, and that the effect
 * ends on expiry.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests : Host
{
    PowerUpManager PowerUps { get { return Controller.GetComponent<PowerUpManager>(); } }
    DonaldManager Donalds { get { return Controller.GetComponent<DonaldManager>(); } }

    // Starts Classic without its own spawning, and taps a power-up of that type as it falls.
    void Equip(PowerUpTypes type)
    {
        Launch();
        Run("press StartGame 1");
        Controller.classicMode.EnableSpawn = false;
        PowerUp powerUp = PowerUps.SpawnPowerUp(0);
        powerUp.Type = type;
        powerUp.Reset(1, PowerUp.MovementTypes.Linear);
        Run("wait 0.5");
        Tap(powerUp.transform.position);
        Run("wait 1");
    }

    [Fact]
    public void TomatoGunStreamsWhileHeldTheBarShrinksAndBootsComeBackOnExpiry()
    {
        Equip(PowerUpTypes.TomatoGun);
        Assert.Equal(ProjectileTypes.Tomatoe, Controller.cannon.EquipedWeapon);
        string shown = Run("show", "hold 240 600 0.5", "show");
        Assert.Contains("PowerUpIcon: spritePowerUpTomato", shown);
        Assert.Contains("sound soundPowerUpActivated x1", shown);
        // Holding for 0.5 seconds must stream six to eight tomato shots, and the power-up bar has
        // already shrunk to between 100 and 160 wide.
        Assert.InRange(Controller.cannon.soundTomatoShoot.playCount, 6, 8);
        Assert.InRange(Ui.PowerUpBar.rectTransform.sizeDelta.x, 100, 160);

        // After 3.5 more seconds the power-up has expired, so a tap throws a boot again and the
        // icon is gone.
        shown = Run("wait 3.5", "tap 240 600", "show");
        Assert.Equal(ProjectileTypes.Boot, Controller.cannon.EquipedWeapon);
        Assert.DoesNotContain("PowerUpIcon", shown);
        Assert.Contains("projectile Boot", shown);
    }

    [Fact]
    public void CakePassesThroughEnemies()
    {
        Equip(PowerUpTypes.CakeGun);
        Donald lower = Donalds.SpawnDonald(Donald.DonaldTypes.Weak, 0), upper = Donalds.SpawnDonald(Donald.DonaldTypes.Weak, 0);
        lower.Reset(1, 0.1f, Donald.MovementTypes.Linear);
        upper.Reset(1, 0.1f, Donald.MovementTypes.Linear);
        // The two enemies are stacked 2 units apart on one column, so a single throw can only
        // reach both by passing through the lower one.
        lower.transform.position = new Vector3(0, 0, 0);
        upper.transform.position = new Vector3(0, 2, 0);
        int throws = Controller.cannon.soundCakeShoot.playCount;
        Run("tap 240 800", "wait 1");
        // One cake throw scores 2, one point for each enemy it went through.
        Assert.Equal(throws + 1, Controller.cannon.soundCakeShoot.playCount);
        Assert.Equal(2, Controller.classicMode.Score);
    }

    [Fact]
    public void SlowTimeSlowsEnemiesUntilItExpires()
    {
        Equip(PowerUpTypes.SlowTime);
        Donald donald = Donalds.SpawnDonald(Donald.DonaldTypes.Weak, 0);
        donald.Reset(1, 1, Donald.MovementTypes.Linear);
        Run("wait 0.1");
        // The enemy was reset to fall at 1 unit per second; SlowTime halves that to -0.5, and
        // after 4 seconds it returns to -1, compared to 3 decimal places.
        Assert.Equal(-0.5f, donald.GetComponent<Rigidbody2D>().velocity.y, 3);
        Run("wait 4");
        Assert.Equal(-1f, donald.GetComponent<Rigidbody2D>().velocity.y, 3);
    }
}
