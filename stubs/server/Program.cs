// Stand-in for the game's web server (not the real one): users and records kept in memory, routed by
// path alone, answering with the texts that the game's scripts read.
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;

public static class GameServer
{
    /// <summary>The salt that interfaz.enviar hashes the user and password with.</summary>
    const string LoginSalt = "YOUR_LOGIN_SALT";

    public static void Main(string[] args) { Build(args).Run(); }

    /// <summary>/saladejuegoslogin.php and /login.php register or log in; /saladejuegos.php stores a record (with record and stamp) or answers the ranking, as /ranking.txt does.</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateSlimBuilder(args);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        var users = new List<(string name, string pass, string id)>();
        var records = new Dictionary<string, (int nivel, int record)>();

        string Ranking() => string.Join(",", records
            .OrderByDescending(r => r.Value.nivel).ThenBy(r => r.Value.record).Take(10)
            .Select(r => users.First(u => u.id == r.Key).name + "," + r.Value.record));

        string Account(IFormCollection form)
        {
            string user = form["user"], pass = form["pass"], email = form["email"], hash = form["hash"];
            var known = users.FirstOrDefault(u => u.name == user);
            if (string.IsNullOrEmpty(user))
                return "Error: falta el nombre de usuario";
            if (string.IsNullOrEmpty(pass))
                return "Error: falta la clave";
            if (form["registro"] != "1")
            {
                if (known.name == null)
                    return "Error: nombre de usuario introducido no aceptado";
                if (known.pass != pass || (!string.IsNullOrEmpty(hash) && hash != Md5(user + LoginSalt + pass)))
                    return "Error: la clave introducida no es correcta";
                return "id: " + known.id + " user: " + user;
            }
            if (string.IsNullOrEmpty(email))
                return "Error: falta el email";
            if (user.Contains(' '))
                return "Error: el nombre no puede tener espacios en blanco";
            if (user.Length > 15)
                return "Error: el nombre no puede superar 15 caracteres";
            if (!user.All(c => char.IsLetterOrDigit(c) || c == '_'))
                return "Error: nombre de usuario introducido no aceptado";
            if (!System.Text.RegularExpressions.Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return "Error: email introducido no aceptado";
            if (known.name != null)
                return "Error: ese nombre ya existe";
            users.Add((user, pass, (users.Count + 1).ToString("00000")));
            return "id: " + users[^1].id + " user: " + user;
        }

        string Records(IFormCollection form)
        {
            if (string.IsNullOrEmpty(form["record"]) || string.IsNullOrEmpty(form["stamp"]))
                return Ranking();
            if (!users.Any(u => u.id == form["user"]))
                return "Error: jugador no registrado";
            records[form["user"]] = (int.Parse(form["nivel"]), int.Parse(form["record"]));
            return "ok";
        }

        void Route(string path, Func<IFormCollection, string> answer) => app.Map(path, async (HttpRequest request) =>
        {
            var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
            lock (users)
                return answer(form);
        });
        Route("/saladejuegoslogin.php", Account);
        Route("/login.php", Account);
        Route("/saladejuegos.php", Records);
        Route("/ranking.txt", form => Ranking());
        return app;
    }

    static string Md5(string text) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
}
