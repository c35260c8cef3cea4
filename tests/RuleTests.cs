/*
 * Checks the edges of the rules with exact inputs: the score bands behind star speed and interval,
 * the star timer under an unchanged interval, the border's handling of renamed objects, refilling
 * an empty pool, the best score, ad conditions, the Escape window, the bonus duration and a bullet
 * returned twice. Several tests store PlayerPrefs values before a Restart, so the fresh scene
 * reads them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void TheScoreStepsTheStarSpeedAndIntervalAtTheirEdges()
    {
        // The interval is private and read by reflection. Scores add up to 10, 11, 20, 21, 30, 31,
        // 50, 51, 70, 71, 80 and 81, one on each side of each edge. The interval drops by 0.1
        // above 10, 20, 30, 50 and 70; the speed is 5.0 up to 20, 5.5 from 21 and 6.0 above 80.
        FieldInfo interval = typeof(EnemyControl).GetField("shurikenRepetedTime", BindingFlags.NonPublic | BindingFlags.Instance);
        (int add, float speed, float every)[] steps =
        {
            (10, 5.0f, 1.0f), (1, 5.0f, 0.9f), (9, 5.0f, 0.9f), (1, 5.5f, 0.8f), (9, 5.5f, 0.8f), (1, 5.5f, 0.7f),
            (19, 5.5f, 0.7f), (1, 5.5f, 0.6f), (19, 5.5f, 0.6f), (1, 5.5f, 0.5f), (9, 5.5f, 0.5f), (1, 6.0f, 0.5f),
        };
        foreach ((int add, float speed, float every) in steps)
        {
            UIControl.MyInstance.FuncAddScore(add);
            Assert.Equal(speed, UIControl.MyInstance.shurikenMoveSpeed);
            Assert.Equal(every, (float)interval.GetValue(EnemyControl.MyInstance));
        }
    }

    [Fact]
    public void TheSameIntervalAgainLeavesTheStarTimerRunning()
    {
        // At 31 the interval is 0.7 s, and each +1 up to 37 keeps it there; if setting the same
        // value restarted the timer every 0.5 s, no star would spawn in these 3 s.
        Begin(18);
        UIControl.MyInstance.FuncAddScore(31);
        int spawned = 0;
        for (int half = 0; half < 6; half++)
        {
            spawned += Appearing("Shuriken", 0.5f).Count;
            UIControl.MyInstance.FuncAddScore(1);
        }
        Assert.True(spawned >= 3);
    }

    [Fact]
    public void TheBorderLeavesAStrangeStarSendsAStrangeSawToTheLastPoolAndHidesAMissedBonus()
    {
        Begin(18);
        FlyUntil(() => Active("Shuriken").Any(), 1f);
        GameObject star = Active("Shuriken").Single();
        var pool = Pool(star.name);
        int pooled = pool.Count;
        // A renamed star matches no pool, so the border leaves it active and the pool as it was; a
        // renamed saw is still hidden and lands in the Saw04 pool.
        star.name = "stranger";
        Drop(star, LeftBorder);
        Assert.True(star.activeSelf);
        Assert.Equal(pooled, pool.Count);

        GameObject saw = Pool("Saw01").Pop();
        saw.name = "stranger";
        saw.SetActive(true);
        Drop(saw, LeftBorder);
        Assert.False(saw.activeSelf);
        Assert.Contains(saw, Pool("Saw04"));

        GameScene.bonus.SetActive(true);
        Drop(GameScene.bonus, LeftBorder);
        Assert.False(GameScene.bonus.activeSelf);
    }

    [Fact]
    public void AnEmptyStarPoolIsFilledBeforeAStarIsTakenFromIt()
    {
        // The shuriken06 pool starts empty; once the score reaches 71 it is filled, leaving 4 in
        // the pool with one shuriken06 in play.
        Assert.Empty(Pool("shuriken06"));
        Begin(18);
        UIControl.MyInstance.FuncAddScore(71);
        FlyUntil(() => Pool("shuriken06").Count > 0, 8f);
        Assert.Equal(4, Pool("shuriken06").Count);
        Assert.Contains(Active("Shuriken"), star => star.name == "shuriken06");
    }

    [Fact]
    public void ALowerScoreLeavesTheBestScore()
    {
        // A stored best of 5 and an ad already counted, both read by the restart, so a run of 3
        // leaves 5 and the menu shows both scores.
        PlayerPrefs.SetInt("TopScore", 5);
        PlayerPrefs.SetInt("adShowCount", 1);
        Restart(1);
        Begin(1);
        UIControl.MyInstance.FuncAddScore(3);
        Die();
        Assert.Equal(5, PlayerPrefs.GetInt("TopScore"));
        Assert.Equal("Your Score: 3", UIControl.MyInstance.currentScoreText.text);
        Assert.Equal("Top Score: 5", UIControl.MyInstance.topScoreText.text);
    }

    [Fact]
    public void NoAdOnceOneWasShownAndNoneOffline()
    {
        // Offline the ad is refused; online with one already counted it is refused too, and
        // FuncShowAd opens nothing.
        Run("offline");
        Assert.False(MyAdControl.MyInstance.FuncGetAdStatus());
        MyAdControl.MyInstance.FuncShowAd();
        Assert.Null(Application.openedURL);

        PlayerPrefs.SetInt("adShowCount", 1);
        Restart(1);
        Run("online");
        Assert.False(MyAdControl.MyInstance.FuncGetAdStatus());
        MyAdControl.MyInstance.FuncShowAd();
        Assert.Null(Application.openedURL);
    }

    [Fact]
    public void TwoEscapeReleasesMoreThanAThirdOfASecondApartDoNotQuit()
    {
        // Releases 0.4 s apart fall outside the third of a second.
        Run("up Escape", "wait 0.4", "up Escape", "wait 0.5");
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void TheBonusGunsStopSixSecondsAfterThePickup()
    {
        // Counting from the drop, a window from about 5.04 to 5.94 s still shows doubled fire and
        // one from 6.14 to 7.04 s shows single fire, so the bonus guns stop in between.
        Begin(7);
        Fly(1.5f);
        GameScene.bonus.SetActive(true);
        Drop(GameScene.bonus, PlayerAt);
        Fly(5f);
        Assert.InRange(Appearing("Bullet", 0.9f).Count, 30, 40);
        Fly(0.2f);
        Assert.InRange(Appearing("Bullet", 0.9f).Count, 15, 20);
    }

    [Fact]
    public void ABulletReturnedByAHitIsNotPooledAgainByItsTimer()
    {
        Begin(18);
        Fly(1f);
        // The bullet still flies after the death; the saw returns it early, and 1.2 s later its
        // own timer has passed, yet the stack must hold it only once.
        Die();
        GameObject bullet = Active("Bullet").First();
        GameObject saw = Pool("Saw01").Peek();
        saw.SetActive(true);
        Drop(saw, bullet.transform.position);
        Assert.False(bullet.activeSelf);
        Run("wait 1.2");
        Assert.Single(BulletControl.MyInstance.BulletStack, pooled => pooled == bullet);
    }
}
