/*
 * Starts a game from a save with a chosen level and checks what GameCtrl builds: the HUD goal
 * text, the optional gold progress bar, the five balls' start positions, layer, physics and
 * material, and that every hoop's cloth collides with exactly those balls. Hoop highlighting and
 * material changes are driven by calling RingCtrl and GameCtrl directly. A back-and-start cycle
 * checks that the court and level are rebuilt while the same pooled balls come back at rest.
 */
using System.Linq;
using proParkingTycoon;
using UnityEngine;
using Xunit;

/// <summary>The levels: a level with its court, five balls from the pool, its hoops and goal.</summary>
public class LevelTests : TestHost
{
    [Theory]
    [InlineData(1, "第1关\n累计进球：0/1", false)]
    [InlineData(2, "第2关\n顺序进球：0/2", false)]
    [InlineData(3, "第3关\n累计进入金球：0/1", true)]
    public void LevelSetsItsGoalFromItsHoops(int level, string hud, bool goldBar)
    {
        // The save is written before StartGame, so the chosen level is what gets loaded.
        Save(game: d => d.currentLv = level);
        StartGame(1);
        Click("startBtn");

        Assert.Equal(hud, Find("panel/TxtLevel").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(goldBar, Find("panel/JinDu") != null);
        // Only the first and last of the five ball positions are pinned.
        Assert.Equal(new Vector3(-1, 0.7f, -0.4f), GameCtrl.Instance.balls[0].transform.position);
        Assert.Equal(new Vector3(0.5f, 0.9f, 0.46f), GameCtrl.Instance.balls[4].transform.position);
        foreach (GameObject ball in GameCtrl.Instance.balls)
        {
            Assert.Equal(8, ball.layer);
            Assert.False(ball.GetComponent<Rigidbody>().isKinematic);
        }
        // All five balls share one material; level 3 always uses Ball_1, the others any one of
        // Ball_1 to Ball_3.
        string[] materials = GameCtrl.Instance.balls.Select(b => b.GetComponent<MeshRenderer>().material.name).Distinct().ToArray();
        Assert.Single(materials);
        if (level == 3) Assert.Equal("Ball_1", materials[0]);
        else Assert.Contains(materials[0], new[] { "Ball_1", "Ball_2", "Ball_3" });
        // Each hoop's cloth must list the balls' sphere colliders in the same order as
        // GameCtrl.balls.
        foreach (GameObject ring in GameObject.FindGameObjectsWithTag("ring"))
            Assert.Equal(GameCtrl.Instance.balls.Select(b => b.GetComponent<SphereCollider>()),
                ring.GetComponentInChildren<Cloth>().sphereColliders.Select(p => p.first));
    }

    [Fact]
    public void HoopHighlightFollowsTheOrderAndGoldChangesHoopsAndBalls()
    {
        Save(game: d => d.currentLv = 2);
        StartGame(1);
        RingCtrl first = Ring(1), second = Ring(2);
        // The hoop whose turn it is shows QiuKuang_2 with its arrows on; the other shows
        // QiuKuang_1 with arrows off.
        Assert.Equal(("QiuKuang_2", true), Look(first));
        Assert.Equal(("QiuKuang_1", false), Look(second));

        // Setting BallIndex to 1 and calling ChangeArrows on the first hoop passes the highlight
        // to the second.
        GameCtrl.Instance.BallIndex = 1;
        first.ChangeArrows();
        Assert.Equal(("QiuKuang_1", false), Look(first));
        Assert.Equal(("QiuKuang_2", true), Look(second));

        // true switches both the hoop and its first child's skinned mesh to JinShu; false restores
        // QiuKuang_1 and QiuKuang_3 and leaves the hinge joined to the parent's body.
        second.ChangeManterial(true);
        Assert.Equal("JinShu", second.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("JinShu", second.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.name);
        second.ChangeManterial(false);
        Assert.Equal("QiuKuang_1", second.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("QiuKuang_3", second.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.Equal(second.transform.parent.GetComponent<Rigidbody>(), second.GetComponent<HingeJoint>().connectedBody);

        GameCtrl.Instance.AllBallChangeGoldBall();
        Assert.All(GameCtrl.Instance.balls, b => Assert.Equal("Ball_4", b.GetComponent<MeshRenderer>().material.name));
    }

    [Fact]
    public void BackHomeAndStartAgainLoadsANewCourtAndLevelWithThePooledBalls()
    {
        Save();
        StartGame(1);
        GameObject court = GameCtrl.Instance.CourtObj, level = GameCtrl.Instance.LvObj;
        GameObject[] balls = GameCtrl.Instance.balls.ToArray();

        Click("startBtn");
        // A ball left moving before going home checks that the next start zeroes its velocity.
        balls[0].GetComponent<Rigidbody>().velocity = new Vector3(0, 3, 2);
        Click("backBtn");
        Wait(1);
        Click("startBtn");

        Assert.False(court);
        Assert.False(level);
        Assert.True(GameCtrl.Instance.CourtObj);
        Assert.True(GameCtrl.Instance.LvObj);
        // Ordering both by hash code compares them as sets: the same ball objects, in any order.
        Assert.Equal(balls.OrderBy(b => b.GetHashCode()), GameCtrl.Instance.balls.OrderBy(b => b.GetHashCode()));
        Assert.All(balls, b => Assert.Equal(Vector3.zero, b.GetComponent<Rigidbody>().velocity));
        // Only one hoop is tagged ring after the restart, so the old level's hoops are gone.
        Assert.Single(GameObject.FindGameObjectsWithTag("ring"));
    }

    /// <summary>
    /// Single throws if no hoop, or more than one, has that Index.
    /// </summary>
    static RingCtrl Ring(int index) => GameObject.FindGameObjectsWithTag("ring").Select(r => r.GetComponent<RingCtrl>()).Single(r => r.Index == index);

    static (string, bool) Look(RingCtrl ring) => (ring.GetComponent<MeshRenderer>().material.name, ring.Arrows.activeSelf);
}
