/*
 * Plays levels through TestGame's script, where draw turns screen points into a line, touch and
 * hit make named objects meet and click presses panel buttons. The tests then check car movement,
 * the level-end panel, the events logged and how each level item reacts to the line, the car or a
 * car part. Most tests also press Restart and check that the item's position, physics flags and
 * speed return to their starting values, with the car back at CarStart. Every test boots afresh,
 * and GoToLevel picks the level holding the items under test.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// The car's place before a line is drawn; one-point strokes and every kind of restart must
    /// leave or return it here.
    /// </summary>
    static Vector3 CarStart = new Vector3(0, 1, 0);

    [Fact]
    public void DrawingSetsTheCarOffAndReachingTheEndWins()
    {
        TestGame.Boot();
        // 375,667 is the centre of the default 750 by 1334 screen, and the first line point is
        // expected at world (5,3,0). The 5-second wait lets the clip run long enough for the share
        // button to show at the win, as ClipsRecordStopAndShare shows a win right after boot does
        // not.
        TestGame.Run("wait 5\ndraw 375,667 475,667 575,667\nwait 1");
        Assert.Equal(new Vector3(5, 3, 0), Find("LinePoint").transform.position);
        Assert.True(Find("Car").transform.position.x > 1);
        // Reaching End finishes level 1, logs level_win_1 and opens the end panel with its win
        // part shown and its fail part hidden.
        TestGame.Run("touch Car End\nwait 1.5");
        Assert.True(TestGame.Player.GetGLData(1).IsFinish);
        Assert.True(TestGame.Sent("level_win_1"));
        UIPanelLevelEnd end = TestGame.UI<UIPanelLevelEnd>("UIPanelLevelEnd");
        Assert.True(end.gameObject.activeSelf);
        Assert.True(end.objWin.activeSelf);
        Assert.False(end.objFail.activeSelf);
        Assert.True(TestGame.UI<UIPanelShare>(UIPanelShare.UIName).objShare.activeSelf);
    }

    [Fact]
    public void ALineOfOnePointIsDroppedAndOnlyOneLineIsDrawnPerAttempt()
    {
        TestGame.Boot();
        // A one-point stroke makes no line and does not set the car off.
        TestGame.Run("draw 100,550\nwait 0.5");
        Assert.Null(Find("Line"));
        Assert.Equal(CarStart, Find("Car").transform.position);
        // After two strokes in one attempt the single Line object holds two children, and its
        // point is no longer kinematic, so physics moves it.
        TestGame.Run("draw 100,550 105,550 160,550\ndraw 100,600 200,600 300,600");
        Assert.Equal(2, Find("Line").transform.childCount);
        Assert.False(Find("LinePoint").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void DyingFailsOnceAndRetryOrNoRetryFollows()
    {
        TestGame.Boot();
        // Touching Spike and then End in one run logs exactly one level_die_1 and no win: once the
        // car dies, reaching End no longer counts.
        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.5\ntouch Car Spike\ntouch Car End\nwait 1.5");
        Assert.Single(TestGame.Log.FindAll(line => line.StartsWith("UMEvent level_die_1 ")));
        Assert.False(TestGame.Sent("level_win_1"));
        UIPanelLevelEnd end = TestGame.UI<UIPanelLevelEnd>("UIPanelLevelEnd");
        Assert.True(end.objFail.activeSelf);
        Assert.False(end.objWin.activeSelf);

        // After a reward-ad load error the first Retry does nothing, leaving the panel and line in
        // place; ServiceTests shows one error keeps the ad unready for about 2 seconds, so after
        // waiting 2 the same Retry restarts the level.
        AdUtils.OnLoadRewardAdError();
        TestGame.Run("click UIPanelLevelEnd Retry\nwait 0.2");
        Assert.True(end.gameObject.activeSelf);
        Assert.NotNull(Find("Line"));
        TestGame.Run("wait 2\nclick UIPanelLevelEnd Retry\nwait 0.2");
        Assert.False(end.gameObject.activeSelf);
        Assert.Null(Find("Line"));
        Assert.Equal(CarStart, Find("Car").transform.position);
        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.5");
        Assert.True(Find("Car").transform.position.x > 0);

        // Without a retry, the panel's timer fill is about half at 5 seconds and at 10 the game
        // moves on to level 2, leaving level 1 unfinished.
        TestGame.Run("touch Car Spike\nwait 5");
        Assert.InRange(end.imageTimeCount.fillAmount, 0.4f, 0.6f);
        Assert.Equal(1, TestGame.Levels.currentId);
        TestGame.Run("wait 5");
        Assert.Equal(2, TestGame.Levels.currentId);
        Assert.False(TestGame.Player.GetGLData(1).IsFinish);
    }

    [Fact]
    public void RestartFromThePanelOrFromTheLineTouchingABombOrACat()
    {
        TestGame.Boot();
        // Restart from the panel clears the line, returns the car and logs level_restart_2.
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1\ndraw 100,550 200,550 300,550\nwait 0.5\nclick UIPanelMain Restart");
        Assert.Null(Find("Line"));
        Assert.Equal(CarStart, Find("Car").transform.position);
        Assert.True(TestGame.Sent("level_restart_2"));

        // Each contact listed here, the line point meeting a bomb or cat or the cat meeting a
        // portal, restarts the level after a delay: the line still exists 0.3 seconds after the
        // hit and is gone by 0.6.
        foreach (string contact in new[] { "LinePoint Bomb", "LinePoint Cat", "Cat Portal" })
        {
            TestGame.Run("draw 100,550 200,550 300,550\nwait 0.2\nhit " + contact + "\nwait 0.3");
            Assert.NotNull(Find("Line"));
            TestGame.Run("wait 0.3");
            Assert.Null(Find("Line"));
            Assert.Equal(CarStart, Find("Car").transform.position);
        }
        // The car itself hitting a bomb is a death, not a restart.
        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.2\nhit Car Bomb\nwait 1.5");
        Assert.True(TestGame.Sent("level_die_2"));
    }

    [Fact]
    public void TrapWaterAndSpeedItems()
    {
        TestGame.Boot();
        // The spike starts kinematic and is falling after a second; it is then moved to (9,9,0) so
        // it cannot stop this run.
        Rigidbody spike = Find("Spike").GetComponent<Rigidbody>();
        TestGame.Run("wait 1");
        Assert.False(spike.isKinematic);
        spike.transform.position = new Vector3(9, 9, 0);
        TestGame.Run("draw 100,550 200,550 300,550\ntouch Car Water");
        Rigidbody car = Find("Car").GetComponent<Rigidbody>();
        // Touching water sets the car's upward speed to 2, checked to three decimal places.
        Assert.Equal(2, car.velocity.y, 3);
        // The speed item doubles the car's speed from 3 to 6, whether a car part or the car
        // touches it.
        TestGame.Run("touch CarPart Speed");
        Assert.Equal(6, Find("Car").GetComponent<CarItem>().speed);
        TestGame.Run("click UIPanelMain Restart");
        // Restart returns the spike to (5,0,0) and makes it kinematic again, and it falls again a
        // second after the next speed touch.
        Assert.Equal(new Vector3(5, 0, 0), spike.transform.position);
        Assert.Equal(3, Find("Car").GetComponent<CarItem>().speed);
        Assert.True(spike.isKinematic);
        TestGame.Run("touch Car Speed\nwait 1");
        Assert.Equal(6, Find("Car").GetComponent<CarItem>().speed);
        Assert.False(spike.isKinematic);

        // Two deaths by spike, one from a car part touching it and one from the car hitting it,
        // must log two level_die_1 events.
        TestGame.Run("draw 100,550 200,550 300,550\ntouch CarPart Spike\nwait 1.5\nclick UIPanelLevelEnd Retry\nwait 0.2");
        TestGame.Run("draw 100,550 200,550 300,550\nhit Car Spike\nwait 1.5");
        Assert.Equal(2, TestGame.Log.FindAll(line => line.StartsWith("UMEvent level_die_1 ")).Count);
    }

    [Fact]
    public void ShuttleAndButtonItems()
    {
        TestGame.Boot();
        // Entering the portal moves the car onto PortalExit with its rightward speed kept.
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1\ndraw 100,550 200,550 300,550\nwait 0.2\ntouch Car Portal");
        Assert.Equal(Find("PortalExit").transform.position, Find("Car").transform.position);
        Assert.True(Find("Car").GetComponent<Rigidbody>().velocity.x > 0);

        Transform door = Find("Door").transform;
        // The button raises the door from y 1 to 4; once pressed, a later press by a car part
        // leaves a lowered door alone until Restart puts it back at y 1 and the button works
        // again.
        TestGame.Run("touch Car Button");
        Assert.Equal(new Vector3(8, 4, 0), door.position);
        door.position = new Vector3(8, 2, 0);
        TestGame.Run("touch CarPart Button");
        Assert.Equal(new Vector3(8, 2, 0), door.position);
        TestGame.Run("click UIPanelMain Restart");
        Assert.Equal(new Vector3(8, 1, 0), door.position);
        TestGame.Run("touch Car Button");
        Assert.Equal(new Vector3(8, 4, 0), door.position);
    }

    [Fact]
    public void BackwardShuttleReversesTheCar()
    {
        TestGame.Boot();
        // On level 6 the backward portal turns the car to face minus x, and it ends left of x 1.
        TestGame.Run("click UIPanelMain GoToLevel 6\nwait 1\ndraw 100,550 200,550 300,550\nwait 0.2\ntouch Car BackPortal\nwait 0.2");
        Transform car = Find("Car").transform;
        Assert.True(car.forward.x < -0.99f);
        Assert.True(car.position.x < 1);
    }

    [Fact]
    public void DelayedCarStoneAndColliderSwitchItems()
    {
        TestGame.Boot();
        TestGame.Run("click UIPanelMain GoToLevel 3\nwait 1");
        Collider plank = Find("Plank").GetComponent<Collider>();
        Collider noDraw = Find("NoDraw").GetComponent<Collider>();
        // On level 3 the car waits after drawing: 0.8 seconds on it is still at its start, while
        // the plank has turned solid and the no-draw area a trigger; by 1.3 seconds it has moved.
        Assert.True(plank.isTrigger);
        Assert.False(noDraw.isTrigger);
        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.8");
        Assert.Equal(CarStart, Find("Car").transform.position);
        Assert.False(plank.isTrigger);
        Assert.True(noDraw.isTrigger);
        TestGame.Run("wait 0.5");
        Assert.True(Find("Car").transform.position.x > 0);

        // The stone is moved and freed so Restart must return it to (5,3,0), kinematic, and
        // restore both trigger flags.
        Transform stone = Find("Stone").transform;
        stone.position = new Vector3(1, 1, 0);
        stone.GetComponent<Rigidbody>().isKinematic = false;
        TestGame.Run("click UIPanelMain Restart");
        Assert.Equal(new Vector3(5, 3, 0), stone.position);
        Assert.True(stone.GetComponent<Rigidbody>().isKinematic);
        Assert.True(plank.isTrigger);
        Assert.False(noDraw.isTrigger);
    }

    [Fact]
    public void LineTriggersAndMovingTrap()
    {
        TestGame.Boot();
        // On level 4 drawing frees the lever arm and box and makes the lever and gate solid while
        // the car still waits; Restart reverses all of this and puts the arm and lever back at
        // (3,3,0) and (3,2,0).
        TestGame.Run("click UIPanelMain GoToLevel 4\nwait 1");
        Rigidbody lever = Find("LeverArm").GetComponent<Rigidbody>();
        Rigidbody box = Find("Box").GetComponent<Rigidbody>();
        Collider gate = Find("Gate").GetComponent<Collider>();
        Transform mover = Find("Mover").transform;
        Assert.True(mover.position.x > 4);
        Assert.True(box.isKinematic);
        Assert.True(gate.isTrigger);

        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.5");
        Assert.False(lever.isKinematic);
        Assert.False(Find("Lever").GetComponent<Collider>().isTrigger);
        Assert.False(box.isKinematic);
        Assert.False(gate.isTrigger);
        Assert.Equal(CarStart, Find("Car").transform.position);
        lever.transform.position = new Vector3(1, 1, 0);
        TestGame.Run("click UIPanelMain Restart\nwait 1");
        Assert.True(lever.isKinematic);
        Assert.Equal(new Vector3(3, 3, 0), lever.transform.position);
        Assert.Equal(new Vector3(3, 2, 0), Find("Lever").transform.position);
        Assert.True(Find("Lever").GetComponent<Collider>().isTrigger);
        Assert.Equal(CarStart, Find("Car").transform.position);
        TestGame.Run("draw 100,550 200,550 300,550\nwait 1.3");
        Assert.True(Find("Car").transform.position.x > 0);

        // The mover, which starts right of x 4, is moving left by now; Restart puts it back at
        // local (4,3,0) and one engine step later it moves right again. Touching it kills the car.
        TestGame.Run("wait 1");
        Assert.True(mover.GetComponent<Rigidbody>().velocity.x < 0);
        TestGame.Run("click UIPanelMain Restart");
        Assert.Equal(new Vector3(4, 3, 0), mover.localPosition);
        EngineLoop.Step();
        Assert.True(mover.GetComponent<Rigidbody>().velocity.x > 0);
        TestGame.Run("touch Car Mover\nwait 1.5");
        Assert.True(TestGame.Sent("level_die_4"));
    }
}
