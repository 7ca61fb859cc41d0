/*
 * Checks two stage 0 behaviours through the Game harness: the windmill blades stay still until the
 * runner comes within 3 units of the mill, and the boulder ignores a tilt that was already held
 * when the stage loaded but rolls once the tilt goes further forward.
 */
using UnityEngine;
using Xunit;

public class StageSlipTests
{
    [Fact]
    public void TheWindmillTurnsOnlyWhileTheRunnerCrossesIt()
    {
        var game = new Game();
        game.Play(0);
        var blades = Game.Find("aspas").transform;
        var mill = Game.Find("Molino").transform.position;
        var runner = Game.Find("indiana3").transform;
        Assert.True(game.Until(() => Vector3.Distance(runner.position, mill) < 3, 60));
        // On the frame the runner arrives the blades have not turned yet, and a tenth of a second
        // later they have.
        Assert.Equal(0, blades.localEulerAngles.y);
        game.Do("wait 0.1");
        Assert.True(blades.localEulerAngles.y > 0);
        Assert.Equal(4, runner.GetComponent<Desplazar>().moveSpeed);
    }

    [Fact]
    public void TheTiltHeldSinceTheStageLoadedLeavesTheBoulderStillAndForwardTiltRollsIt()
    {
        var game = new Game();
        game.Do("tilt 0 0.3");
        game.Play(0);
        var boulder = Game.Find("bola").transform;
        game.Do("wait 2");
        Assert.Equal(Vector3.zero, boulder.position);
        game.Do("tilt 0 0.5", "wait 0.5");
        // Raising the tilt from 0.3 to 0.5 moves the boulder past z = -1 within half a second.
        Assert.True(boulder.position.z < -1);
    }
}
