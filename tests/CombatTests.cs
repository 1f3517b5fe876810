/*
 * Exercises weapons and damage in the combat scenes and in small scenes assembled inside Build.
 * The covered cases are gun bullets, homing missiles and rockets, the shield, crosshairs,
 * tornadoes, enemy guns and turrets, and vehicle ramming. Body and Moving are the building blocks
 * for hand-made scenes. Each body sits on the ground plane at y 0, and the rigidbodies have
 * gravity off, so contacts depend only on the x and z spacing and the given speeds.
 */
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class CombatTests : GameTest
{
    static ShootManager Hero(PlayerManager pm) => pm.Player_Characters[0].GetComponent<ShootManager>();
    static float Health(GameObject g) => g.GetComponent<v_AIController>().currentHealth;
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// Creates a named object at (x, 0, z) with a collider. Pass trigger as true for projectiles
    /// and areas that should report overlaps rather than solid hits.
    /// </summary>
    static GameObject Body(string name, float x, float z, bool trigger = false)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<Collider>().isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// Adds a rigidbody with gravity off, moving at a fixed horizontal velocity, so its position
    /// after t seconds is just start plus velocity times t.
    /// </summary>
    static Rigidbody Moving(GameObject g, float vx, float vz)
    {
        var rb = g.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.velocity = new Vector3(vx, 0, vz);
        return rb;
    }

    [Fact]
    public void GunFiresTowardItsAimAndOnlyTheSelectedGunShows()
    {
        var pm = Play();
        var sm = Hero(pm);
        var gun = sm.guns[0].GetComponent<Gun>();
        Do("click ShootManager.ShootGun", "wait 0.08");
        var bullet = Assert.Single(Object.FindObjectsOfType<PlayerBullet>());
        Assert.Equal(100, bullet.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.True(gun.Muzzle[0].activeSelf);
        Assert.Equal(true, gun.GetComponent<Animator>().parameters["Shoot"]);
        ShootManager.selectedgun = 1;
        Do("wait 0.1");
        // Setting selectedgun directly is enough. Within 0.1 s the shown gun follows it, hiding
        // gun 0 and showing gun 1.
        Assert.True(!sm.guns[0].activeSelf && sm.guns[1].activeSelf);
        Do("wait 0.3");
        Assert.True(Enemies(pm)[0].transform.position.z > 15.5f);
    }

    [Fact]
    public void PlayerBulletDamagesPushesAndLeavesItsExplosion_BulletDestroysEnemies()
    {
        GameObject body = null, boom = null, enemy = null;
        Build(() =>
        {
            // This bullet flies +z at 50 m/s from the origin, so it reaches the body at z 3 in
            // about 0.06 s, well inside the 0.2 s wait.
            var pb = Body("bullet", 0, 0, true).AddComponent<PlayerBullet>();
            Moving(pb.gameObject, 0, 50);
            pb.damage = 25;
            // The explosion starts as an inactive child of the bullet. The test expects it
            // activated and unparented, so it survives the bullet's removal.
            pb.Explosion = boom = new GameObject("boom");
            boom.transform.parent = pb.transform;
            boom.SetActive(false);
            body = Body("body", 0, 3);
            body.AddComponent<v_AIController>();
            body.AddComponent<Animator>();
            body.AddComponent<vCharacterStandalone>();
            Moving(body, 0, 0);
            // A second projectile at x 10 heads for an object tagged Enemy at (10, 0, 3). It must
            // destroy that object and leave exactly one copy of the blast prefab.
            var b = Body("shell", 10, 0, true).AddComponent<Bullet>();
            Moving(b.gameObject, 0, 50);
            b.Explosion = GameObject.Prefab("blast");
            enemy = Body("enemy", 10, 3);
            enemy.tag = "Enemy";
        });
        Do("wait 0.2");
        // The bullet's damage of 25 takes the AI health to 75. The standalone character's own
        // health reads 90, and the hit also sets ReactionID 1 and a 10 m/s push along z.
        Assert.Equal((75f, 90f), (Health(body), body.GetComponent<vCharacterStandalone>().currentHealth));
        Assert.Equal(1, body.GetComponent<Animator>().parameters["ReactionID"]);
        Assert.Equal(10, body.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.True(boom.activeSelf && boom.transform.parent == null && Find<PlayerBullet>() == null);
        Assert.True(enemy == null && Count("blast") == 1);
    }

    [Fact]
    public void MissileHomesOnTheNearestEnemyAndExplodesWhileTheBarReloads()
    {
        var pm = Play();
        var sm = Hero(pm);
        var e = Enemies(pm)[0];
        Do("click ShootManager.ShootMissile", "wait 0.04");
        Assert.Same(e.transform, Find<HomingRocket>().rocketTarget);
        Do("wait 0.6");
        Assert.True(Health(e.gameObject) <= 0 && Find<HomingRocket>() == null);
        // Right after firing, the missile button is disabled and its bar empty. The bar fills back
        // to 1 and the button re-enables within the next 2 s.
        Assert.False(sm.MissileBtn.GetComponent<Button>().interactable);
        Assert.Equal(0, sm.MissileFillBar.fillAmount);
        Do("wait 2");
        Assert.True(sm.MissileBtn.GetComponent<Button>().interactable);
        Assert.Equal(1, sm.MissileFillBar.fillAmount);
    }

    [Fact]
    public void MissileIgnoresPressesWhileReloadingSkipsTheDeadAndTargetsOnlyWithin150()
    {
        var pm = Play();
        var e = Enemies(pm);
        var gun = Hero(pm).RPGs[0].GetComponent<MissileGun>();
        // The dead first enemy must be skipped, so the missile picks the wounded second one. The
        // second press lands during reload and leaves ShootRpg false.
        Kill(e[0]);
        e[1].GetComponent<v_AIController>().currentHealth = 50;
        Do("click ShootManager.ShootMissile", "wait 0.04", "click ShootManager.ShootMissile");
        Assert.False(ShootManager.ShootRpg);
        Assert.Same(e[1].transform, Find<HomingRocket>().rocketTarget);
        Assert.True(gun.cam.activeSelf);
        // Moving the target to z 151 puts it just past the 150 range. The next missile then falls
        // back to the gun's first DirectionReference.
        e[1].transform.position = new Vector3(0, 0, 151);
        Do("wait 3", "click ShootManager.ShootMissile", "wait 0.04");
        Assert.Same(gun.DirectionReference[0], Find<HomingRocket>().rocketTarget);
    }

    [Fact]
    public void RocketPassesThePlayerAndTheTriggersLayerAndExplodesOnAnythingElseOrAtItsAim()
    {
        GameObject ai = null;
        Build(() =>
        {
            // The rocket flies +z at 10 m/s. It must pass the Player-tagged body at z 1.5 and the
            // Triggers-layer body at z 3, then explode on the AI at z 5. The explosion of radius
            // 1.5 leaves the AI at 50.
            var r = Body("rocket", 0, 0, true).AddComponent<HomingRocket>();
            Moving(r.gameObject, 0, 10);
            r.explosionObject = new GameObject("explosion");
            r.explosionObject.transform.parent = r.transform;
            r.explosionObject.AddComponent<vExplosive>().radius = 1.5f;
            r.explosionObject.SetActive(false);
            Body("player", 0, 1.5f).tag = "Player";
            Body("trigger", 0, 3).layer = LayerMask.NameToLayer("Triggers");
            ai = Body("ai", 0, 5);
            ai.AddComponent<v_AIController>();
            // A copy homes on a plain point: it aims 1 above and goes off there, 20 steps of 0.6 away.
            var aimed = Object.Instantiate(r.gameObject, new Vector3(20, 0, 0), Quaternion.identity).GetComponent<HomingRocket>();
            // At 30 m/s one 0.02 step covers 0.6, so the 12 m to the point takes 20 steps, 0.4 s.
            // That is inside the 0.6 s wait, and at x 20 its blast is too far from the AI to hit
            // it a second time.
            aimed.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, aimed.rocketVelocity = 30);
            aimed.rocketTarget = new GameObject("point").transform;
            aimed.rocketTarget.position = new Vector3(20, -1, 12);
        });
        Do("wait 0.6");
        Assert.Equal(50, Health(ai));
        Assert.Null(Find<HomingRocket>());
    }

    [Fact]
    public void ShieldShowsWhileHeldDrainsOverheatsAndRefills()
    {
        var sm = Hero(Play());
        var bar = GameObject.Find("ShieldFillBar").GetComponent<Image>();
        var btn = GameObject.Find("ShieldBtn").GetComponent<Button>();
        Do("button LB down", "wait 1");
        Assert.True(sm.Shield.activeSelf);
        // A fill of about 0.8 after holding for 1 s means the bar drains roughly 0.2 per second,
        // so it empties near 5 s.
        Assert.InRange(bar.fillAmount, 0.75f, 0.85f);
        Do("wait 4.1");
        // When the shield overheats it drops, disables the button and releases LB even though it
        // was held down.
        Assert.True(!sm.Shield.activeSelf && !btn.interactable && !CrossPlatformInputManager.GetButton("LB"));
        // Refilling takes about 10 s after the overheat. The button stays disabled at 9.5 s and is
        // back by 10.1 s with the bar full.
        Do("wait 9.5");
        Assert.False(btn.interactable);
        Do("wait 0.6");
        Assert.True(btn.interactable);
        Assert.Equal(1, bar.fillAmount, 2);
    }

    [Fact]
    public void EnemyAimedAtShowsItsCrosshairUntilNoLongerAimedAt()
    {
        var pm = Play();
        var e = Enemies(pm);
        Do("wait 0.1");
        Assert.True(e[0].TargetImage.activeSelf && !e[1].TargetImage.activeSelf);
        // Turning the hero 90 degrees about y points its aim along +x, away from the enemy, so the
        // crosshair must hide.
        pm.Player_Characters[0].transform.rotation = Quaternion.Euler(0, 90, 0);
        Do("wait 0.1");
        Assert.False(e[0].TargetImage.activeSelf);
    }

    [Fact]
    public void TornadoCarriesThrowsAndKillsAnEnemyThenGoes_PowerSetsPowerMode()
    {
        var pm = Play();
        var e = Enemies(pm)[0];
        Do("click ShootManager.DoSuperMove", "wait 0.1");
        var t = Find<Tornado>();
        Assert.InRange(t.parentG.transform.position.z, 6.1f, 7);
        Do("wait 1.5");
        Assert.True(e.intornado);
        Assert.Same(t.transform, e.transform.parent);
        Do("wait 6.5");
        // Once the enemy is thrown and killed it is detached from the tornado and back at ground
        // level, and the tornado is gone.
        Assert.True(e.isdead && t == null && e.transform.parent == null && e.transform.position.y == 0);
        Do("click ShootManager.Power 2");
        Assert.Equal(2, pm.Player_Characters[0].GetComponent<Animator>().parameters["PowerMode"]);
    }

    [Fact]
    public void TornadoCarriesAndDamagesAStandaloneCharacter()
    {
        Tornado t = null;
        GameObject c = null;
        Build(() =>
        {
            var root = new GameObject("tornado");
            t = Body("funnel", 0, 0, true).AddComponent<Tornado>();
            t.transform.parent = root.transform;
            t.parentG = root;
            // A trigger radius of 2 around the origin must still catch the character standing at z
            // 5 within 0.5 s. Within a further 2.5 s it releases the character with health 0.
            t.GetComponent<Collider>().radius = 2;
            c = Body("character", 0, 5);
            c.AddComponent<vCharacterStandalone>();
            c.AddComponent<Rigidbody>();
        });
        Do("wait 0.5");
        Assert.Same(t.transform, c.transform.parent);
        Do("wait 2.5");
        Assert.Null(c.transform.parent);
        Assert.Equal(0, c.GetComponent<vCharacterStandalone>().currentHealth);
    }

    [Fact]
    public void EnemyDeathCountsTheKillAndRemovesItsMapItem()
    {
        var e = Enemies(Play())[0];
        var item = e.GetComponent<bl_MiniMapItem>();
        Kill(e);
        Do("wait 0.1");
        // The map item must clear circleArea and then be destroyed. item == null relies on Unity's
        // overloaded equality for destroyed objects.
        Assert.True(e.isdead && !item.circleArea && item == null);
        Assert.Equal(1, PlayerManager.kills);
    }

    [Fact]
    public void EnemyOpensFireSixSecondsAfterStartShootingAndItsBulletsBlowUpOnTheHero()
    {
        var pm = Play();
        // No shot appears by 5.9 s. Two muzzle flashes and two "Explode Now" log lines appear by
        // 7.9 s, and the hero is left at 80 health.
        Do("click EnemyShootManager.StartShooting", "wait 5.9");
        Assert.Equal(0, Count("EnemyMuzzle"));
        Do("wait 2");
        Assert.Equal(2, Count("EnemyMuzzle"));
        Assert.Equal(2, Log.ToString().Split("Explode Now").Length - 1);
        Assert.Equal(80, pm.Player_Characters[0].GetComponent<vCharacterStandalone>().currentHealth);
    }

    [Fact]
    public void EnemyHoldsFireOutOfRangeAirborneOrDead()
    {
        var e = Enemies(Play())[0];
        var esm = e.GetComponent<EnemyShootManager>();
        esm.ShootNow = true;
        // At 10 the shooting range is too short to fire. Range 20 with the enemy raised 5 off the
        // ground must also hold fire. Lowering the enemy gives exactly one shot, and a dead enemy
        // adds none.
        esm.shootDistance = 10;
        Do("wait 0.2");
        esm.shootDistance = 20;
        e.transform.position += Vector3.up * 5;
        Do("wait 0.2");
        Assert.Equal(0, Count("EnemyMuzzle"));
        e.transform.position -= Vector3.up * 5;
        Do("wait 0.2");
        Assert.Equal(1, Count("EnemyMuzzle"));
        Kill(e);
        Do("wait 2");
        Assert.Equal(1, Count("EnemyMuzzle"));
    }

    [Fact]
    public void TurretTurnsToItsTargetAndFiresAimedBulletsFromRandomMuzzles()
    {
        var hero = Play(1).Player_Characters[0];
        Do("wait 2");
        var tu = Find<EnemyTurret>();
        Assert.Equal(180, tu.horizontalPart.transform.localEulerAngles.y, 2);
        Assert.Equal(5.71, tu.verticalPart.transform.localEulerAngles.y, 2);
        var shots = Object.FindObjectsOfType<EffectSettings>();
        // Shots must come from muzzles both above and below y 4, which shows the random muzzle
        // choice used more than one.
        Assert.InRange(shots.Length, 10, 51);
        Assert.All(shots, s => Assert.Same(hero, s.Target));
        Assert.Equal(new[] { false, true }, shots.Select(s => s.transform.position.y > 4).Distinct().OrderBy(b => b));
        // Clearing the target must not make the turret throw: any exception from a script would
        // raise Engine.errors.
        tu.target = null;
        Do("wait 0.1");
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void VehicleRammingAnEnemyFasterThanTwoSetsOffTheSuperExplosion()
    {
        GameObject fastHit = null, slowHit = null;
        Build(() =>
        {
            var boom = GameObject.Prefab("super");
            boom.AddComponent<vExplosive>().radius = 3;
            // A car moving at 5 m/s is placed 2 m behind one enemy, and a car at 1 m/s behind
            // another 20 m away. Only the faster ramming sets off the blast of radius 3, leaving
            // 50 against 100 health.
            foreach (var (x, v) in new[] { (0f, 5f), (20f, 1f) })
            {
                var car = Body("car", x, 0);
                Moving(car, 0, v);
                car.AddComponent<PlayerCar>().SuperExplosion = boom;
                var e = Body("enemy", x, 2);
                e.tag = "Enemy";
                e.AddComponent<v_AIController>();
                if (v > 2) fastHit = e; else slowHit = e;
            }
        });
        Do("wait 2");
        Assert.Equal((50f, 100f), (Health(fastHit), Health(slowHit)));
    }

    [Fact]
    public void SpaceShootsTheTestWeaponTowardItsAim()
    {
        Play();
        Do("key Space");
        Assert.Contains("TestWeapon shot from (0, 0, 0) toward (0, 0, 20)", Log.ToString());
    }
}
