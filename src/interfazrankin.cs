/*
 * Runs the game's menus and in-play overlay as a state machine keyed by the static string estado,
 * drawn with Unity's immediate-mode GUI in OnGUI. Start loads best times, won cards and the
 * unlocked stage from PlayerPrefs, keeps the object across scene loads and sizes the layout and
 * fonts from the screen. OnGUI then branches on estado: it loads stages additively from fasestemp,
 * freezes and resumes play through Time.timeScale, and reads end-of-stage flags from the interfaz
 * class's statics. ganar records times and unlocks stages, grabardatos writes progress back, and
 * two coroutines post login data and fetch a comma-separated ranking.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class interfazrankin : MonoBehaviour
{
	[NonSerialized]
	public static float velocidad = 1.4f;
	[NonSerialized]
	public static float temp = 1;
	[NonSerialized]
	public static float control = -1;
	[NonSerialized]
	public static int sonido = 1;
	[NonSerialized]
	public static int sonidoef = 1;
	[NonSerialized]
	public static float modulo;
	[NonSerialized]
	public static float modulov;
	[NonSerialized]
	public static int facil = -1;
	private string str = string.Empty;
	private string url = "https://game.example/login.php";
	public string user = string.Empty;
	public string pass = string.Empty;
	public string login = "0";
	public string registro = "0";
	public string email = string.Empty;
	private Texture2D pausetex;
	public Texture2D pauseplay;
	public Texture2D pauseplayinv;
	public Texture2D pausepause;
	public Texture2D rotulo;
	public Texture2D boton;
	public Texture2D fondoranking;
	public Texture2D creditos;
	public Texture2D[] bandactual = new Texture2D[10];
	public Texture2D fondomensajes;
	public Texture2D[] carta = new Texture2D[4];
	public Texture2D[] iconcarta = new Texture2D[5];
	[NonSerialized]
	public static int sacacarta;
	[NonSerialized]
	public static int segundoscarta;
	[NonSerialized]
	public static int numcarta;
	/// <summary>
	/// Its sign toggles the album's card viewer, and a positive value draws carta[cartatemp]. Each
	/// card icon press and the "cerrar" button flip it.
	/// </summary>
	private float cerrarcarta = -1;
	private float cartatemp;
	/// <summary>
	/// Set to 1 on the frame a card is earned, so later frames of the finish screen show the card
	/// instead of the time message. Leaving the finish screen through Volver, siguiente or ver
	/// estela resets it to 0.
	/// </summary>
	public float cartasacada;
	public float pause = -1;
	[NonSerialized]
	public static float angcamara;
	public GameObject origencamara;
	public GameObject camarainterf;
	public GameObject fasecargada;
	[NonSerialized]
	public static int finpartida;
	[NonSerialized]
	public static int fase;
	/// <summary>
	/// Index of the stage in play, used for both fasestemp and misrecords. 101 is written whenever
	/// no stage is loaded.
	/// </summary>
	public int niveltemp = 101;
	public AudioClip otherClip;
	[NonSerialized]
	public static string estado;
	public string[] fasestemp;
	public string config = "Control: Movimiento";
	public string textsound = "Musica: Activada";
	public string textsoundef = "Sonido: Activado";
	public string modo = "Modo:Normal";
	[NonSerialized]
	public static float maxvel = 12;
	[NonSerialized]
	public static int accion = 1;
	[NonSerialized]
	private static int[] miscartas = new int[4];
	[NonSerialized]
	public static float[] cartaganada = new float[4];
	[NonSerialized]
	public static float ayudaindice;
	public Texture2D[] panayuda;
	public string[] textayuda;
	public string[] textofase;
	public float estelaindice;
	public Texture2D[] panestela;
	public string[] textestela;
	public GameObject fondomenu;
	[NonSerialized]
	public static int cambiarfase;
	[NonSerialized]
	public static int elijefase;
	public string[] words;
	public float tiempototal;
	public string tiempototaltxt;
	public string mensaje;
	[NonSerialized]
	public static float tiempo;
	/// <summary>
	/// Time.time at the first frame of a finish screen. A value of 0 means not yet taken, and each
	/// new stage load resets it.
	/// </summary>
	private float tiempotemp;
	public GUIStyle estilotexto = new GUIStyle();
	public GUIStyle estilotexto_mini = new GUIStyle();
	public GUIStyle estilotexto_encaja = new GUIStyle();
	public GUIStyle estilo;
	public GUIStyle estilocentrado;
	public GUIStyle estiloventana;
	public GUISkin customSkin;
	public Rigidbody bolatemp;
	public Transform cilindro;
	public GameObject mapa;
	[NonSerialized]
	public static int empezado;
	/// <summary>
	/// Best time per stage in seconds, stored under keys "tiempo0" to "tiempo18". 0 means no record
	/// yet.
	/// </summary>
	public float[] misrecords = new float[19];
	[NonSerialized]
	public static int maxnivel;
	public WWW www;
	public string texto;
	public GameObject guitt;
	public string urlr = "http://game.example/ranking.txt";

	public virtual void Start()
	{
		// A key that was never saved reads as 0 from PlayerPrefs.GetFloat, which the code treats
		// as "no record".
		for (int z = 0; z < 19; z++)
		{
			string nombre = "tiempo" + z;
			misrecords[z] = PlayerPrefs.GetFloat(nombre);
		}
		cartaganada[0] = PlayerPrefs.GetInt("carta0");
		cartaganada[1] = PlayerPrefs.GetInt("carta1");
		cartaganada[2] = PlayerPrefs.GetInt("carta2");
		cartaganada[3] = PlayerPrefs.GetInt("carta3");
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Keeps this interface object, with its state and audio, alive when other scenes are
		// loaded.
		DontDestroyOnLoad(transform.gameObject);
		estado = "inicio";
		interfaz.pause = -1;
		interfaz.sonido = 1;
		interfaz.sonidoef = 1;
		maxnivel = PlayerPrefs.GetInt("maxnivel");
		Time.timeScale = velocidad;
		niveltemp = 101;
		tiempotemp = 0;
		audio.Play();
		// Both layout units are fixed here and not recomputed, so a later resolution change keeps
		// the old sizes.
		modulo = Screen.width / 12;
		modulov = Screen.height / 10;
		estilo.fontSize = Screen.height / 10;
		estilotexto.fontSize = Screen.width / 20;
		estilotexto_mini.fontSize = Screen.width / 28;
		estilocentrado.fontSize = Screen.width / 15;
		estilotexto_encaja.fontSize = Screen.width / 22;
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = customSkin;
		// Reached only from inicio's "Salir", after grabardatos has saved progress; "Volver"
		// returns without quitting.
		if (estado == "salir")
		{
			GUI.DrawTexture(new Rect(0, Screen.height / 2 - modulo * 4.5f, modulo * 12, modulo * 12), creditos);
			if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "Salir de verdad", estilo))
				Application.Quit();
			if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
				estado = "inicio";
		}
		// Logs the stage-2 best time on every GUI event.
		print(misrecords[2]);
		GUI.skin = customSkin;
		if (estado == "records")
		{
			// Shows stages 0 to 17 in three columns of six with rows 20 px apart. For example,
			// stage 8 lands in the column at modulo * 4, row 2.
			GUI.BeginGroup(new Rect(modulo, modulov * 2, modulo * 10, modulov * 8), fondoranking);
			for (int z = 0; z < 6; z++)
			{
				// Rounds to one decimal, so 12.36 becomes 123.6, rounds to 124, and is shown as
				// 12.4.
				string textotiempo = "Fase " + z + ": " + (Mathf.Round(misrecords[z] * 10f) / 10f) + "s.";
				GUI.Label(new Rect(modulo, modulov * 1.5f + 20 * z, 100, 20), textotiempo, estilotexto_mini);
			}
			for (int z = 6; z < 12; z++)
			{
				string textotiempo = "Fase " + z + ": " + (Mathf.Round(misrecords[z] * 10f) / 10f) + "s.";
				GUI.Label(new Rect(modulo * 4, modulov * 1.5f + 20 * (z - 6), 100, 20), textotiempo, estilotexto_mini);
			}
			for (int z = 12; z < 18; z++)
			{
				string textotiempo = "Fase " + z + ": " + (Mathf.Round(misrecords[z] * 10f) / 10f) + "s.";
				GUI.Label(new Rect(modulo * 7, modulov * 1.5f + 20 * (z - 12), 100, 20), textotiempo, estilotexto_mini);
			}
			GUI.EndGroup();
			if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
				estado = "miarea";
		}
		if (estado == "borrardatos")
		{
			GUI.Box(new Rect(modulo * 2, modulov * 2, modulo * 8, modulo * 5), "Todo tu progreso se perderá \n¿estas seguro?", estilocentrado);
			if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "Que si, borrar", estilo))
			{
				// Clears the unlocked stage and the four cards both in PlayerPrefs and in memory.
				// Best times in misrecords are left as they are.
				PlayerPrefs.SetInt("maxnivel", 0);
				maxnivel = 0;
				PlayerPrefs.SetInt("carta0", 0);
				PlayerPrefs.SetInt("carta1", 0);
				PlayerPrefs.SetInt("carta2", 0);
				PlayerPrefs.SetInt("carta3", 0);
				cartaganada[0] = 0;
				cartaganada[1] = 0;
				cartaganada[2] = 0;
				cartaganada[3] = 0;
				estado = "miarea";
			}
			if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
				estado = "miarea";
		}
		if (estado == "juego")
		{
			// Stops the menu music on every frame of play; leaving play through Volver restarts it
			// only if sonido is on.
			audio.Stop();
			// The stage-14 intro freezes time until "Siguiente". Setting temp to 1 keeps the box
			// from reappearing for the rest of that run.
			if (niveltemp == 14 && temp == 0)
			{
				GUI.depth = 0;
				Time.timeScale = 0;
				GUI.depth = 0;
				Time.timeScale = 0;
				GUI.Box(new Rect(modulo, modulov * 1, modulo * 10, modulo * 6), "'Cuidate de la ira de Mah-Trakka, pues es pesado entre los plastas y te perseguira a lo largo de los siglos y los kilometros hasta ser complacido'\n Cronicas de Pel-Mah, tomo 24, libro 63", estilotexto);
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "Siguiente", estilo))
				{
					Time.timeScale = velocidad;
					temp = 1;
				}
			}
			else if (interfaz.sacacarta > 0 && cartaganada[interfaz.sacacarta - 1] == 0)
			{
				// Card challenge prompt. interfaz.sacacarta holds the card number from 1 to 4
				// offered by the stage, and the prompt shows only if that card is not yet won.
				// "Siguiente" moves the number into numcarta and clears sacacarta so the prompt
				// does not return.
				temp = 1;
				GUI.depth = 0;
				Time.timeScale = 0;
				GUI.Box(new Rect(modulo * 2, modulov * 4, modulo * 8, modulo * 2), "Si completas este nivel antes de " + interfaz.segundoscarta + " segundos \nconseguiras una carta", estilocentrado);
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "Siguiente", estilo))
				{
					temp = 1;
					Time.timeScale = velocidad;
					numcarta = interfaz.sacacarta;
					interfaz.sacacarta = 0;
				}
			}
			else
			{
				// With no prompt showing, play runs at normal speed and the corner button flips
				// the sign of interfaz.pause.
				Time.timeScale = velocidad;
				if (GUI.Button(new Rect(Screen.width - modulo, Screen.height - modulo, modulo, modulo), pausetex, estilo))
				{
					interfaz.pause *= -1;
					temp = 1;
				}
			}
			// Hides the menu background and menu camera on every frame of play; the exits below
			// turn them back on.
			fondomenu.gameObject.active = false;
			camarainterf.gameObject.active = false;
			tiempototaltxt = tiempototal.ToString();
			if (interfaz.pause > 0)
			{
				// The loaded stage hangs under a root object named "padre", and leaving destroys
				// that root.
				fasecargada = GameObject.Find("padre");
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
				{
					Time.timeScale = velocidad;
					interfaz.pause = -1;
					niveltemp = 101;
					estado = "elegirfase";
					camarainterf.gameObject.active = true;
					fondomenu.gameObject.active = true;
					Destroy(fasecargada);
					if (interfaz.sonido < 1)
						audio.Pause();
					else
						audio.Play();
				}
				// Time stays at 0 while paused, and the pause button switches to the play icon.
				Time.timeScale = 0;
				pausetex = pauseplay;
				origencamara = GameObject.Find("origencamara");
				// The slider's top value is 45 and its bottom is 1. Its value becomes the x
				// (pitch) angle of origencamara, so dragging down flattens the view toward 1
				// degree.
				interfaz.angcamara = GUI.VerticalSlider(new Rect(Screen.width - 50, Screen.height / 2 - 100, 50, 200), interfaz.angcamara, 45, 1f, "verticalslider", "verticalsliderthumb");
				float angulo = 0 + interfaz.angcamara;
				Vector3 localEulerAngles = origencamara.transform.localEulerAngles;
				localEulerAngles.x = angulo;
				origencamara.transform.localEulerAngles = localEulerAngles;
			}
			else
			{
				pausetex = pausepause;
				// Resumes only if the intro was dismissed and no card prompt is pending; otherwise
				// those branches keep time at 0.
				if (temp == 1 && interfaz.sacacarta == 0)
					Time.timeScale = velocidad;
			}
			// interfaz.finpartida: 2 takes the win path, 1 shows the escape message, and facil
			// forces the win path for any non-zero value.
			if (interfaz.finpartida > 0)
			{
				// Stamps the moment the finish screen appears. Half a second of game time later
				// play freezes, and the buttons stay active either way.
				if (tiempotemp == 0)
					tiempotemp = Time.time;
				if (Time.time - tiempotemp > 0.5f)
					Time.timeScale = 0;
				fasecargada = GameObject.Find("padre");
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
				{
					interfaz.pause = -1;
					niveltemp = 101;
					estado = "elegirfase";
					camarainterf.gameObject.active = true;
					fondomenu.gameObject.active = true;
					cartasacada = 0;
					interfaz.finpartida = 0;
					Time.timeScale = velocidad;
					Destroy(fasecargada);
				}
				// Destroys the stage and reloads the same fasestemp entry. Clearing tiempototal
				// makes ganar take a fresh time on the next win.
				if (GUI.Button(new Rect(modulo / 2, 0, modulo * 4, modulo), "repetir", estilo))
				{
					Destroy(fasecargada);
					interfaz.finpartida = 0;
					estado = "juego";
					Time.timeScale = velocidad;
					tiempotemp = 0;
					Application.LoadLevelAdditive(fasestemp[niveltemp]);
					tiempototal = 0;
				}
				if (interfaz.finpartida == 2 || facil > 0)
				{
					// Called on every frame of the win screen, but ganar measures the time only
					// once, while tiempototal is 0. For example, a start stamp of 10.0 and a win
					// at 42.37 give 32.37, shown as 32.4.
					ganar();
					if (cartasacada == 1)
					{
						muestracarta(numcarta - 1);
						print("sacocarta");
					}
					else if (niveltemp < 19)
						escribir("Lo has aplastado en " + (Mathf.Round(tiempototal * 10f) / 10f) + " segundos");
					// Earns the card when the rounded time beats segundoscarta. For example, a
					// limit of 30 and a time of 28.46 (rounded to 28.5) earn it. The flags are
					// saved immediately, and the card image appears from the next GUI pass because
					// the display check above runs first.
					if (numcarta > 0 && cartaganada[numcarta - 1] == 0 && interfaz.segundoscarta > Mathf.Round(tiempototal * 10f) / 10f)
					{
						cartaganada[numcarta - 1] = 1;
						cartasacada = 1;
						PlayerPrefs.SetInt("carta0", (int)cartaganada[0]);
						PlayerPrefs.SetInt("carta1", (int)cartaganada[1]);
						PlayerPrefs.SetInt("carta2", (int)cartaganada[2]);
						PlayerPrefs.SetInt("carta3", (int)cartaganada[3]);
					}
					// The "siguiente" button appears for stages below 17; after stage 17, the last,
					// the final message and "ver estela" show instead.
					if (niveltemp < 17)
					{
						if (GUI.Button(new Rect(Screen.width - modulo * 5, 0, modulo * 4, modulo), "siguiente", estilo))
						{
							// Advances to the next stage in fasestemp and loads it additively
							// after destroying the current root.
							cartasacada = 0;
							Time.timeScale = velocidad;
							niveltemp++;
							Destroy(fasecargada);
							interfaz.finpartida = 0;
							estado = "juego";
							tiempototal = 0;
							Application.LoadLevelAdditive(fasestemp[niveltemp]);
							tiempotemp = 0;
						}
					}
					else if (niveltemp == 17)
					{
						// After the last stage, a closing message replaces "siguiente", and "ver
						// estela" goes straight to the stele pages.
						GUI.Box(new Rect(modulo * 2, modulov * 2, modulo * 8, modulo * 5), "Por fin has aplastado al ladrón definitivamente, como prometia la profecia de Kahn-Sino, escrita en piedra en la estela de Mah-Txaka que puedes ver a partir de ahora en tu album", estilotexto_encaja);
						if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 7, modulo * 4, modulo), "ver estela", estilo))
						{
							interfaz.pause = -1;
							niveltemp = 101;
							estado = "estela";
							camarainterf.gameObject.active = true;
							fondomenu.gameObject.active = true;
							cartasacada = 0;
							Time.timeScale = velocidad;
							Destroy(fasecargada);
						}
					}
				}
				else if (interfaz.finpartida == 1)
					escribir("¡Le has dejado escapar!");
			}
		}
		else
		{
			// Every menu screen shares the background and a title banner across the full width,
			// one third of the width tall.
			fondomenu.gameObject.active = true;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width / 3), rotulo);
			if (estado == "inicio")
			{
				if (interfaz.sonido > 0 && !audio.isPlaying)
					audio.Play();
				// The cylinder turns back toward 0 degrees at 30 degrees per second, and the menu
				// buttons appear only once it is within 1 degree.
				if (cilindro.transform.localEulerAngles.y > 1)
				{
					float giro = cilindro.transform.localEulerAngles.y - Time.deltaTime * 30;
					Vector3 localEulerAngles = cilindro.transform.localEulerAngles;
					localEulerAngles.y = giro;
					cilindro.transform.localEulerAngles = localEulerAngles;
				}
				else
				{
					if (GUI.Button(new Rect(Screen.width / 2 - modulo * 4, modulov * 3, modulo * 4, modulo), "ayuda", estilo))
					{
						ayudaindice = 0;
						estado = "ayuda";
					}
					if (GUI.Button(new Rect(Screen.width / 2, modulov * 3, modulo * 4, modulo), "Configurar", estilo))
						estado = "configurar";
					if (GUI.Button(new Rect(Screen.width / 2 - modulo * 4, modulov * 3 + modulo, modulo * 4, modulo), "Mi área", estilo))
						estado = "miarea";
					if (GUI.Button(new Rect(Screen.width / 2, modulov * 3 + modulo, modulo * 4, modulo), "Jugar", estilo))
					{
						niveltemp = 101;
						estado = "elegirfase";
					}
					if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Salir", estilo))
					{
						// Saves times and cards before the quit confirmation.
						grabardatos();
						estado = "salir";
					}
				}
			}
			if (estado == "miarea")
			{
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 2, modulo * 4, modulo), "álbum", estilo))
					estado = "album";
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 3.2f, modulo * 4, modulo), "Ranking", estilo))
				{
					estado = "ranking";
					// Starts the download. The ranking screen draws nothing from words until the
					// coroutine has filled it.
					StartCoroutine(ranking());
				}
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 4.4f, modulo * 4, modulo), "Login", estilo))
					estado = "login";
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 5.2f, modulo * 4, modulo), "borrar estado", estilo))
					estado = "borrardatos";
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, modulov * 6.4f, modulo * 4, modulo), "records", estilo))
					estado = "records";
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "inicio";
			}
			if (estado == "configurar")
			{
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 3, modulov * 2, modulo * 6, modulo), textsound, estilo))
				{
					// Sound and control toggles flip the sign of the interfaz statics between 1
					// and -1. Music is paused or resumed here and the button label is updated to
					// match.
					interfaz.sonido *= -1;
					if (interfaz.sonido < 1)
					{
						textsound = "Musica: Desactivada";
						audio.Pause();
					}
					else
					{
						textsound = "Musica: Activada";
						audio.Play();
					}
				}
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 3, modulov * 3.2f, modulo * 6, modulo), config, estilo))
				{
					interfaz.control *= -1;
					if (interfaz.control > 0)
						config = "Control: Táctil";
					else
						config = "Control: Movimiento";
				}
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 3, modulov * 4.4f, modulo * 6, modulo), textsoundef, estilo))
				{
					interfaz.sonidoef *= -1;
					if (interfaz.sonidoef < 1)
						textsoundef = "Sonido: Desactivado";
					else
						textsoundef = "Sonido: Activado";
				}
				if (GUI.Button(new Rect(Screen.width / 2 - modulo * 3, modulov * 5.6f, modulo * 6, modulo), modo, estilo))
				{
					facil *= -1;
					if (facil > 0)
						modo = "Modo:Debug";
					else
						modo = "Modo:Normal";
				}
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "inicio";
			}
			if (estado == "ayuda")
			{
				// Help pages 0 to 6 are stepped with the arrows, and the index is clamped at both
				// ends. panayuda and textayuda need at least 7 entries.
				GUI.DrawTexture(new Rect(modulo * 6, modulov * 3, modulo * 5, modulo * 5), panayuda[(int)ayudaindice]);
				GUI.Box(new Rect(modulo * 1.3f, modulov * 4, modulo * 5, modulo * 5), textayuda[(int)ayudaindice], estilotexto_mini);
				if (ayudaindice < 6)
				{
					if (GUI.Button(new Rect(Screen.width - modulo, Screen.height / 2, modulo, modulo), pauseplay, estilo))
					{
						if (ayudaindice < 6)
							ayudaindice += 1;
					}
				}
				if (ayudaindice > 0)
				{
					if (GUI.Button(new Rect(0, Screen.height / 2, modulo, modulo), pauseplayinv, estilo))
					{
						if (ayudaindice > 0)
							ayudaindice -= 1;
					}
				}
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "inicio";
			}
			if (estado == "estela")
			{
				// The stele screen keeps turning the cylinder back toward 0 degrees, like the
				// start screen, but its pages show without waiting.
				if (cilindro.transform.localEulerAngles.y > 1)
				{
					float giro = cilindro.transform.localEulerAngles.y - Time.deltaTime * 30;
					Vector3 localEulerAngles = cilindro.transform.localEulerAngles;
					localEulerAngles.y = giro;
					cilindro.transform.localEulerAngles = localEulerAngles;
				}
				// Stele pages 0 to 9, clamped the same way, so panestela and textestela need at
				// least 10 entries.
				GUI.DrawTexture(new Rect(modulo * 6, modulov * 3, modulo * 5, modulo * 5), panestela[(int)estelaindice]);
				GUI.Box(new Rect(modulo * 1.2f, modulov * 4, modulo * 6, modulo * 5), textestela[(int)estelaindice], estilotexto_mini);
				if (estelaindice < 9)
				{
					if (GUI.Button(new Rect(Screen.width - modulo, Screen.height / 2, modulo, modulo), pauseplay, estilo))
					{
						if (estelaindice < 9)
							estelaindice += 1;
					}
				}
				if (estelaindice > 0)
				{
					if (GUI.Button(new Rect(0, Screen.height / 2, modulo, modulo), pauseplayinv, estilo))
					{
						if (estelaindice > 0)
							estelaindice -= 1;
					}
				}
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "album";
			}
			if (estado == "album")
			{
				GUI.Label(new Rect(modulo * 3, modulov * 2.5f, modulo * 8, modulov * 2), "Pulsa sobre las cartas que hayas ganado para ver su ficha", estilotexto);
				// The stele can be opened from the album once maxnivel reaches 9.
				if (maxnivel >= 9 && GUI.Button(new Rect(Screen.width - modulo * 4, Screen.height - modulo, modulo * 4, modulo), "Ver estela", estilo))
				{
					estelaindice = 0;
					estado = "estela";
				}
				// A won card is a button that opens its sheet; an unwon card shows iconcarta[4] as
				// a placeholder. Pressing the same icon twice closes the sheet again.
				if (cartaganada[0] != 0)
				{
					if (GUI.Button(new Rect(modulo * 1.5f, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[0], estilo))
					{
						cartatemp = 0;
						cerrarcarta *= -1;
					}
				}
				else
					GUI.DrawTexture(new Rect(modulo * 1.5f, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[4]);
				if (cartaganada[1] != 0)
				{
					if (GUI.Button(new Rect(modulo * 4, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[1], estilo))
					{
						cartatemp = 1;
						cerrarcarta *= -1;
					}
				}
				else
					GUI.DrawTexture(new Rect(modulo * 4, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[4]);
				if (cartaganada[2] != 0)
				{
					if (GUI.Button(new Rect(modulo * 6.5f, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[2], estilo))
					{
						cartatemp = 2;
						cerrarcarta *= -1;
					}
				}
				else
					GUI.DrawTexture(new Rect(modulo * 6.5f, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[4]);
				if (cartaganada[3] != 0)
				{
					if (GUI.Button(new Rect(modulo * 9, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[3], estilo))
					{
						cartatemp = 3;
						cerrarcarta *= -1;
					}
				}
				else
					GUI.DrawTexture(new Rect(modulo * 9, Screen.height / 2 - modulov, modulo * 2, modulo * 2), iconcarta[4]);
				if (cerrarcarta > 0)
					muestracarta(cartatemp);
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "miarea";
			}
			if (estado == "elegirfase")
			{
				// Entering stage selection turns the cylinder toward 180 degrees. Stage choice
				// appears only after the cylinder reaches 180.
				Time.timeScale = velocidad;
				if (cilindro.transform.localEulerAngles.y < 180)
				{
					float giro = cilindro.transform.localEulerAngles.y + Time.deltaTime * 30;
					Vector3 localEulerAngles = cilindro.transform.localEulerAngles;
					localEulerAngles.y = giro;
					cilindro.transform.localEulerAngles = localEulerAngles;
				}
				else
				{
					GUI.Label(new Rect(modulo * 3, modulov * 2.5f, modulo * 9, modulov * 2), textofase[flecha.indice], estilotexto);
					if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
						estado = "inicio";
					// The right arrow shows only below maxnivel and stops at 18, so the reachable
					// stage is the lower of maxnivel and 18.
					if (flecha.indice < maxnivel)
					{
						if (GUI.Button(new Rect(Screen.width - modulo, Screen.height / 2, modulo, modulo), pauseplay, estilo))
						{
							if (flecha.indice < 18)
								flecha.indice++;
						}
					}
					if (flecha.indice > 0)
					{
						if (GUI.Button(new Rect(0, Screen.height / 2, modulo, modulo), pauseplayinv, estilo))
						{
							if (flecha.indice > 0)
								flecha.indice--;
						}
					}
					if (GUI.Button(new Rect(Screen.width - modulo * 4, Screen.height - modulo, modulo * 4, modulo), "Jugar", estilo))
					{
						// temp = 0 lets the stage-14 intro show. interfaz.tiempo stamps the start
						// time that ganar subtracts.
						temp = 0;
						niveltemp = flecha.indice;
						tiempototal = 0;
						tiempotemp = 0;
						estado = "juego";
						interfaz.tiempo = Time.time;
						Application.LoadLevelAdditive(fasestemp[niveltemp]);
					}
					// The extra stage always loads fasestemp[10] and is offered when all four
					// cards are won or facil is on.
					if (facil > 0 || cartaganada[0] + cartaganada[1] + cartaganada[2] + cartaganada[3] == 4)
					{
						if (GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "Jugar extra", estilo))
						{
							temp = 0;
							niveltemp = 10;
							tiempototal = 0;
							tiempotemp = 0;
							estado = "juego";
							interfaz.tiempo = Time.time;
							Application.LoadLevelAdditive(fasestemp[10]);
						}
					}
				}
			}
			if (estado == "login")
			{
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "miarea";
				// Each text field is capped at 25 characters; str shows the last server reply
				// below the form.
				GUI.BeginGroup(new Rect(10, 10, Screen.width - 10, Screen.height / 4 * 3), fondoranking);
				GUI.Label(new Rect(50, 50, 100, 20), "User", estilotexto);
				user = GUI.TextField(new Rect(50, 80, 150, 20), user, 25);
				GUI.Label(new Rect(230, 50, 100, 20), "pass", estilotexto);
				pass = GUI.TextField(new Rect(230, 80, 100, 20), pass, 25);
				if (GUI.Button(new Rect(340, 80, modulo * 4, modulo), "Login", estilo))
				{
					// Login and Registro both post the same form and differ only in which of the
					// two flags is "1".
					registro = "0";
					login = "1";
					StartCoroutine(enviar());
				}
				GUI.Label(new Rect(50, 100, 100, 20), "email", estilotexto);
				email = GUI.TextField(new Rect(50, 130, 200, 20), email, 25);
				if (GUI.Button(new Rect(340, 130, modulo * 4, modulo), "Registro", estilo))
				{
					login = "0";
					registro = "1";
					StartCoroutine(enviar());
				}
				GUI.Label(new Rect(50, 150, 200, 40), str, estilotexto);
				GUI.EndGroup();
			}
			if (estado == "ranking")
			{
				GUI.BeginGroup(new Rect(10, 10, 450, 300), fondoranking);
				if (words != null)
				{
					// Shows at most 20 entries: indices 0 to 9 in the left pair of columns, 10 to
					// 19 in the right pair. Odd entries are raised 20 px, so index 1 sits at y 55
					// next to index 0 at y 60.
					for (int z = 0; z < 10 && z < words.Length; z += 2)
						GUI.Label(new Rect(50, 60 + 15 * z, 100, 20), words[z], estilotexto);
					for (int z = 1; z < 10 && z < words.Length; z += 2)
						GUI.Label(new Rect(150, 60 + 15 * z - 20, 100, 20), words[z], estilotexto);
					for (int z = 10; z < 20 && z < words.Length; z += 2)
						GUI.Label(new Rect(250, 60 + 15 * (z - 10), 100, 20), words[z], estilotexto);
					for (int z = 11; z < 20 && z < words.Length; z += 2)
						GUI.Label(new Rect(350, 60 + 15 * (z - 10) - 20, 100, 20), words[z], estilotexto);
				}
				GUI.EndGroup();
				if (GUI.Button(new Rect(0, Screen.height - modulo, modulo * 4, modulo), "Volver", estilo))
					estado = "miarea";
			}
		}
	}

	public virtual void grabardatos()
	{
		// Writes the 19 best times and the four card flags. maxnivel is saved separately, by ganar
		// and by the data reset.
		for (int z = 0; z < 19; z++)
		{
			string nombre = "tiempo" + z;
			PlayerPrefs.SetFloat(nombre, misrecords[z]);
			print(nombre);
		}
		PlayerPrefs.SetInt("carta0", (int)cartaganada[0]);
		PlayerPrefs.SetInt("carta1", (int)cartaganada[1]);
		PlayerPrefs.SetInt("carta2", (int)cartaganada[2]);
		PlayerPrefs.SetInt("carta3", (int)cartaganada[3]);
	}

	/// <summary>
	/// Takes the elapsed time once, on the first call, because tiempototal is 0 then. The new time
	/// replaces the stored one when it is better or none is stored. The furthest stage advances only
	/// when the unlocked frontier is beaten, and is capped at 18.
	/// </summary>
	public virtual void ganar()
	{
		if (tiempototal == 0)
			tiempototal = Time.time - interfaz.tiempo;
		// A new time replaces the record when it is lower or none exists. For example, a record of
		// 25.0 and a time of 23.1 store 23.1, while a record of 0 always takes the new time.
		if (tiempototal < misrecords[niveltemp] || misrecords[niveltemp] == 0)
			misrecords[niveltemp] = tiempototal;
		print(tiempototal);
		// Only beating the frontier stage unlocks the next one. With maxnivel 5, winning stage 5
		// raises it to 6, while winning stage 3 changes nothing.
		if (maxnivel == niveltemp)
		{
			if (maxnivel < 18)
				maxnivel++;
			PlayerPrefs.SetInt("maxnivel", maxnivel);
		}
	}

	public virtual void escribir(string mensaje)
	{
		// Draws a message panel. It must be called during OnGUI, which is the only place it is
		// used.
		GUI.DrawTexture(new Rect(modulo, modulov * 3, modulo * 10, modulo * 2), fondomensajes);
		GUI.Label(new Rect(modulo * 3.5f, modulov * 4, modulo * 8, modulo * 4), mensaje, estilotexto);
	}

	public virtual IEnumerator enviar()
	{
		// Posts the form to the login URL, sending the password as both "pass" and "pass2". Once
		// the request finishes, the response text goes to str for the login screen.
		WWWForm form = new WWWForm();
		form.AddField("login", login);
		form.AddField("registro", registro);
		form.AddField("user", user);
		form.AddField("email", email);
		form.AddField("pass", pass);
		form.AddField("pass2", pass);
		WWW hs_post = new WWW(url, form.data);
		yield return hs_post;
		str = hs_post.text;
		print(str);
	}

	public virtual IEnumerator ranking()
	{
		// Downloads the ranking text and splits it on commas. Empty fields stay as empty strings,
		// and the whole list replaces words once the download finishes.
		www = new WWW(urlr);
		yield return www;
		texto = www.text;
		words = texto.Split(new char[]
		{
			','
		});
	}

	/// <summary>
	/// temp must hold a boxed number from 0 to 3 that indexes carta. The close button appears only
	/// outside play.
	/// </summary>
	public virtual void muestracarta(object temp)
	{
		// Callers pass cartatemp as a boxed float or numcarta - 1 as a boxed int, and
		// Convert.ToInt32 accepts both, rounding the float.
		GUI.DrawTexture(new Rect(0, modulov / 2, modulo * 12, modulo * 6), carta[System.Convert.ToInt32(temp)]);
		if (estado != "juego" && GUI.Button(new Rect(Screen.width / 2 - modulo * 2, Screen.height - modulo, modulo * 4, modulo), "cerrar", estilo))
			cerrarcarta *= -1;
	}

	public virtual void Main()
	{
		// Fills the help and stele texts by index, so textayuda must already hold 7 slots and
		// textestela 10.
		textayuda[0] = "Eres Mah-Trakka, dios de los pesados, soberano de marmol, que concedes milagros a quien te reza con insistencia. Duermes en tu morada de piedra  pero alguien viene a turbar tu paz.";
		textayuda[1] = "Un infame saqueador de templos ha robado los tesoros de la antigua cultura Plash-Ta, fuente de tu poder. Debes aplastarlo antes que salga de tus dominios";
		textayuda[2] = "Mueve la roca inclinando el templo a un lado u otro y chafa al ladrón antes de que consiga escapar.";
		textayuda[3] = "No juegues con el móvil demasiado vertical o la roca no rodará bien.";
		textayuda[4] = "Tambien puedes usar el dedito (tienes varios al final de la mano) activando la fúncion tactíl en 'configurar'";
		textayuda[5] = "Pulsando pausa durante el juego podrás cambiar la vista para estudiar el escenario o jugar de otra forma. Un nivel arriba a la izquierda te indica la inclinación";
		textayuda[6] = "Hay 4 fases especiales marcadas en rojo en el mapa, si las completas rapidamente, ganaras la carta de un tesoro robado, cuando consigas las 4, podras jugar una fase extra";
		textestela[0] = "SAGA DE KAHN-SINO, PROFECIA PLASH-TA GRABADA EN PIEDRA:\n\nEstará distraido Mah-Trakka,\nquiza haciendo caca";
		textestela[1] = "Un miserable robará su tesoro, \nde joyas, plomo plastico y oro";
		textestela[2] = "El gran Mah-Trakka se cabrea, \n¡Un terremoto todo lo menea!";
		textestela[3] = "El saqueador sale por patas, \n¡Si le pilla le mata!";
		textestela[4] = "El Dios le manda una roca, \n¡Su tesoro no se toca!";
		textestela[5] = "Pobre memo, ¡Huye por el templo, \nsi aún estas a tiempo!";
		textestela[6] = "Pobre tonto ¡Huye por las minas, \nescapa pronto!";
		textestela[7] = "Pobre iluso ¡Huye por las selvas \nsi es que fuerzas conservas!";
		textestela[8] = "Mah-Trakka llegara a tu casa, \ncon su fúria a veces se pasa";
		textestela[9] = "Y te chafará sin remordimiento, \nmoriras con mucho sufrimiento";
	}
}
