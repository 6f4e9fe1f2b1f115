using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// The manager is looked up again on every use. After a reload, an earlier reference belongs to
    /// the old scene, which is why the level 5 part below reads Manager rather than gm.
    /// </summary>
    static GameManager Manager { get { return Play.Find("UI Root").GetComponent<GameManager>(); } }

    static string HitAll(int enemies, params string[] more)
    {
        // Each enemy gets "hit EnemyN 100", followed by the extra commands, all in one Run so
        // their output comes back together. For example, HitAll(2, "wait 2.9") runs "hit Enemy1
        // 100", "hit Enemy2 100" and "wait 2.9".
        return Play.Run(Enumerable.Range(1, enemies).Select(e => "hit Enemy" + e + " 100").Concat(more).ToArray());
    }

    [Fact]
    public void SkipOrFifteenSecondsStartPlay()
    {
        Play.Load("BattleField", level: 2);
        var gm = Manager;
        // The briefing voice is still off after 0.2 s and on by 0.4 s. These checks pin its start
        // to that window.
        Play.Run("wait 0.2");
        Assert.False(gm.briefingLabel[1].GetComponent<AudioSource>().enabled);
        Play.Run("wait 0.2");
        Assert.True(gm.briefingLabel[1].GetComponent<AudioSource>().enabled);
        Play.Run("click disableSound");
        Assert.False(gm.briefingLabel[1].GetComponent<AudioSource>().enabled);
        Assert.Null(Play.Find("Controller"));
        // Before play starts, there is no Controller and the clock still shows the full 01:30.
        Assert.Equal("01:30", gm.timelabel.text);

        Play.Run("click Skip", "wait 1.1");
        Assert.True(GlobalInfo.isstart);
        Assert.NotNull(Play.Find("Controller"));
        Assert.True(gm.smallMyship.GetComponent<RadarSystem>().enabled);
        // The labels in this class match 90 seconds minus the time since Skip, rounded down. Here
        // 90 − 1.1 = 88.9 shows 01:28.
        Assert.Equal("01:28", gm.timelabel.text);

        // Without Skip, play starts on its own somewhere between 14.9 and 15.1 s. At level 5 the
        // radar sits on the big ship.
        Play.Load("BattleField", level: 5);
        Play.Run("wait 14.9");
        Assert.False(GlobalInfo.isstart);
        Play.Run("wait 0.2");
        Assert.True(GlobalInfo.isstart);
        Assert.True(Manager.bigMyship.GetComponent<RadarSystem>().enabled);
        Assert.Contains("texture blip", Play.Run("show"));
    }

    [Fact]
    public void ShotWaitsForItsCooldownAndTheVolleyEndsTheTutorial()
    {
        // With guide 0 the tutorial is not done. Battle has already waited 1.3 s and clicked Skip.
        Play.Battle(1, guide: 0);
        // Two clicks in a row give one shell, one effect and one muzzle flash under the turret,
        // because the second click falls inside the cooldown. Play.Count counts only root objects
        // with that exact name.
        Play.Run("click TankShoot", "click TankShoot", "wait 0.05");
        Assert.Equal(1, Play.Count("TankShell(Clone)"));
        Assert.Equal(1, Play.Count("ShellEffect(Clone)"));
        Assert.NotNull(Play.Find("SmallShip/Turret/Flash(Clone)"));
        Play.Run("wait 1", "click TankShoot", "wait 0.05");
        Assert.Equal(1, Play.Count("TankShell(Clone)"));

        // After the cooldown, a volley puts 3 shells out within 0.4 s and 4 within 0.8 s. It also
        // records the tutorial as finished by setting Guide to 1.
        Play.Run("wait 1.5", "click MultiTankShoot", "wait 0.4");
        Assert.Equal(3, Play.Count("TankShell(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Guide"));
        Play.Run("wait 0.4");
        Assert.Equal(4, Play.Count("TankShell(Clone)"));

        // At level 3 the same volley reaches 5 shells within 0.8 s.
        Play.Battle(3);
        Play.Run("wait 1.5", "click MultiTankShoot", "wait 0.8");
        Assert.Equal(5, Play.Count("TankShell(Clone)"));
    }

    [Fact]
    public void SliderZoomsAndCameraMountsOnTheShip()
    {
        Play.Battle(1);
        Play.Run("slide 0.5", "wait 0.05");
        // Slider value 0.5 gives a field of view of 35, compared to three decimals.
        Assert.Equal(35f, Camera.main.fieldOfView, 3);

        var cameraParent = Play.Find("SmallShip/CameraParent").transform;
        // Mounting the camera parents it to the ship's CameraParent at local height 0.15 and stops
        // SmoothFollow. A second click undoes both.
        Play.Run("click CameraTrans", "wait 0.05");
        Assert.Same(cameraParent, Camera.main.transform.parent);
        Assert.Equal(0.15f, Camera.main.transform.localPosition.y, 3);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
        // Holding the left arrow for one second turns the mount 10 degrees away from world
        // forward, compared to whole degrees.
        Play.Run("click OnPressLeftArrow", "wait 1", "click OnReleaseLeftArrow", "wait 1");
        Assert.Equal(10f, Vector3.Angle(cameraParent.forward, new Vector3(0, 0, 1)), 0);
        Play.Run("click CameraTrans");
        Assert.Null(Camera.main.transform.parent);
        Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
    }

    [Fact]
    public void ShipMovesTurnsAimsAndSmokes()
    {
        Play.Battle(1);
        var ship = Play.Find("SmallShip").transform;
        // One second of full forward and turn input moves the ship between 0.5 and 0.61 along z.
        // It also turns the ship by 0.13 radians, about 7.45 degrees.
        Play.Run("axis Vertical 1", "axis Horizontal 1", "wait 1");
        Assert.InRange(ship.position.z, 0.5f, 0.61f);
        Assert.Equal(0.13f * Mathf.Rad2Deg, Vector3.Angle(ship.forward, new Vector3(0, 0, 1)), 0);

        // The single "texture jo_1" line is kept. With the mouse at 640,360 it still appears
        // unchanged, while moving the mouse to 0,0 changes it.
        var before = Play.Run("show").Split('\n').Single(l => l.StartsWith("texture jo_1"));
        Play.Run("mouse 640 360", "axis Mouse X 1", "wait 0.1");
        Assert.Contains(before, Play.Run("show"));
        Play.Run("mouse 0 0", "wait 0.1");
        Assert.DoesNotContain(before, Play.Run("show"));

        Assert.Null(Play.Find("SmallShip/Smoke1"));
        // A hit of 0.6 on the player's ship adds Smoke1 under it.
        Play.Run("hit SmallShip 0.6", "wait 0.05");
        Assert.NotNull(Play.Find("SmallShip/Smoke1"));

        Play.Battle(1);
        ship = Play.Find("SmallShip").transform;
        Play.Run("wait 2");
        float gravity = Physics.gravity.y;
        // Turning the ship to face backwards leaves gravity's y unchanged to two decimals.
        ship.rotation = Quaternion.Euler(0, 180, 0);
        Play.Run("wait 0.05");
        Assert.Equal(gravity, Physics.gravity.y, 2);
    }

    [Fact]
    public void EnemiesFollowTheirWaypointsAndFireBackOnceShotAt()
    {
        Play.Battle(1);
        var enemy = Play.Find("Enemy1").transform;
        var start = enemy.position;
        // After 9 s the enemy faces mostly along +x and has moved more than 2 units. It fires
        // nothing until the player shoots.
        Play.Run("wait 9");
        Assert.True(enemy.forward.x > 0.9f);
        Assert.True(Vector3.Distance(start, enemy.position) > 2);
        Assert.Equal(0, Play.Count("EnemyShell(Clone)"));
        // One shot draws return fire: two shells and two flames within 8.1 s.
        Play.Run("click TankShoot", "wait 8.1");
        Assert.Equal(2, Play.Count("EnemyShell(Clone)"));
        Assert.Equal(2, Play.Count("EnemyFlame(Clone)"));
    }

    [Fact]
    public void DamageSmokesThenSinksAndRemovesTheEnemy()
    {
        Play.Battle(1);
        // At 60 damage the enemy smokes, but GameManager.childcount still counts both enemies.
        Play.Run("hit Enemy1 60");
        Assert.NotNull(Play.Find("Mission1/Enemy1/Smoke1"));
        Assert.Equal(2, GameManager.childcount);
        // The next three hits drop the count to 1 and start the sink below −0.3. The enemy is gone
        // 2.1 s later.
        Play.Run("hit Enemy1 40", "hit Enemy1 40", "wait 1", "hit Enemy1 40");
        Assert.Equal(1, GameManager.childcount);
        Assert.True(Play.Find("Enemy1").transform.position.y < -0.3f);
        Play.Run("wait 2.1");
        Assert.Null(Play.Find("Enemy1"));
    }

    [Fact]
    public void HealthBarsShrinkAndTurnRed()
    {
        Play.Battle(1);
        // At level 1, 50 damage scales the bar to 1.25 and leaves it white, and 5 more turn it
        // red. At level 3 the same 50 gives 0.15, and 1 more turns it red.
        Play.Run("hit Enemy1 50", "wait 0.05");
        var bar = Play.Find("Mission1/Enemy1/HealthBar");
        Assert.Equal(1.25f, bar.transform.localScale.x, 3);
        Assert.Equal(Color.white, bar.GetComponent<Renderer>().material.color);
        Play.Run("hit Enemy1 5", "wait 0.05");
        Assert.Equal(Color.red, bar.GetComponent<Renderer>().material.color);

        Play.Battle(3);
        Play.Run("hit Enemy1 50", "wait 0.05");
        bar = Play.Find("Mission3/Enemy1/HealthBar");
        Assert.Equal(0.15f, bar.transform.localScale.x, 3);
        Assert.Equal(Color.white, bar.GetComponent<Renderer>().material.color);
        Play.Run("hit Enemy1 1", "wait 0.05");
        Assert.Equal(Color.red, bar.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void ShowDrawsEachWaypoint()
    {
        Play.Battle(1);
        var output = Play.Run("show");
        // "show" lists six blue waypoint spheres of radius 1, one of them at −10,0,150.
        Assert.Equal(6, output.Split('\n').Count(l => l.StartsWith("sphere blue at ") && l.EndsWith(" r 1")));
        Assert.Equal(1, Play.Lines(output, "sphere blue at -10,0,150 r 1"));
    }

    [Fact]
    public void WinOpensTheNextMissionAndSavesProgress()
    {
        Play.Battle(1);
        // Sinking both enemies opens the win panel between 2.9 and 3.1 s. It also advances the
        // level to 2, saves progress 1, and requests the "success" interstitial once.
        var output = HitAll(2, "wait 2.9");
        Assert.False(Manager.missionCom.activeSelf);
        output += Play.Run("wait 0.2");
        Assert.True(Manager.missionCom.activeSelf);
        Assert.Equal(2, GlobalInfo.levelnumber);
        Assert.Equal(1, PlayerPrefs.GetInt("WarShipMissile"));
        Assert.Equal(1, Play.Lines(output, "ad: interstitial success"));
        Play.Run("click NextLevel", "wait 0.05");
        Assert.NotNull(Play.Find("Mission2"));

        Play.Battle(2);
        // Replay after a win stays on the same level.
        HitAll(2, "wait 3.2", "click Replay", "wait 0.05");
        Assert.Equal(2, GlobalInfo.levelnumber);
        Assert.NotNull(Play.Find("Mission2"));

        // Winning the last level, 5, shows the complete panel instead and leaves the level number
        // at 5.
        Play.Battle(5);
        HitAll(4, "wait 3.2");
        Assert.True(Manager.complete.activeSelf);
        Assert.False(Manager.missionCom.activeSelf);
        Assert.Equal(5, GlobalInfo.levelnumber);
        Assert.Equal(5, PlayerPrefs.GetInt("WarShipMissile"));
        Play.Run("click Replay", "wait 0.05");
        Assert.NotNull(Play.Find("Mission5"));
    }

    [Fact]
    public void SavedProgressNeverGoesDown()
    {
        // Progress is saved as 3 before level 1 is won. The win does not lower it to 1.
        Play.Load("BattleField", 1, 3, 1);
        Play.Run("wait 1.3", "click Skip");
        HitAll(2, "wait 3.2");
        Assert.Equal(3, PlayerPrefs.GetInt("WarShipMissile"));
    }

    [Fact]
    public void WinBeatsLossOnTheSameFrame()
    {
        Play.Battle(1);
        // The enemies and the player's ship are all hit before any wait, so the win and the loss
        // fall on the same frame.
        HitAll(2, "hit SmallShip 1", "wait 4");
        Assert.True(Manager.missionCom.activeSelf);
        Assert.False(Manager.missionFail.activeSelf);
    }

    [Fact]
    public void LossSlowsTheGameToAStopOnceAndSinksTheShip()
    {
        Play.Battle(1);
        // After a loss the game slows: timeScale is between 0.1 and 0.9 at 1 s and reaches 0
        // within 11 s. Then the fail panel shows, the ship sinks, and one "failed" interstitial is
        // requested.
        var output = Play.Run("hit SmallShip 1", "wait 1");
        Assert.InRange(Time.timeScale, 0.1f, 0.9f);
        Assert.False(Manager.missionFail.activeSelf);
        output += Play.Run("wait 10");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Manager.missionFail.activeSelf);
        Assert.True(Manager.smallMyship.GetComponent<DestroyShip>().enabled);
        Assert.True(Manager.smallMyship.transform.position.y < 0);
        Assert.Equal(1, Play.Lines(output, "ad: interstitial failed"));

        Play.Battle(1, guide: 0);
        // With the tutorial unfinished, a loss requests no interstitial.
        Assert.DoesNotContain("ad: interstitial", Play.Run("hit SmallShip 1", "wait 4"));
    }

    [Fact]
    public void TimerRunsOutIntoTheFailPanel()
    {
        Play.Battle(1);
        var gm = Manager;
        // 90 − 29.5 = 60.5 shows 01:00. 90 − 80.5 = 9.5 shows 00:09. By 89.6 s the clock shows
        // 00:00, and within 4 more seconds the fail panel is up.
        Play.Run("wait 29.5");
        Assert.Equal("01:00", gm.timelabel.text);
        Play.Run("wait 51");
        Assert.Equal("00:09", gm.timelabel.text);
        var output = Play.Run("wait 9.1");
        Assert.Equal("00:00", gm.timelabel.text);
        output += Play.Run("wait 4");
        Assert.True(gm.missionFail.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Play.Lines(output, "ad: interstitial failed"));
    }

    [Fact]
    public void PauseResumeAndReturnHome()
    {
        Play.Battle(1);
        var gm = Manager;
        // Pausing requests an interstitial, swaps the panels, stops time and the radar. Resume
        // restores all of them.
        Assert.Contains("ad: interstitial pause", Play.Run("click Pause"));
        Assert.True(gm.pauseMenu.activeSelf && !gm.ingame.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(gm.smallMyship.GetComponent<RadarSystem>().enabled);
        Play.Run("click Resume");
        Assert.True(gm.ingame.activeSelf && !gm.pauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gm.smallMyship.GetComponent<RadarSystem>().enabled);
        // Returning home loads MainMenu with timeScale back at 1.
        Play.Run("click Pause", "click returnHome", "wait 0.05");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1f, Time.timeScale);
    }
}
