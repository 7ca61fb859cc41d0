/*
 * Plays stages through the Game helper. Until steps the game until a condition holds or the
 * seconds run out, and it returns whether the condition held. Outcomes are read from
 * interfaz.finpartida, which these tests expect to be 0 while a stage is playing, 1 when the
 * runner gets away, 2 when he is crushed and 5 when demo time ends. PlayerPrefs, the log and the
 * scene's objects are checked as well.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    static interfaz Menu => Game.Find("interfaz").GetComponent<interfaz>();
    static Transform Boulder => Game.Find("bola").transform;
    static Desplazar Runner => Game.Find("indiana3").GetComponent<Desplazar>();

    [Fact]
    public void TiltingCrushesTheRunnerKeepsTheBestTimeAndUnlocksTheNextStage()
    {
        // The saved best of 1.5 is beaten by no run here, so it is expected to stay, while
        // maxnivel rises to 1.
        var game = new Game("interfaz", "tiempo0=1.5");
        game.Play(0);
        game.Crush();
        Assert.Equal(2, interfaz.finpartida);
        Assert.True(Runner.indiana.animation.IsPlaying("chafarse") && Runner.vagoneta.animation.IsPlaying("VUELCAVAGO"));
        // The label rounds to tenths: a time of 3.46 gives Mathf.Round(34.6) = 35, shown as 3.5.
        Assert.Contains("Label: Lo has aplastado en " + Mathf.Round(Menu.tiempototal * 10) / 10 + " segundos", GUI.screen);
        var first = Menu.tiempototal;
        Assert.True(first > 1.5f);
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("tiempo0"));
        Assert.Equal(1, PlayerPrefs.GetInt("maxnivel"));
        Assert.Contains("PlayClipAtPoint risa", game.log.ToString());
        game.Do("siguiente", "wait 0.5");
        Assert.Equal(1, Menu.niveltemp);
        Assert.Equal(0, interfaz.finpartida);
        Assert.Single(GUI.screen, line => line == "Texture: fondopuntero");
        game.Do("wait 2");
        game.Crush("tilt 0 0.8");
        // The tilt goes back to 0 0 before the replay, and the replay is expected to take within a
        // second of the first run's time.
        game.Do("Volver", "tilt 0 0", "Jugar", "wait 0.5");
        game.Crush();
        Assert.InRange(Menu.tiempototal, first - 1, first + 1);
        Assert.DoesNotContain("Exception", game.log.ToString());
    }

    [Fact]
    public void TheRunnerEscapesPastTheLastWaypoint()
    {
        var game = new Game();
        game.Play(0);
        // Left without input, the runner is expected to escape within 60 seconds, past z -90;
        // maxnivel stays 0, and the screen offers a repeat but not the next stage.
        Assert.True(game.Until(() => game.Shows("¡Le has dejado escapar!"), 60));
        Assert.Equal(1, interfaz.finpartida);
        Assert.False(Runner.enabled);
        Assert.True(Runner.transform.position.z < -90);
        Assert.Contains("Button: repetir", GUI.screen);
        Assert.DoesNotContain("Button: siguiente", GUI.screen);
        Assert.Equal(0, PlayerPrefs.GetInt("maxnivel"));
        Assert.Contains("PlayClipAtPoint fail", game.log.ToString());
        game.Do("repetir", "wait 0.5");
        Assert.Equal(0, interfaz.finpartida);
        Assert.True(Runner.transform.position.z > -22);
    }

    [Fact]
    public void PauseStopsTheStageTurnsTheCameraAndVolverLeavesIt()
    {
        var game = new Game();
        game.Play(0);
        game.Do("pausepause");
        Assert.Equal(0, Runner.audio.volume);
        var before = Runner.transform.position;
        // While the game is paused, a second of waiting must not move the runner, and a slide of
        // 30 turns the camera origin to an x angle of 30.
        game.Do("wait 1", "slide 30");
        Assert.Equal(before, Runner.transform.position);
        Assert.Equal(30, Game.Find("origencamara").transform.localEulerAngles.x, 3);
        game.Do("pauseplay", "wait 1");
        Assert.NotEqual(before, Runner.transform.position);
        game.Do("pausepause", "Volver", "wait 0.1");
        Assert.Null(Game.Find("padre"));
        Assert.Equal("elegirfase", interfaz.estado);
        Assert.True(Game.Find("fondomenu").active);
    }

    [Fact]
    public void AfterStage16TheFinalMessageLeadsToTheStele()
    {
        var game = new Game("interfaz", "maxnivel=16");
        game.Play(16);
        game.Crush();
        Assert.True(game.Shows("Box: Por fin has aplastado al ladrón"));
        Assert.DoesNotContain("Button: siguiente", GUI.screen);
        game.Do("ver estela");
        Assert.Equal("estela", interfaz.estado);
        Assert.Null(Game.Find("padre"));
        // Crushing the runner at index 16 raises maxnivel to 17, the value the album needs for the
        // stele; three presses of Volver lead back to a menu with music playing.
        Assert.Equal(17, interfaz.maxnivel);
        game.Do("Volver", "Volver", "Volver", "wait 0.1");
        Assert.True(Menu.audio.isPlaying);
    }

    [Fact]
    public void ACardStageOffersItsCardAndGivesItUnderItsTime()
    {
        var game = new Game("interfaz", "maxnivel=2");
        game.Play(2);
        Assert.True(game.Shows("Box: Si completas este nivel antes de 30 segundos"));
        Assert.Equal(0, Time.timeScale);
        game.Do("Siguiente", "tilt 0 0.4");
        Assert.True(game.Until(() => interfaz.finpartida == 2, 20));
        game.Do("wait 0.1");
        Assert.True(game.Shows("Texture: carta0"));
        Assert.Equal(1, PlayerPrefs.GetInt("carta0"));
        // Index 2 gives carta0 when finished under its time, and the saved time must equal the
        // finishing time exactly.
        Assert.Equal(Menu.tiempototal, PlayerPrefs.GetFloat("tiempo2"));
    }

    [Fact]
    public void WhenTheDemoTimeRunsOutProgressIsErased()
    {
        // A tiempojuego of 4 is expected to run out within 10 seconds; all progress is then erased
        // and tiempojuego reset to 300.
        var game = new Game("interfaz", "maxnivel=3", "tiempo1=9", "tiempojuego=4", "carta0=1");
        game.Play(0);
        Assert.True(game.Until(() => game.Shows("Has acabado tu tiempo de juego"), 10));
        Assert.Equal(5, interfaz.finpartida);
        Assert.Equal(0, PlayerPrefs.GetInt("maxnivel"));
        Assert.Equal(0, PlayerPrefs.GetFloat("tiempo1"));
        Assert.Equal(0, PlayerPrefs.GetInt("carta0"));
        Assert.Equal(300, PlayerPrefs.GetInt("tiempojuego"));
        game.Do("Comprar juego");
        Assert.Contains("OpenURL", game.log.ToString());
    }

    [Fact]
    public void DraggingAFingerPushesTheBoulderInTouchMode()
    {
        var game = new Game();
        game.Do("wait 6", "Configurar", "Control: Movimiento", "Volver");
        game.Play(0);
        game.Do("tilt 0 0.4", "touch 400 240", "touch 400 300", "wait 1");
        Assert.True(Boulder.position.z < -2);
        // Angles read back in 0..360, so a turn of -10 degrees shows as 350 (-10 % 360 + 360); the
        // vertical drag must leave x at 0.
        Assert.Equal(350, Game.Find("barraver").transform.localEulerAngles.x, 3);
        Assert.Equal(0, Boulder.position.x, 3);
        game.Do("release", "touch 300 240", "touch 360 240", "wait 1");
        Assert.True(Boulder.position.x < -2);
    }

    [Fact]
    public void TheCameraKeepsTheBoulderInTheMiddleThird()
    {
        var game = new Game();
        game.Play(0);
        game.Do("tilt 0 0.4", "wait 2");
        var view = Game.Find("camara").GetComponent<camara>();
        Assert.True(Game.Find("camaras").transform.position.z < -10);
        // The ball's screen height must stay in the middle third of Screen.height, with 20 pixels
        // of slack at each edge.
        Assert.InRange(view.alturabola, Screen.height / 3 - 20, Screen.height * 2 / 3 + 20);
    }

    [Fact]
    public void TheRunnerWaitsForAFarBoulderAndSpeedsUpWhenItIsNear()
    {
        var game = new Game();
        game.Play(0);
        // A boulder left still makes the runner wait at speed 0. Tilting then brings the boulder
        // near enough to raise his speed above 2.2.
        Assert.True(game.Until(() => Runner.esperando > 0, 10));
        game.Do("wait 2");
        Assert.Equal(0, Runner.moveSpeed);
        Assert.True(Runner.indiana.animation.IsPlaying("esperar"));
        game.Do("tilt 0 0.4");
        Assert.True(game.Until(() => Runner.moveSpeed > 2.2f, 10));
        Assert.True(Runner.distancia2 < Runner.distanciaGirarse);
    }

    [Fact]
    public void TheBoulderFreesStonesBringsArchesDownAndKeepsItsSpeedCap()
    {
        var game = new Game();
        game.Play(0);
        var ball = Game.Find("bola").rigidbody;
        ball.position = Game.Find("b1").transform.position;
        game.Do("wait 0.1");
        Assert.False(Game.Find("b1").rigidbody.isKinematic);
        Assert.True(game.Until(() => Game.Find("b1") == null, 5));
        // The two arches, one named in capitals and one in lower case, each free both stones and
        // the other pillar when the boulder reaches the named pillar.
        foreach (var (pillar, fallen) in new[] { ("Pilar1", new[] { "Dovela1", "Dovela2", "Pilar2" }), ("pilar1", new[] { "dovela1", "dovela2", "xilarx" }) })
        {
            ball.position = Game.Find(pillar).transform.position;
            game.Do("wait 0.1");
            Assert.All(fallen, name => Assert.False(Game.Find(name).rigidbody.isKinematic));
        }
        ball.position = Game.Find("Columna").transform.position;
        game.Do("wait 0.1");
        Assert.Contains("PlayClipAtPoint otherClip", game.log.ToString());
        ball.velocity = new Vector3(30, 0, 0);
        game.Do("wait 0.1");
        // A velocity of 30 is expected to be capped to magnitude 12, and the Fango mud halves 10
        // to 5 within 0.02 seconds.
        Assert.Equal(12, ball.velocity.magnitude, 3);
        ball.position = Game.Find("Fango").transform.position;
        ball.velocity = new Vector3(0, 0, -10);
        game.Do("wait 0.02");
        Assert.Equal(5, ball.velocity.magnitude, 3);
    }

    [Fact]
    public void PropsAlongTheCourseActOnTheRunner()
    {
        var game = new Game();
        game.Play(0);
        Assert.False(Game.Find("buitre").GetComponent<buitre>().buitrevuela.active);
        var wheel = Game.Find("rueda").transform.localEulerAngles.y;
        game.Do("wait 0.1");
        Assert.NotEqual(wheel, Game.Find("rueda").transform.localEulerAngles.y);
        var train = Game.Find("tren").animation;
        Assert.True(train.IsPlaying("cruzar"));
        // The train's crossing animation pauses (speed 0) while the runner is within 3 units of
        // the crossing, and then it resumes.
        Assert.True(game.Until(() => train["cruzar"].speed == 0, 60));
        Assert.True(Vector3.Distance(Runner.transform.position, Game.Find("cruce").transform.position) < 3);
        Assert.True(game.Until(() => train["cruzar"].speed == 1, 5));
        Assert.True(game.Until(() => Desplazar.currentIndex == 22, 30));
        game.Do("wait 0.1");
        Assert.True(Game.Find("coche").animation.IsPlaying("arrancar"));
        Assert.False(Runner.indiana.renderer.enabled);
        Assert.Null(Game.Find("fade"));
        Assert.Null(Game.Find("fadein"));
    }

    [Fact]
    public void TheBoulderTurnsTheRunnerBackOrFallsIntoTheAbyss()
    {
        var game = new Game();
        game.Play(0);
        // With the boulder parked at (5, 0, -20) the runner reaches waypoint 6; the boulder at
        // giro then sends him back to waypoint 3, and he stops before z -24.5.
        Game.Find("bola").rigidbody.position = new Vector3(5, 0, -20);
        Assert.True(game.Until(() => Desplazar.currentIndex == 6, 30));
        Game.Find("bola").rigidbody.position = Game.Find("giro").transform.position;
        game.Do("wait 0.02");
        Assert.Equal(3, Desplazar.currentIndex);
        Assert.True(game.Until(() => !Runner.enabled, 10));
        Assert.Equal(1, interfaz.finpartida);
        Assert.True(Runner.transform.position.z > -24.5f);
        game.Do("repetir", "wait 0.1");
        // After a repeat, the boulder dropping into abismo also ends the stage with finpartida 1.
        Game.Find("bola").rigidbody.position = Game.Find("abismo").transform.position;
        game.Do("wait 0.1");
        Assert.Equal(1, interfaz.finpartida);
    }
}
