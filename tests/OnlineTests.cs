/*
 * Runs the account and record screens against the in-memory server, building a new server for each
 * test, so every test starts with no users and no records. Results are checked through the labels
 * on screen and through interfaz fields.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

/// <summary>The server stand-in on a free loopback port, with the engine's setting pointing at it.</summary>
public class Server : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port. The address is read from app.Urls only after Start
    /// has bound it.
    /// </summary>
    readonly WebApplication app = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0" });

    public Server()
    {
        app.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", app.Urls.First());
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        app.StopAsync().Wait();
    }
}

public class OnlineTests
{
    static interfaz Menu => Game.Find("interfaz").GetComponent<interfaz>();

    static void Account(Game game, string user, string pass, string button)
    {
        // The e-mail is built from the name and fits the server's pattern, which is checked only
        // on registration.
        game.Do("type User " + user, "type Pass " + pass, "type E-mail " + user + "@example.com", button, "wait 0.1");
    }

    [Fact]
    public void RegisteringConnectsAndLoginRefusesAWrongPassword()
    {
        using var server = new Server();
        var game = new Game();
        game.Do("wait 6", "Mi área", "Login");
        Account(game, "ana", "clave1", "Registro");
        Assert.True(game.Shows("Label: Ya estás conectado") && game.Shows("Label: ¡Recuerda verificarlo"));
        // The first user gets users.Count + 1 = 1, padded to five digits.
        Assert.Equal("00001", Menu.id);
        game.Do("Desconectar");
        Account(game, "ana", "otra", "Login");
        Assert.True(game.Shows("Label: La clave no es valida"));
        Assert.False(game.Shows("Ya estás conectado"));
        Account(game, "ana", "clave1", "Login");
        Assert.True(game.Shows("Label: ¡Ya puedes enviar tu puntuación!"));
    }

    [Fact]
    public void SentRecordsShowInTheRanking()
    {
        using var server = new Server();
        var game = new Game("interfaz", "maxnivel=2", "tiempo0=10", "tiempo1=20.5");
        game.Do("wait 6", "Mi área", "Login");
        Account(game, "bob", "clave2", "Registro");
        game.Do("Volver", "mis records", "Enviar", "wait 0.1");
        Assert.True(game.Shows("Label: Puntuaciones enviadas"));
        game.Do("Volver", "Ranking", "wait 0.5");
        Assert.Equal("listo", Menu.conexion);
        Assert.True(game.Shows("Label: Los mejores jugadores"));
        Assert.Contains("Label: bob", GUI.screen);
        // 30500 equals the saved times, 10 and 20.5, added and multiplied by 1000.
        Assert.Contains("Label: 30500", GUI.screen);
    }

    [Fact]
    public void RecordsSentByOnePlayerAreRefusedToAnotherUntilErased()
    {
        using var server = new Server();
        var game = new Game();
        game.Do("wait 6", "Mi área", "Login");
        Account(game, "ana", "clave1", "Registro");
        game.Do("Volver", "mis records", "Enviar", "wait 0.1", "Volver", "Login", "Desconectar");
        Account(game, "bea", "clave2", "Registro");
        game.Do("Volver", "mis records", "Enviar", "wait 0.1");
        // The server answers a record only with ok, a ranking or an unregistered-player error, so
        // this refusal is expected from the game's own check; erasing the progress lifts it.
        Assert.True(game.Shows("Label: Las puntuaciones pertenecen a 'ana'"));
        game.Do("Volver", "borrar estado", "Que si, borrar", "mis records", "Enviar", "wait 0.1");
        Assert.True(game.Shows("Label: Puntuaciones enviadas"));
    }
}
