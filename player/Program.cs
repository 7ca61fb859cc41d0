// The start: does the engine's part for the game's scripts on the engine stand-in. It registers the
// scenes (splash, menu, one stage for every name in fasestemp), sets the scripts' fields as a scene
// file would, loads the splash, then plays the commands read from standard input.
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Player
{
    public static readonly string[] stages = Enumerable.Range(0, 19).Select(i => "fase" + i).ToArray();
    /// <summary>The stages that offer cards 1 to 4.</summary>
    public static readonly int[] cardStages = { 2, 5, 8, 11 };
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        ["panayuda"] = 8, ["textayuda"] = 8, ["panestela"] = 10, ["textestela"] = 10, ["words"] = 21, ["textofase"] = 19,
    };

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "interfaz");
        string line;
        while (!Engine.quitted && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Command(line))
                Console.WriteLine("(no button \"" + line.Trim() + "\" on the screen)");
            Console.WriteLine(Report());
        }
    }

    /// <summary>Registers the scenes with the menu script of that name ("interfaz" or "interfazrankin") and loads the splash.</summary>
    public static void Boot(string menu)
    {
        Engine.AddScene("splash", Splash);
        Engine.AddScene("menu", () => Menu(menu));
        foreach (var stage in stages)
            Engine.AddScene(stage, () => Stage(Array.IndexOf(stages, stage)));
        Application.LoadLevel(0);
        Engine.Frame();
    }

    /// <summary>Plays one command and a frame to show its result: wait SECONDS, tilt X Y, touch X Y, release, slide VALUE, type LABEL TEXT, or a caption to click (false when no button has it).</summary>
    public static bool Command(string line)
    {
        var words = line.Trim().Split(' ');
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(1));
                return true;
            case "tilt":
                Input.acceleration = new Vector3(Number(1), Number(2), 0);
                break;
            case "touch":
                Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                Input.SetMouseButton(true);
                break;
            case "release":
                Input.SetMouseButton(false);
                break;
            case "slide":
                GUI.Slide(Number(1));
                break;
            case "type":
                GUI.Type(words[1], string.Join(" ", words.Skip(2)));
                break;
            default:
                if (!GUI.Click(line.Trim()))
                    return false;
                break;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>The screen of the last GUI pass, and where the runner and the boulder are.</summary>
    public static string Report()
    {
        var lines = GUI.screen.ToList();
        var runner = GameObject.Find("indiana3");
        var boulder = GameObject.Find("bola");
        if (runner != null && boulder != null)
            lines.Add("runner " + runner.transform.position + "  boulder " + boulder.transform.position);
        return string.Join("\n", lines) + "\n";
    }

    static void Splash()
    {
        Fill(Make("logo").AddComponent<fadepingpong>());
        Make("musica").AddComponent<nomeborres>();
    }

    static void Menu(string kind)
    {
        var menu = Fill((MonoBehaviour)Make("interfaz").AddComponent(typeof(interfaz).Assembly.GetType(kind)));
        Set(menu, "fasestemp", stages.ToArray());
        Set(menu, "fondomenu", Make("fondomenu"));
        Set(menu, "camarainterf", Make("camarainterf"));
        Set(menu, "mapa", Make("mapa"));
        Set(menu, "cilindro", Make("cilindro").transform);
        Make("flecha").AddComponent<flecha>().punto = stages.Select((stage, i) => Make("punto" + i, null, i * 2, 0).transform).ToArray();
    }

    /// <summary>One course for every stage, under the root "padre": the boulder at 0, the runner 20 ahead along -z with its waypoints, the controls, the camera rig and the props.</summary>
    static void Stage(int number)
    {
        var root = Make("padre").transform;
        GameObject Part(string name, float x, float z, float radius = 0, bool trigger = false, bool kinematic = false, GameObject parent = null)
        {
            var part = Make(name, parent?.transform ?? root, x, z);
            if (radius > 0)
            {
                var collider = part.AddComponent<Collider>();
                collider.radius = radius;
                collider.isTrigger = trigger;
            }
            if (kinematic)
                part.AddComponent<Rigidbody>().isKinematic = true;
            return part;
        }

        var ball = Part("bola", 0, 0, 1);
        ball.AddComponent<Rigidbody>();
        Fill(ball.AddComponent<bola>());
        ball.AddComponent<limitvel>();

        var runner = Part("indiana3", 0, -20, 1, true).AddComponent<Desplazar>();
        runner.indiana = Part("indiana", 0, 0, parent: runner.gameObject);
        runner.indiana.AddComponent<Animation>();
        runner.indiana.AddComponent<Renderer>();
        runner.vagoneta = Part("vagoneta", 0, 0, parent: runner.gameObject);
        runner.vagoneta.AddComponent<Animation>();
        runner.roca = ball;
        runner.distanciaGirarse = 8;
        runner.waypoints = Enumerable.Range(0, 24).Select(i => Part("waypoint" + i, 0, -23 - 3 * i).transform).ToArray();

        var pad = Fill(Part("controlpad", 0, 0).AddComponent<controlpad>());
        pad.roca = ball.rigidbody;
        pad.barraver = Part("barraver", 0, 0).transform;
        pad.barrahor = Part("barrahor", 0, 0).transform;
        pad.carta = Array.IndexOf(cardStages, number) + 1;
        pad.segundos = pad.carta > 0 ? 30 : 0;

        // The rig follows the slider, which slides along the rail from its far end (local z 120) to its near end (0).
        var slider = Part("deslizante", 0, 120, parent: Part("carril", 0, -120));
        var rig = Part("camaras", 0, 0);
        var view = Part("camara", 0, 0, parent: Part("origencamara", 0, 0, parent: rig));
        view.AddComponent<Camera>();
        var follow = view.AddComponent<camara>();
        follow.deslizante = slider.transform;
        follow.padre = rig.transform;
        follow.activar = 1;
        follow.zdeslizante = follow.limitdesl = 120;

        Part("rueda", -10, 0).AddComponent<GIRAR>().inc = 5;
        Part("Molino", 0, -40, 2, true).AddComponent<esq_molino>().destino = Part("aspas", -3, -40);
        var crossing = Part("cruce", 0, -55, 2, true).AddComponent<atropello>();
        crossing.destino = Part("tren", 3, -55);
        crossing.destino.AddComponent<Animation>().clip = crossing.animacion = "cruzar";
        Part("giro", 10, -25, 1, true).AddComponent<invertirdire>();
        var car = Part("coche", 3, -85).AddComponent<arrancacoche>();
        car.yo = car.gameObject;
        car.yo.AddComponent<Animation>().clip = "arrancar";
        car.indi = runner.indiana;
        var vulture = Part("buitre", -10, -10).AddComponent<buitre>();
        vulture.buitrevuela = Part("buitrevuela", 0, 0, parent: vulture.gameObject);
        Part("abismo", -10, -20, 1, true).AddComponent<matarbola>();
        var fadeOut = Fill(Part("fade", 0, 0).AddComponent<fade>());
        fadeOut.yo = fadeOut.gameObject;
        var fadeIn = Fill(Part("fadein", 0, 0).AddComponent<fadein>());
        fadeIn.yo = fadeIn.gameObject;

        // What the boulder reacts to: a loose stone, two pillars that bring their arches down, a hard wall, mud.
        Part("b1", 10, 0, 1, kinematic: true);
        Part("Pilar1", 10, -5, 1, kinematic: true);
        Part("pilar1", 10, -10, 1, kinematic: true);
        Part("Columna", 10, -15, 1);
        Part("Fango", 10, -20, 1);
        foreach (var (keystones, pillar, x) in new[] { ("Dovela", "Pilar2", 20), ("dovela", "xilarx", 30) })
        {
            var arch = Part(keystones, x, 0);
            Part(keystones + "1", 0, 0, kinematic: true, parent: arch);
            Part(keystones + "2", 0, 2, kinematic: true, parent: arch);
            Part(pillar, x, -5, kinematic: true);
        }
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, 0, z);
        return made;
    }

    static void Set(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }

    /// <summary>What a scene file gives a script: blank textures and sounds named after their field, empty texts and styles, arrays as long as the script indexes them.</summary>
    static T Fill<T>(T script) where T : Component
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            if (type.IsArray && Blank(type.GetElementType(), "") != null)
            {
                var array = (Array)field.GetValue(script) ?? Array.CreateInstance(type.GetElementType(), lengths.GetValueOrDefault(field.Name));
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Blank(type.GetElementType(), field.Name + i), i);
                field.SetValue(script, array);
            }
            else if (field.GetValue(script) == null)
                field.SetValue(script, Blank(type, field.Name));
        }
        return script;
    }

    static object Blank(Type type, string name)
    {
        if (type == typeof(string))
            return "";
        if (type == typeof(GUIStyle))
            return new GUIStyle();
        if (type != typeof(Texture2D) && type != typeof(AudioClip))
            return null;
        var art = (UnityEngine.Object)Activator.CreateInstance(type);
        art.name = name;
        return art;
    }
}
