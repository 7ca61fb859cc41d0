/*
 * Drives the menus through the Game helper by pressing on-screen labels and waiting, then checks
 * the lines in GUI.screen, the saved PlayerPrefs, the log and the static fields of interfaz. Every
 * test starts from a new Game. The strings after "interfaz" in its constructor are key=value pairs
 * under the keys the tests later read with PlayerPrefs. Most tests first wait six seconds, by
 * which time the splash is expected to have given way to the main menu.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashFadesInAndOutThenOpensTheMenu()
    {
        var game = new Game();
        // At one second the splash texture is expected on its own; the menu's buttons come only
        // after five more seconds.
        game.Do("wait 1");
        Assert.True(game.Shows("Texture: theTexture"));
        Assert.False(game.Shows("Jugar"));
        game.Do("wait 5");
        Assert.True(game.Shows("Button: Jugar"));
        Assert.True(game.Shows("Button: Comprar juego"));
        Assert.Null(Game.Find("logo"));
        Assert.NotNull(Game.Find("musica"));
        game.Do("Comprar juego");
        Assert.Contains("PlayClipAtPoint blip", game.log.ToString());
        Assert.Contains("OpenURL https://play.google.com", game.log.ToString());
    }

    [Fact]
    public void HelpPagesGoForwardAndBackWithinTheirBounds()
    {
        var game = new Game();
        game.Do("wait 6", "ayuda");
        Assert.True(game.Shows("Box: Eres Mah-Trakka"));
        Assert.False(game.Shows("pauseplayinv"));
        // Seven forward presses reach the last help page, where the forward button is no longer
        // listed, just as the first page has no back button.
        for (int i = 0; i < 7; i++)
            game.Do("pauseplay");
        Assert.True(game.Shows("Box: Esta es una demo"));
        Assert.True(game.Shows("Texture: panayuda7"));
        Assert.DoesNotContain("Button: pauseplay", GUI.screen);
        game.Do("pauseplayinv");
        Assert.True(game.Shows("Box: Hay 4 fases especiales"));
        game.Do("Volver");
        Assert.True(game.Shows("Button: Configurar"));
    }

    [Fact]
    public void SettingsToggleMusicControlAndSound()
    {
        var game = new Game();
        game.Do("wait 6", "Configurar", "Musica: Activada", "Control: Movimiento", "Sonido: Activado");
        Assert.True(game.Shows("Button: Musica: Desactivada") && game.Shows("Button: Control: Táctil") && game.Shows("Button: Sonido: Desactivado"));
        Assert.Equal(-1, interfaz.sonido);
        Assert.Equal(1, interfaz.control);
        Assert.Equal(-1, interfaz.sonidoef);
        Assert.False(Game.Find("interfaz").audio.isPlaying);
        // Clearing the log leaves only the next two presses in it; sound effects are still off
        // (sonidoef -1), so neither press may play the blip.
        game.log.GetStringBuilder().Clear();
        game.Do("Control: Táctil", "Musica: Desactivada");
        Assert.Equal(-1, interfaz.control);
        Assert.True(Game.Find("interfaz").audio.isPlaying);
        Assert.DoesNotContain("PlayClipAtPoint blip", game.log.ToString());
    }

    [Fact]
    public void RecordsShowClearedStagesAndHideLockedOnes()
    {
        // With maxnivel=2 two stages have times: 12.34 is expected as 12.3 and 20 with no decimal,
        // while stages not reached show dots.
        var game = new Game("interfaz", "maxnivel=2", "tiempo0=12.34", "tiempo1=20", "tiempojuego=300");
        game.Do("wait 6", "Mi área", "mis records");
        Assert.True(game.Shows("Label: Tus mejores tiempos"));
        Assert.True(game.Shows("Label: Fase 1: 12.3s."));
        Assert.True(game.Shows("Label: Fase 2: 20s."));
        Assert.True(game.Shows("Label: Fase 3: ... "));
        Assert.True(game.Shows("Label: Fase extra: ... "));
    }

    [Fact]
    public void DeletingProgressClearsStagesCardsAndTimes()
    {
        var game = new Game("interfaz", "maxnivel=3", "carta0=1", "tiempo0=12");
        game.Do("wait 6", "Mi área", "borrar estado", "Que si, borrar");
        Assert.Equal(0, PlayerPrefs.GetInt("maxnivel"));
        Assert.Equal(0, PlayerPrefs.GetInt("carta0"));
        Assert.Equal(0, PlayerPrefs.GetFloat("tiempo0"));
        game.Do("mis records");
        Assert.True(game.Shows("Label: Fase 1: ... "));
    }

    [Fact]
    public void AlbumOpensWonCardsAndTheSteleAfterTheLastStage()
    {
        // Only carta1 is won, so that card is a button and each of the other three card slots
        // shows iconcarta4; at maxnivel 16 the stele is still shut.
        var game = new Game("interfaz", "maxnivel=16", "carta1=1");
        game.Do("wait 6", "Mi área", "álbum");
        Assert.True(game.Shows("Button: iconcarta1"));
        Assert.Equal(3, GUI.screen.Count(line => line == "Texture: iconcarta4"));
        Assert.False(game.Shows("Ver estela"));
        game.Do("iconcarta1");
        Assert.True(game.Shows("Texture: carta1"));
        game.Do("cerrar");
        Assert.False(game.Shows("Texture: carta1"));

        game = new Game("interfaz", "maxnivel=17");
        game.Do("wait 6", "Mi área", "álbum", "Ver estela");
        Assert.True(game.Shows("Box: SAGA DE KAHN-SINO"));
        for (int i = 0; i < 9; i++)
            game.Do("pauseplay");
        Assert.True(game.Shows("Box: Y te chafará"));
        Assert.DoesNotContain("Button: pauseplay", GUI.screen);
    }

    [Fact]
    public void StageSelectTurnsToTheMapAndStopsAtTheFurthestStage()
    {
        var game = new Game("interfaz", "maxnivel=2");
        game.Do("wait 6", "Jugar", "wait 1");
        Assert.False(game.Shows("Button: Jugar"));
        game.Do("wait 5", "pauseplay", "pauseplay");
        // Two presses bring the arrow to index 2, the furthest stage for maxnivel=2, and the
        // forward button is then hidden.
        Assert.Equal(2, flecha.indice);
        Assert.DoesNotContain("Button: pauseplay", GUI.screen);
        Assert.False(game.Shows("Jugar extra"));
        game.Do("wait 3");
        // Precision 0 rounds x to a whole number before comparing, so positions from about 3.5 to
        // 4.5 pass.
        Assert.Equal(4, Game.Find("flecha").transform.position.x, 0);
        game.Do("pauseplayinv", "Jugar");
        Assert.Equal("juego", interfaz.estado);
        Assert.NotNull(Game.Find("padre"));
        Assert.Equal(1, Game.Find("interfaz").GetComponent<interfaz>().niveltemp);
    }

    [Fact]
    public void AllFourCardsOpenTheExtraStageAfterItsStory()
    {
        var game = new Game("interfaz", "carta0=1", "carta1=1", "carta2=1", "carta3=1");
        // Owning carta0 to carta3 offers the extra stage. Its story box holds the game at
        // timeScale 0 until Siguiente, and stage 17 then runs at 1.4.
        game.Do("wait 6", "Jugar", "wait 6", "Jugar extra", "wait 1");
        Assert.True(game.Shows("Box: 'Cuidate de la ira de Mah-Trakka"));
        Assert.Equal(0, Time.timeScale);
        game.Do("Siguiente", "wait 0.5");
        Assert.Equal(17, Game.Find("interfaz").GetComponent<interfaz>().niveltemp);
        Assert.True(game.Shows("Button: pausepause"));
        Assert.Equal(1.4f, Time.timeScale);
    }

    [Fact]
    public void SalirSavesShowsTheCreditsAndQuits()
    {
        var game = new Game();
        // After Volver from the stage selector, five more seconds pass before Salir is back.
        game.Do("wait 6", "Jugar", "wait 6", "Volver", "wait 1");
        Assert.False(game.Shows("Button: Salir"));
        game.Do("wait 5", "Salir");
        Assert.Equal("0", PlayerPrefs.GetString("tiempo18"));
        Assert.True(game.Shows("Texture: creditos"));
        game.Do("Salir de verdad");
        Assert.True(Engine.quitted);
    }
}
