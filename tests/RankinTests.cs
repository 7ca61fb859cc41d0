/*
 * Drives the menu scene through the scripted Game harness and checks the flow of a stage: playing,
 * pausing, crushing the target, retrying, returning to stage select, card unlocks, the final
 * stele, debug settings, and login and ranking against a local Server. Each test builds its own
 * Game, sometimes seeding a preference such as maxnivel, then feeds button names, waits and tilts
 * through Do and reads static state on interfazrankin and interfaz.
 */
using UnityEngine;
using Xunit;

public class RankinTests
{
    /// <summary>
    /// A property rather than a field, so every access finds the component in the scene that is
    /// current at that moment.
    /// </summary>
    static interfazrankin Menu => Game.Find("interfaz").GetComponent<interfazrankin>();

    [Fact]
    public void JugarPlaysTheStageAndRepetirTimesTheNewRunAlone()
    {
        var game = new Game("interfazrankin");
        game.Play(0);
        Assert.Equal("juego", interfazrankin.estado);
        game.Do("pausepause");
        Assert.Equal(1, interfaz.pause);
        game.Do("pauseplay");
        game.Crush();
        var first = Menu.tiempototal;
        // The label rounds to one decimal: a time of 12.34 becomes 123.4, then 123, then 12.3.
        Assert.Contains("Label: Lo has aplastado en " + Mathf.Round(first * 10) / 10 + " segundos", GUI.screen);
        game.Do("repetir", "wait 2");
        game.Crush("tilt 0 0.8");
        // Under a held forward tilt the retried run must take two to five seconds longer than the
        // first, and index 0 of misrecords must still hold the first time.
        Assert.InRange(Menu.tiempototal, first + 2, first + 5);
        Assert.Equal(first, Menu.misrecords[0]);
        game.Do("Volver");
        Assert.Equal("elegirfase", interfazrankin.estado);
        Assert.DoesNotContain("Exception", game.log.ToString());
        // Tilt is reset before Jugar, so this run should land within a second of the first, which
        // shows the timer restarted instead of adding to the earlier time.
        game.Do("tilt 0 0", "pauseplay", "Jugar", "wait 0.5");
        game.Crush();
        Assert.InRange(Menu.tiempototal, first - 1, first + 1);
        game.Do("Volver", "Volver", "wait 0.1");
        // After backing out twice, the menu music is playing again.
        Assert.True(Menu.audio.isPlaying);
    }

    [Fact]
    public void ACardStageOffersItsCard()
    {
        // Seeding maxnivel=2 unlocks stage 2 so Play(2) can reach it.
        var game = new Game("interfazrankin", "maxnivel=2");
        game.Play(2);
        Assert.True(game.Shows("Box: Si completas este nivel antes de 30 segundos"));
        game.Do("Siguiente");
        game.Crush();
        game.Do("wait 0.1");
        Assert.True(game.Shows("Texture: carta0"));
        // The earned card is also stored as a PlayerPrefs flag set to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("carta0"));
    }

    [Fact]
    public void TheLastStageEndsWithTheSteleWhichTheAlbumThenKeeps()
    {
        var game = new Game("interfazrankin", "maxnivel=17");
        game.Play(17);
        game.Crush();
        Assert.True(game.Shows("Box: Por fin has aplastado al ladrón"));
        Assert.DoesNotContain("Button: siguiente", GUI.screen);
        game.Do("ver estela", "wait 6");
        Assert.True(game.Shows("Box: SAGA DE KAHN-SINO"));
        game.Do("Volver");
        // Beating stage 17 raises maxnivel to 18, and the stele stays reachable from the menu.
        Assert.Equal(18, interfazrankin.maxnivel);
        Assert.Contains("Button: Ver estela", GUI.screen);
    }

    [Fact]
    public void DebugModeCountsAnEscapeAsAWinAndSettingsReachTheStage()
    {
        var game = new Game("interfazrankin");
        // Each settings button is clicked once, which moves mode to Debug, control to 1 and both
        // sound flags to -1.
        game.Do("wait 6", "Configurar", "Modo:Normal", "Control: Movimiento", "Sonido: Activado", "Musica: Activada");
        Assert.True(game.Shows("Button: Modo:Debug"));
        Assert.Equal((1, -1, -1), (interfaz.control, interfaz.sonidoef, interfaz.sonido));
        game.Do("Volver");
        game.Play(0);
        // In debug mode the run ends with finpartida 1 within 60 seconds, and it still counts as a
        // win, so maxnivel becomes 1.
        Assert.True(game.Until(() => interfaz.finpartida == 1, 60));
        game.Do("wait 0.1");
        Assert.True(game.Shows("Lo has aplastado en"));
        Assert.Equal(1, interfazrankin.maxnivel);
    }

    [Fact]
    public void LoginAndRankingTalkToTheServer()
    {
        using var server = new Server();
        var game = new Game("interfazrankin");
        // Against a fresh Server the first registration gets id 00001.
        game.Do("wait 6", "Mi área", "Login", "type User eva", "type pass clave3", "type email eva@example.com", "Registro", "wait 0.1");
        Assert.True(game.Shows("Label: id: 00001 user: eva"));
        game.Do("type pass otra", "Login", "wait 0.1");
        Assert.True(game.Shows("Label: Error: la clave introducida no es correcta"));
        // Posts a record to the server the same way the game would, so the ranking has an entry to
        // return.
        var form = new WWWForm();
        foreach (var (field, value) in new[] { ("user", "00001"), ("nivel", "3"), ("record", "41000"), ("stamp", "s") })
            form.AddField(field, value);
        Assert.Equal("ok", new WWW("http://game.example/saladejuegos.php", form.data).text);
        game.Do("Volver", "Ranking", "wait 0.1");
        Assert.Equal(new[] { "eva", "41000" }, Menu.words);
        Assert.Contains("Label: eva", GUI.screen);
    }
}
