/*
 * Plays whole runs of the game through the Play helpers and checks what a player would see:
 * starting, lifting and falling, the guns and their bullet pool, the star and saw pools, the
 * missile, the bonus, scoring, death, the menu and ad screen, the stored settings, pausing,
 * quitting and the background tiles. Each test starts from the base constructor's clean state on
 * seed 1. Most then call Begin to start a run and move time on with Run, Fly or FlyUntil. They
 * read the scene through GameScene, the MyInstance objects and the Pool helper. Timing checks use
 * ranges because time only advances in whole frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, played through the example's commands.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Reads the turn about z in degrees as twice atan2(z, w): for a pure z turn of 90 degrees, z
    /// and w are both about 0.707, atan2 gives 45 and the result is 90. Results can run from -360
    /// to 360, so differences need wrapping.
    /// </summary>
    static float Angle(GameObject thing) => 2f * (float)(Math.Atan2(thing.transform.rotation.z, thing.transform.rotation.w) * 180.0 / Math.PI);

    static float Length(Vector2 vector) => (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y);

    /// <summary>
    /// Steps one engine frame directly, outside Fly, so no automatic hold or release is sent. The
    /// change is wrapped by adding 540, taking modulo 360 and subtracting 180: going from 359 to 2
    /// the raw change is -357, giving 183 % 360 - 180 = 3 degrees.
    /// </summary>
    static float SpinOfOneFrame()
    {
        float before = Angle(Player);
        Engine.Frame();
        return (Angle(Player) - before + 540f) % 360f - 180f;
    }

    /// <summary>
    /// Either a mouse press or Space must start the run; before it the tap prompt is up and the
    /// player rests at height 0.
    /// </summary>
    [Theory]
    [InlineData("Mouse0")]
    [InlineData("Space")]
    public void StartingARunStartsGravitySpeedGunsSpawnersSpinAndMissile(string key)
    {
        Run("wait 0.5");
        Assert.True(Shown("TapText"));
        Assert.Equal(0f, PlayerAt.y);

        Run("down " + key, "wait 1.1");

        Assert.False(Shown("TapText"));
        Assert.True(Shown("ControlArea"));
        Assert.Equal(0.4f, Player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(3f, Player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.NotEmpty(Active("Bullet"));
        Assert.NotEmpty(Active("Shuriken"));
        Assert.NotEqual(0f, Angle(Player));
        Assert.Equal(5.5f, MissileMovement.MyInstance.missileSpeed);
    }

    [Fact]
    public void HoldingLiftsAndSpinsFasterReleasingFallsAndTheCameraFollows()
    {
        // Run is used instead of Fly here, so no automatic hold disturbs the measured spin and
        // speeds.
        Begin(1);
        Assert.InRange(SpinOfOneFrame(), 2.9f, 3.1f);
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();

        // Holding sets the upward speed to exactly 3 and raises the spin from about 3 to about 7
        // degrees a frame.
        Run("hold", "wait 0.5");
        Assert.Equal(3f, body.velocity.y);
        Assert.InRange(SpinOfOneFrame(), 6.5f, 7.5f);

        // After a 0.3 s release, gravity has pulled the speed down only to between 1.5 and 2; the
        // Up arrow lifts just as a hold does.
        Run("release", "wait 0.3");
        Assert.InRange(body.velocity.y, 1.5f, 2.0f);
        Run("down UpArrow", "wait 0.1");
        Assert.Equal(3f, body.velocity.y);
        Run("up UpArrow", "wait 0.1");
        Assert.True(body.velocity.y < 3f);
        // The camera stays 3 units ahead of the player, compared to three decimal places.
        Assert.Equal(3f, GameObject.FindGameObjectWithTag("MainCamera").transform.position.x - PlayerAt.x, 3);
    }

    [Fact]
    public void ThreeGunsFireSixWhileTheBonusLastsAndABulletReturnsAfterOneSecond()
    {
        // Begin resets Fly's frame count, so its rhythm starts with a hold: a hold on every 115th
        // frame and releases 12 frames apart, which keeps the player aloft.
        Begin(28);
        Fly(1.5f);
        // Counting starts after 1.5 s of flight; with the bonus, the same 0.9 s window must hold
        // twice as many, 30 to 40.
        Assert.InRange(Appearing("Bullet", 0.9f).Count, 15, 20);

        // The bonus is shown by hand and then dropped on the player, which counts as taking it.
        GameScene.bonus.SetActive(true);
        Drop(GameScene.bonus, PlayerAt);
        Assert.InRange(Appearing("Bullet", 0.9f).Count, 30, 40);

        GameObject shot = null;
        float firedAt = 0f, returnedAfter = 0f;
        HashSet<GameObject> flying = Active("Bullet");
        Fly(1.2f, () =>
        {
            // Bullets already flying are left out, so the first one to appear later is a fresh
            // shot; until one appears shot stays null, and the next frame tries again and resets
            // firedAt.
            if (shot == null)
            {
                (shot, firedAt) = (Active("Bullet").FirstOrDefault(bullet => !flying.Contains(bullet)), Time.time);
            }
            else if (returnedAfter == 0f && !shot.activeSelf)
            {
                // The first frame the shot is inactive gives its lifetime, in whole frames, hence
                // the 0.95 to 1.05 window; by then it must be back on the stack.
                returnedAfter = Time.time - firedAt;
                Assert.Contains(shot, BulletControl.MyInstance.BulletStack);
            }
        });
        Assert.InRange(returnedAfter, 0.95f, 1.05f);

        // A bullet that a hit returns is fired again at rest and lives a whole second anew.
        HashSet<GameObject> earlier = Active("Bullet");
        Fly(0.5f);
        // Picks a bullet that was already flying before the 0.5 s flight, so a timer left over
        // from its first firing would cut its second life short.
        GameObject hit = Active("Bullet").First(earlier.Contains);
        // Dropping the missile on the bullet is a hit and returns the bullet to the stack at once.
        Drop(GameScene.missile, hit.transform.position);
        Assert.Contains(hit, BulletControl.MyInstance.BulletStack);
        // Waits up to 0.3 s for the guns to take the same bullet again; at that moment it must be
        // nearly at rest, under 1 unit per second.
        FlyUntil(() => hit.activeSelf, 0.3f);
        float refiredAt = Time.time;
        Assert.True(Length(hit.GetComponent<Rigidbody2D>().velocity) < 1f);
        // Its new life must last about a second from the refiring.
        FlyUntil(() => !hit.activeSelf, 1.2f);
        Assert.InRange(Time.time - refiredAt, 0.95f, 1.05f);
    }

    [Fact]
    public void StarsAndSawsComeOutOfTheirPoolsAndTheBorderReturnsThem()
    {
        Begin(28);
        FlyUntil(() => Active("Shuriken").Any(), 1f);
        GameObject star = Active("Shuriken").Single();
        // A star enters either 13 ahead of the player or 8 behind, and taking it leaves 4 in its
        // pool, which the Pool helper finds by the star's own name.
        Assert.Contains(star.transform.position.x - PlayerAt.x, new[] { 13f, -8f });
        Assert.Equal(4, Pool(star.name).Count);

        // After 0.6 s the star's up vector points toward the player: a dot product above 0.8 means
        // an angle under about 37 degrees.
        Fly(0.6f);
        Vector2 toPlayer = PlayerAt - star.transform.position;
        toPlayer.Normalize();
        Vector3 heading = star.transform.up;
        Assert.True(heading.x * toPlayer.x + heading.y * toPlayer.y > 0.8f);

        // LeftBorder lies 12.5 left of the camera; reaching it hides the star and pushes it back,
        // so the pool holds 5 again.
        Drop(star, LeftBorder);
        Assert.False(star.activeSelf);
        Assert.Equal(5, Pool(star.name).Count);

        // Made again within its first second, as the spawner does, it homes a whole second anew,
        // then flies straight.
        Assert.Same(star, Pool(star.name).Pop());
        star.transform.position = PlayerAt + new Vector3(-8f, 0f, 0f);
        star.transform.rotation = Quaternion.identity;
        star.SetActive(true);
        Fly(0.9f);
        // Still turning at 0.9 s shows the homing time restarted when the star came back; a timer
        // from its first spawn, over 0.6 s earlier, would have run out.
        Assert.NotEqual(0f, star.GetComponent<Rigidbody2D>().angularVelocity);
        // From 1.05 s on, its heading stays the same, compared through the printed vectors, so the
        // star flies straight and stays active.
        Fly(0.15f);
        heading = star.transform.up;
        Fly(0.1f);
        Assert.True(star.activeSelf);
        Assert.Equal(heading.ToString(), star.transform.up.ToString());

        // A saw appears within 4 s, 13 ahead, and the border leaves 3 in its pool.
        FlyUntil(() => Active("Saw").Any(), 4f);
        GameObject saw = Active("Saw").Single();
        Assert.Equal(13f, saw.transform.position.x - PlayerAt.x, 3);
        Drop(saw, LeftBorder);
        Assert.False(saw.activeSelf);
        Assert.Equal(3, Pool(saw.name).Count);
    }

    [Fact]
    public void ShootingAStarScoresOneWithABlastAndPoolsIt()
    {
        Begin(1);
        FlyUntil(() => Active("Shuriken").Any(), 1f);
        GameObject star = Active("Shuriken").Single();
        GameObject bullet = Active("Bullet").First();

        // Dropping the star onto a bullet is a hit: it scores 1, pools both the star and the
        // bullet and leaves one ShurikenBlast.
        Drop(star, bullet.transform.position);

        Assert.Equal(1, Score);
        Assert.False(star.activeSelf);
        Assert.Contains(star, Pool(star.name));
        Assert.Contains(bullet, BulletControl.MyInstance.BulletStack);
        GameObject blast = Active("Blast").Single(made => made.name == "ShurikenBlast(Clone)");
        // The blast outlives 0.9 s and is gone by 1.0 s; the null comparisons are how the test
        // sees it destroyed.
        Run("wait 0.9");
        Assert.True(blast != null);
        Run("wait 0.1");
        Assert.True(blast == null);
    }

    [Fact]
    public void TheMissileHomesAndShootingItScoresFiveAndPutsIt11Behind()
    {
        Begin(1);
        // Over one second the missile must close in on the player by more than one unit.
        float before = Length(GameScene.missile.transform.position - PlayerAt);
        Fly(1f);
        Assert.True(Length(GameScene.missile.transform.position - PlayerAt) < before - 1f);

        // The bullet farthest from the player is chosen, so the missile lands on it and away from
        // the player.
        Drop(GameScene.missile, Active("Bullet").OrderBy(bullet => Length(bullet.transform.position - PlayerAt)).Last().transform.position);

        Assert.Equal(5, Score);
        // After the hit the missile is placed 11 behind the player's x, give or take 0.3.
        Assert.InRange(GameScene.missile.transform.position.x - (PlayerAt.x - 11f), -0.3f, 0.3f);
        Assert.NotEmpty(Active("Blast"));
    }

    [Fact]
    public void TheBonusAppearsAheadAndTakingItGivesTen()
    {
        Begin(28);
        // The bonus shows within 7.5 s, 13 ahead; dropping it on the player takes it for 10 points
        // and hides it.
        FlyUntil(() => GameScene.bonus.activeSelf, 7.5f);
        Assert.True(GameScene.bonus.activeSelf);
        Assert.Equal(13f, GameScene.bonus.transform.position.x - PlayerAt.x, 3);
        int score = Score;

        Drop(GameScene.bonus, PlayerAt);

        Assert.Equal(score + 10, Score);
        Assert.False(GameScene.bonus.activeSelf);
    }

    [Fact]
    public void AboveTenPointsStarsComeEvery09SecondsAndAbove20TheyFlyAt55()
    {
        Begin(28);
        Fly(1.5f);
        // Lifting the score above 10 shortens the star interval to 0.9 s; pairing each spawn time
        // with the next gives the gaps, so times 2.0, 2.9 and 3.8 give 0.9 and 0.9.
        UIControl.MyInstance.FuncAddScore(11);
        List<float> spawns = Appearing("Shuriken", 3f);
        Assert.True(spawns.Count >= 3);
        Assert.All(spawns.Zip(spawns.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.88f, 0.92f));

        // Ten more lifts the score above 20; a star appearing after that must move at 5.5, read
        // after a short wait.
        UIControl.MyInstance.FuncAddScore(10);
        HashSet<GameObject> last = Active("Shuriken");
        GameObject fresh = null;
        FlyUntil(() => (fresh = Active("Shuriken").FirstOrDefault(star => !last.Contains(star))) != null, 1f);
        Run("wait 0.05");
        Assert.Equal(5.5f, Length(fresh.GetComponent<Rigidbody2D>().velocity), 2);
    }

    [Fact]
    public void AStarASawTheMissileAndBothEdgesEachEndTheRun()
    {
        // Each hazard is made only after the restart, so it belongs to the fresh scene; the saw is
        // the top of the Saw01 pool, shown by hand and left on the stack.
        Func<GameObject>[] hazards =
        {
            () => Active("Shuriken").First(),
            () => { GameObject saw = Pool("Saw01").Peek(); saw.SetActive(true); return saw; },
            () => GameScene.missile,
        };
        foreach (Func<GameObject> hazard in hazards)
        {
            // Restart and then Begin give each case a new run.
            Restart(1);
            Begin(1);
            FlyUntil(() => Active("Shuriken").Any(), 1f);
            Drop(hazard(), PlayerAt);
            Assert.False(Player.activeSelf);
        }
        // Heights of 5.2 and -5.2 lie past the top and bottom edges.
        foreach (float edge in new[] { 5.2f, -5.2f })
        {
            Restart(1);
            Begin(1);
            Drop(Player, new Vector3(PlayerAt.x, edge, 0f));
            Assert.False(Player.activeSelf);
        }
    }

    [Fact]
    public void DeathShowsABlastClearsHazardsAndShowsTheMenuWithTheScores()
    {
        // Offline keeps the ad screen away, so death goes straight to the menu.
        Run("offline");
        Begin(1);
        Fly(1.5f);
        int score = Score;
        Assert.NotEmpty(Active("Shuriken"));

        Die();

        Assert.False(Player.activeSelf);
        Assert.Contains(Active("Blast"), blast => blast.name == "PlayerBlast(Clone)");
        Assert.False(Shown("ControlArea"));
        Assert.True(Shown("Menu"));
        Assert.True(Shown("Sound") && Shown("Rate"));
        Assert.False(Shown("AdScreen"));
        Assert.Equal("Your Score: " + score, UIControl.MyInstance.currentScoreText.text);
        Assert.Equal("Top Score: " + score, UIControl.MyInstance.topScoreText.text);
        Assert.Equal(score, PlayerPrefs.GetInt("TopScore"));
        // Stars are still out right after death; every star and saw must be gone within 0.5 s.
        Assert.NotEmpty(Active("Shuriken"));
        Run("wait 0.5");
        Assert.Empty(Active("Shuriken"));
        Assert.Empty(Active("Saw"));
    }

    [Fact]
    public void TheAdScreenComesOnceOpensThePromotedGameAndClosesToTheMenu()
    {
        // Online is the default, so the first death shows the ad screen instead of the menu and
        // counts it in adShowCount.
        Begin(1);
        Die();
        Assert.True(Shown("AdScreen"));
        Assert.False(Shown("Menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("adShowCount"));

        // PlayNow opens one of two store pages, and Cross goes to the menu.
        Run("tap PlayNow");
        Assert.Contains(Application.openedURL, new[] { "market://details?id=com.example.promoted.first", "market://details?id=com.example.promoted.second" });
        Run("tap Cross");
        Assert.False(Shown("AdScreen"));
        Assert.True(Shown("Menu"));

        // Again reloads within 0.7 s; the stored count of 1 keeps the second death on the menu.
        Run("tap Again", "wait 0.7");
        Begin(1);
        Die();
        Assert.False(Shown("AdScreen"));
        Assert.True(Shown("Menu"));
    }

    [Fact]
    public void TheSoundButtonFlipsTheSettingAndItsIconAndMutesLaterStars()
    {
        // Offline, so the Sound button is on the menu at death.
        Run("offline");
        Begin(1);
        FlyUntil(() => Active("Shuriken").Any(), 1f);
        Assert.Equal(1f, Active("Shuriken").Single().GetComponent<AudioSource>().volume);
        Die();

        // Tapping stores SoundAction 0 and shows SoundOff; stars in the next run start at volume
        // 0, and a second tap restores 1 and SoundOn.
        Run("tap Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundAction"));
        Assert.Equal("SoundOff", GameScene.buttons["Sound"].shown.GetComponent<UnityEngine.UI.Image>().sprite.name);

        Run("tap Again", "wait 0.7");
        Begin(1);
        FlyUntil(() => Active("Shuriken").Any(), 1f);
        Assert.Equal(0f, Active("Shuriken").Single().GetComponent<AudioSource>().volume);
        Die();
        Run("tap Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundAction"));
        Assert.Equal("SoundOn", GameScene.buttons["Sound"].shown.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TheRateButtonOpensTheStorePageOnlyOnline()
    {
        // A stored adShowCount of 1, read by the restart, keeps the ad screen away so Rate is on
        // the menu.
        PlayerPrefs.SetInt("adShowCount", 1);
        Restart(1);
        Begin(1);
        Die();

        // Offline, Rate opens nothing; online, it opens the store page and not a promoted game.
        Run("offline", "tap Rate");
        Assert.Null(Application.openedURL);
        Run("online", "tap Rate");
        Assert.StartsWith("market://details?id=", Application.openedURL);
        Assert.DoesNotContain("promoted", Application.openedURL);
    }

    [Fact]
    public void PlayingAgainReloadsTheSceneAndKeepsTheBestScore()
    {
        Run("offline");
        Begin(1);
        UIControl.MyInstance.FuncAddScore(4);
        Die();
        GameObject firstPlayer = Player;

        // The menu hides at once, but the old player survives 0.5 s and is gone by 0.65 s, so the
        // reload falls in between; the score resets, while TopScore stays because stored settings
        // last the whole process.
        Run("tap Again", "wait 0.5");
        Assert.False(Shown("Menu"));
        Assert.Same(firstPlayer, Player);
        Run("wait 0.15");
        Assert.True(firstPlayer == null);
        Assert.True(Shown("TapText"));
        Assert.Equal(0, Score);
        Assert.Equal(4, PlayerPrefs.GetInt("TopScore"));

        Begin(1);
        Die();
        GameObject secondPlayer = Player;
        // Z after a death also reloads within 0.7 s.
        Run("down Z", "wait 0.7");
        Assert.True(secondPlayer == null);
        Assert.True(Shown("TapText"));
    }

    [Fact]
    public void APausesAndSResumes()
    {
        Begin(1);
        // A sets the time scale to 0, so the position stays the same, compared through its printed
        // form.
        Run("down A", "wait 0.5");
        Vector3 paused = PlayerAt;
        Run("wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(paused.ToString(), PlayerAt.ToString());

        // S sets the time scale back to 1, and the player moves on.
        Run("down S", "wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerAt.x > paused.x);
    }

    [Fact]
    public void TwoEscapeReleasesWithinAThirdOfASecondQuitAndOneDoesNot()
    {
        // Sleep is switched off from the scene's start.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // One Escape release alone does not quit, even after 0.5 s; a second release 0.2 s after
        // the first does.
        Run("up Escape", "wait 0.5");
        Assert.False(Application.quitRequested);
        Run("up Escape", "wait 0.2", "up Escape", "wait 0.05");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void HalfTheTimeTilesShareOneRandomSpriteAndAPassedTileJumpsAhead()
    {
        // The two tiles' sprite names are collected over seeds 1 to 8; both a mixed pair and a
        // matching pair must turn up.
        var looks = new HashSet<string>();
        for (int seed = 1; seed <= 8; seed++)
        {
            Restart(seed);
            looks.Add(string.Join(" ", GameScene.tiles.Select(tile => tile.GetComponent<SpriteRenderer>().sprite.name)));
        }
        Assert.Contains("BackGround01 BackGround02", looks);
        Assert.Contains(looks, look => look == "BackGround01 BackGround01" || look == "BackGround02 BackGround02");

        Restart(1);
        Begin(28);
        // Flies until the first tile, which starts at or left of 0, jumps ahead; it must land at
        // 22.4, to three decimal places.
        FlyUntil(() => GameScene.tiles[0].transform.position.x > 0f, 5f);
        Assert.Equal(22.4f, GameScene.tiles[0].transform.position.x, 3);
        Assert.True(GameObject.FindGameObjectWithTag("MainCamera").transform.position.x - 8.9f > 5.6f);
    }
}
