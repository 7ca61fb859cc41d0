/*
 * Drives the whole menu and in-game interface of the game through Unity's immediate-mode OnGUI,
 * choosing which screen to draw from the static string estado. Start loads the saved best times,
 * won cards, remaining play time and highest unlocked level from PlayerPrefs, and sizes fonts from
 * the screen. Each OnGUI pass then draws only the branch for the current estado, and its buttons
 * change estado. Levels are loaded additively by name from fasestemp and removed by destroying the
 * object found as "padre". Results arrive through the static finpartida (0 playing, 1 lost, 2 won,
 * 5 time out), which FixedUpdate uses for end sounds and OnGUI for result panels. The coroutines
 * enviar, enviarecords, ranking and PingMe post forms and write the replies into message strings
 * that later OnGUI passes draw.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class interfaz : MonoBehaviour {
/// <summary>
/// Played once when a level is lost (finpartida 1), if effects are on.
/// </summary>
public AudioClip fail;
/// <summary>
/// Played once when a level is won (finpartida 2), if effects are on.
/// </summary>
public AudioClip risa;
/// <summary>
/// Click sound that pulsar plays on every button press.
/// </summary>
public AudioClip blip;
/// <summary>
/// Time.timeScale restored whenever play resumes; 1.4 makes game time run 40% faster than real
/// time.
/// </summary>
static public float velocidad=1.4f;
/// <summary>
/// Cleared when a level starts and set to 1 by the pause button; an unpaused frame restores
/// timeScale only when this is 1 and no card offer is pending.
/// </summary>
static public float temp=1;
/// <summary>
/// Sign toggle: negative means running, positive means paused; the pause button multiplies it by
/// -1.
/// </summary>
static public float pause=-1;
/// <summary>
/// Sign toggle between motion control (negative) and touch control (positive); here it only changes
/// the button label.
/// </summary>
static public float control=-1;
/// <summary>
/// One-shot latch for the end clips: reset to 0 on every running frame, set to 1 once the win or
/// loss clip has played.
/// </summary>
static public float tempsonido;
/// <summary>
/// Music plays while positive; the configuration button flips the sign.
/// </summary>
static public int sonido=1;
/// <summary>
/// Effect clips play while positive; the configuration button flips the sign.
/// </summary>
static public int sonidoef=1;
/// <summary>
/// Layout unit of one twelfth of the screen width, set in Start; most rectangles are multiples of
/// it.
/// </summary>
static public float modulo;
/// <summary>
/// Layout unit of one tenth of the screen height, set in Start.
/// </summary>
static public float modulov;
/// <summary>
/// When positive, every result screen takes the win branch and the extra-level button is always
/// offered.
/// </summary>
static public int facil=-1;
/// <summary>
/// 1 turns on the countdown clock, the buy buttons and the extra help page.
/// </summary>
public int demo=1;
static public float maxvel=12;
static public int accion=1;
public string jugador="";
/// <summary>
/// Set to 1 by Login or Registro so the login screen can warn when no reply has come after 5
/// seconds.
/// </summary>
public int pulsado;
/// <summary>
/// Remaining play seconds, recomputed on each OnGUI pass of a level as tiempojuego minus the
/// elapsed time.
/// </summary>
public float muestra;
public string conexion="desconectado";
public string msjranking="Cargando...";
public string str="";
/// <summary>
/// Endpoint that enviar posts login and registration forms to.
/// </summary>
private string url = "https://intranet.portal.example/saladejuegoslogin.php";
public float indice=0;
public float indiceb=0;
/// <summary>
/// Endpoint that enviarecords posts the summed times to.
/// </summary>
private string urlrecords = "http://intranet.portal.example/saladejuegos.php";
public string user="";
public string pass="";
/// <summary>
/// "1" when the last request was a login; enviar adds the login field only then.
/// </summary>
public string login="0";
/// <summary>
/// "1" when the last request was a registration; also selects the reminder text in the logged-in
/// panel.
/// </summary>
public string registro="0";
public string email="";
/// <summary>
/// Five characters cut from the login reply and sent as the user field with records; "no" while
/// logged out.
/// </summary>
public string id="no";
static private int[] miscartas=new int[4];
/// <summary>
/// Best time per level index, persisted as PlayerPrefs "tiempo0" to "tiempo18"; 0 means no time
/// yet.
/// </summary>
public float[] misrecords=new float[19];
public string nombre;
public string textotiempo;
public string msjrecords;
public string msjlogin;
public GUIStyle fondorecords;
private string secretKey = "YOUR_SECRET_KEY";
/// <summary>
/// Game identifier sent with both the records and the ranking forms.
/// </summary>
private string juego="6";
private int nivel;
private float record;
private string stamp;
/// <summary>
/// Remaining play seconds of the timed mode; 300 for a fresh state and saved under "tiempojuego"
/// whenever a level ends.
/// </summary>
public int tiempojuego = 300;
public float tiemporel;
/// <summary>
/// Time.time when the current level's clock started; 0 means not started, and it is cleared on
/// every result.
/// </summary>
private float startTime = 0;
public string textTime;
public float guiTime;
public string text;
public int minutes;
public int seconds;
public int fraction;

public string strrank="";
public string urlr = "http://intranet.portal.example/saladejuegos.php";
private Texture2D pausetex;
public Texture2D pauseplay;
public Texture2D pauseplayinv;
public Texture2D pausepause;
public Texture2D rotulo;
public Texture2D boton;
public Texture2D fondoranking;
public Texture2D creditos;
public Texture2D[] bandactual=new Texture2D[10];
public Texture2D fondomensajes;
/// <summary>
/// Full-size card images, indexed 0 to 3.
/// </summary>
public Texture2D[] carta=new Texture2D[4];
/// <summary>
/// Card icons 0 to 3 for won cards, plus index 4 as the placeholder drawn for cards not yet won.
/// </summary>
public Texture2D[] iconcarta=new Texture2D[5];
/// <summary>
/// One-based card offered by the loaded level; while above 0 and that card is not won, play freezes
/// behind the offer panel.
/// </summary>
static public int sacacarta;
/// <summary>
/// Time limit in seconds for winning the offered card.
/// </summary>
static public int segundoscarta;
/// <summary>
/// One-based card accepted from the offer; checked against tiempototal after a win.
/// </summary>
static public int numcarta;
/// <summary>
/// Sign toggle for the album's card panel: positive shows card cartatemp.
/// </summary>
private float cerrarcarta=-1;
private float cartatemp;
/// <summary>
/// Set to 1 when a card was won on the current result screen, so the card is shown instead of the
/// time message.
/// </summary>
public float cartasacada=0;
/// <summary>
/// Camera pitch in degrees chosen with the pause slider, between 1 and 45.
/// </summary>
static public float angcamara;
public GameObject origencamara;
public GameObject camarainterf;
public GameObject fasecargada;
/// <summary>
/// Result code: 0 running, 1 lost, 2 won, 5 play time used up.
/// </summary>
static public int finpartida;
static public int fase;
static public string estado;
/// <summary>
/// Level index into fasestemp and misrecords; 101 means no level, 16 is the last normal level and
/// 17 the extra one.
/// </summary>
public int niveltemp=101;
public AudioClip otherClip;

/// <summary>
/// Scene names loaded additively, indexed by niveltemp.
/// </summary>
public string[] fasestemp;

public string config="Control: Movimiento";
public string textsound="Musica: Activada";
public string textsoundef="Sonido: Activado";
public string modo="Modo:Normal";
/// <summary>
/// Becomes 1 once the extra-level intro or a card offer has been dismissed, so that panel is not
/// drawn again.
/// </summary>
public int perseguiratemp = 0;
//selector de ayuda
static public float ayudaindice=0;
public Texture2D[] panayuda;
public string[] textayuda;
public string[] textofase;
/// <summary>
/// Current stele page, 0 to 9, index into panestela and textestela.
/// </summary>
public float estelaindice=0;
public Texture2D[] panestela;
public string[] textestela;
public GameObject fondomenu;
static public int cambiarfase;
static public int elijefase;
/// <summary>
/// Set to 1 on the stele screen; keeps the ending panel after level 16 from being offered again.
/// </summary>
public float completo=0;
/// <summary>
/// Ranking reply split at commas, read as name and value pairs; words[1] equal to "no" means
/// nothing loaded yet.
/// </summary>
public string[] words;
/// <summary>
/// Seconds from level start to win, computed once by ganar and cleared before each new level.
/// </summary>
public float tiempototal;
public string tiempototaltxt;
public string mensaje;
/// <summary>
/// Time.time when the current level was launched; ganar measures from it.
/// </summary>
static public float tiempo;
/// <summary>
/// Time.time stamp for the login and ranking timeouts and for the short delay before the result
/// freeze; 0 means not yet stamped.
/// </summary>
public float tiempotemp=0;
/// <summary>
/// Pass counter that delays result messages in escribir; cleared on the level selection screen.
/// </summary>
public float tiempotemptext=0;
public GUIStyle estilotexto=new GUIStyle();
public GUIStyle estilotexto_form=new GUIStyle();
public GUIStyle estilotexto_mini=new GUIStyle();
public GUIStyle estilotexto_records=new GUIStyle();
public GUIStyle estilotexto_records_mini=new GUIStyle();
public GUIStyle estilotexto_recordsap=new GUIStyle();
public GUIStyle estilocrono=new GUIStyle();
public GUIStyle estilotexto_encaja=new GUIStyle();
public GUIStyle estilo;
public GUIStyle estilocentrado;
public GUISkin customSkin;
public Rigidbody bolatemp;
/// <summary>
/// Menu object turned about Y: the start screen waits until it is back near 0 degrees, level
/// selection until it reaches 180.
/// </summary>
public Transform cilindro;
public GameObject mapa;
static public int empezado;
/// <summary>
/// Number of unlocked levels; indices below it have times and may be selected.
/// </summary>
static public int maxnivel;
	public WWW www;
public string texto;

public GameObject guitt;

private string rankstr = "";
private string rankurl = "http://intranet.portal.example/saladejuegos.php";
private float startTim;
private int TimeOut = 10;//seconds to wait to determine connection lost
/// <summary>
/// Cleared by PingMe when the ping times out, which stops it from starting ranking.
/// </summary>
private bool connection = true;


/// <summary>
/// Won flag per card (0 or 1) kept as floats, persisted as the ints "carta0" to "carta3".
/// </summary>
static public float[] cartaganada=new float[4];

public virtual void Start() {
		// Placeholders for ranking entries 2 to 20 until a reply arrives; words must hold at least
		// 21 entries.
		for(int i=2;i<21;i++)
		words[i]="...";

	
		// Loads each level's best time; a missing key reads as 0, meaning no time.
		for(int i=0;i<19;i++){
       string x = "tiempo"+i;
       misrecords[i] = PlayerPrefs.GetFloat(x);
    	}
	
	cartaganada[0]=PlayerPrefs.GetInt("carta0");
	cartaganada[1]=PlayerPrefs.GetInt("carta1");
	cartaganada[2]=PlayerPrefs.GetInt("carta2");
	cartaganada[3]=PlayerPrefs.GetInt("carta3");
	// Saved remaining time is only trusted once level index 1 has a time; otherwise a fresh 300
	// seconds is used.
	if(misrecords[1] >0.1f)
	tiempojuego=PlayerPrefs.GetInt("tiempojuego");
	else
	tiempojuego=300;
		// Keeps the display awake, since motion control gives no touch input.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Keeps this object if the scene is replaced; levels are loaded additively under it.
		DontDestroyOnLoad(transform.gameObject);
		estado="inicio";
		pause=-1;
		sonido=1;
		sonidoef=1;
		maxnivel=PlayerPrefs.GetInt("maxnivel");


		Time.timeScale=velocidad;
		niveltemp=101;
		tiempotemp=0;
		audio.Play();
		// Integer division sizes the layout units, e.g. 1280 by 720 gives modulo 106 and modulov
		// 72.
		modulo=Screen.width/12;
		modulov=Screen.height/10;
		// Font sizes scale with the screen so text keeps its proportion to the layout units.
		estilo.fontSize=Screen.height/10;
		estilotexto.fontSize=Screen.width/20;
		estilotexto_form.fontSize=Screen.width/30;
		estilotexto_mini.fontSize=Screen.width/28;
		estilocentrado.fontSize=Screen.width/15;
		estilocrono.fontSize=Screen.width/20;
		estilotexto_encaja.fontSize=Screen.width/22;
		estilotexto_records.fontSize=Screen.width/26;
		estilotexto_records_mini.fontSize=Screen.width/30;
		estilotexto_recordsap.fontSize=Screen.width/24;
	}

/// <summary>
/// Only logs the failure.
/// </summary>
public virtual void OnFailedToConnect(NetworkConnectionError error) {
		print(("Could not connect to server: "+error));
	}

/// <summary>
/// Plays the win or loss clip once per result: tempsonido blocks repeats until a running frame
/// resets it to 0.
/// </summary>
public virtual void  FixedUpdate() {
    if (finpartida == 2)
    {
        if (tempsonido == 0 && sonidoef>0) {
            AudioSource.PlayClipAtPoint(risa, transform.position,10);
            tempsonido = 1;
        }
    }
    if (finpartida == 1 && sonidoef>0 && tempsonido==0)
    {
        AudioSource.PlayClipAtPoint( fail, transform.position,10);
        tempsonido=1;
    }
}
/// <summary>
/// Runs several times per frame (layout and repaint events); a button changing estado takes effect
/// on the following pass.
/// </summary>
public virtual void  OnGUI() {
		GUI.skin = customSkin ;
		// Exit screen: credits plus a real quit and a way back to the start screen.
		if(estado=="salir"){
			GUI.DrawTexture(new Rect(0, Screen.height/2-modulo*4.5f, modulo*12, modulo*12), creditos);
			if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "Salir de verdad",estilo)) {
				pulsar();
				Application.Quit();
			}
			
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
				estado="inicio";
			}
		}
		// Best times in three columns of six; levels at or above maxnivel show "..." in the dimmed
		// style, and index 17 is labelled as the extra level.
		if(estado=="records"){
			GUI.BeginGroup (new Rect (modulo,modulov*2.5f , modulo*10,modulov*7 ),fondorecords);
				GUI.Label(new Rect (modulo*2,(modulov/2) , modulov*6,modulov ),msjrecords,estilotexto_records);
				for(int i=0;i<6;i++){
				// Rounds to one decimal, e.g. 12.34 gives Round(123.4) = 123, then 12.3.
				textotiempo="Fase "+(i+1)+": "+Mathf.Round(misrecords[i]*10)/10+"s.";
				if(i<maxnivel)
				GUI.Label(new Rect (modulo,modulov*1.8f+modulov*i*0.7f , modulov*3,30),textotiempo,estilotexto_records);
				else{
				textotiempo="Fase "+(i+1)+": ... ";
				GUI.Label(new Rect (modulo,modulov*1.8f+modulov*i*0.7f , modulov*3,30),textotiempo,estilotexto_recordsap);
					}
				}
				for(int i=6;i<12;i++){
				textotiempo="Fase "+(i+1)+": "+Mathf.Round(misrecords[i]*10)/10+"s.";
				if(i<maxnivel)
				GUI.Label(new Rect (modulo*4,modulov*1.8f+modulov*0.7f*(i-6) , modulov*3,30),textotiempo,estilotexto_records);
				else{
				textotiempo="Fase "+(i+1)+": ... ";
				GUI.Label(new Rect (modulo*4,modulov*1.8f+modulov*0.7f*(i-6) , modulov*3,30),textotiempo,estilotexto_recordsap);
					}
				}
				for(int i=12;i<18;i++){
				textotiempo="Fase "+(i+1)+": "+Mathf.Round(misrecords[i]*10)/10+"s.";
				if(i<maxnivel){
					if(i==17)
					textotiempo="Fase extra"+": "+Mathf.Round(misrecords[i]*10)/10+"s.";
				GUI.Label(new Rect (modulo*7,modulov*1.8f+modulov*0.7f*(i-12) , modulov*3,30),textotiempo,estilotexto_records);
					}
				else{
				textotiempo="Fase "+(i+1)+": ... ";
							if(i==17)
					textotiempo="Fase "+"extra"+": ... ";
				GUI.Label(new Rect (modulo*7,modulov*1.8f+modulov*0.7f*(i-12) , modulov*3,30),textotiempo,estilotexto_recordsap);
					}
				}
			
			GUI.EndGroup();
			// Starts enviarecords by name; its progress and outcome appear in msjrecords on this
			// screen.
			if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Enviar",estilo)) {
				pulsar();
				StartCoroutine("enviarecords");
			}
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
				estado="miarea";
			}
		}
		
		// Login screen: tiempotemp is stamped on the first pass so the 5-second warning counts
		// from arrival.
		if(estado=="login"){
		if (tiempotemp==0) 
		tiempotemp=Time.time;
			if(Time.time-tiempotemp>5 && str=="" && pulsado==1)
			msjlogin="Problemas de conexión";
			
			// indiceb is where "user" appears in the last reply; below 1, including no reply, the
			// form is shown, otherwise the logged-in panel.
			if(indiceb<1){
			GUI.BeginGroup (new Rect (modulo*1.5f,modulov*2.5f , modulo*9,modulov*5 ),fondorecords);
				GUI.Label(new Rect (modulo*3,modulov/2.8f , modulov*4,modulov ),msjlogin,estilotexto_records);
				GUI.Label(new Rect (modulo,modulov , 100,20 ),"User",estilotexto);
				user=GUI.TextField(new Rect(modulo, modulov+modulov*0.7f, modulov*5,20), user, 25,estilotexto_form);
				GUI.Label(new Rect (modulov*7,modulov , 100,20 ),"Pass",estilotexto);
				pass=GUI.TextField(new Rect(modulov*7, modulov+modulov*0.7f, modulov*4,20), pass, 25,estilotexto_form);
				GUI.Label(new Rect (modulo,modulov+modulov*2 , 500,20 ),"E-mail  (solo para registro)",estilotexto);
				email =GUI.TextField(new Rect(modulo, modulov+modulov*2.7f, 350,20), email, 30,estilotexto_form);
			GUI.EndGroup();
				if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
					pulsar();
					estado="miarea";
				}
				// Marks a login, clears the timeout stamp and sends the form; Registro does the
				// same with the registration flag.
				if (GUI.Button(new Rect(modulo*4, Screen.height-modulo, modulo*4, modulo), "Login",estilo)) {
					pulsar();
					pulsado=1;
					tiempotemp=0;
					registro="0";
					login="1";
					StartCoroutine("enviar");
				}
				if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Registro",estilo)) {
					pulsar();
					pulsado=1;
					tiempotemp=0;
					login="0";
					registro="1";
					StartCoroutine("enviar");
				}
			}
			else{
				GUI.BeginGroup (new Rect (modulo*3,modulov*2.5f , modulo*6.5f,modulov*5 ),fondorecords);
				GUI.Label(new Rect (modulo,modulov/2 , modulov*4,modulov ),"Ya estás conectado",estilotexto_records);
				GUI.Label(new Rect (modulo,modulov*1.4f , 100,20 ),"User",estilotexto);
				GUI.Label(new Rect (modulo, modulov*1.4f+modulov*0.7f, modulov*5,20), user, estilotexto_records);
					if(registro=="1")
				GUI.Label(new Rect (modulo/2, modulov*3, modulov*3,20), "¡Recuerda verificarlo por mail \n antes de 10 dias!", estilotexto_records);
				else
					GUI.Label(new Rect (modulo/2, modulov*3, modulov*3,20), "¡Ya puedes enviar tu puntuación!", estilotexto_records);
			GUI.EndGroup();
				if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
					pulsar();
					estado="miarea";
				}
				// Logging out returns every credential and message field to its starting value.
				if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Desconectar",estilo)) {
					indice=0;
					indiceb=0;
					pass="";
					user="";
					login="0";
					registro="0";
					email="";
					id="no";
					msjlogin="Registro / Login";
					conexion="desconectado";
				}
			}
		}
		
	// Ranking screen: without the success title 7 seconds after arrival, the title turns to the
	// connection warning.
	if(estado=="ranking"){
		if (tiempotemp==0) 
		tiempotemp=Time.time;
		if (msjranking!="Los mejores jugadores" && Time.time-tiempotemp>7)
		msjranking="Problemas de conexión";
		if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
					pulsar();
					estado="miarea";
				}
				
				if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Ranking completo",estilo)) {
					pulsar();
					Application.OpenURL("http://portal.example/salajuegos/mahtrakka/");
				}
			GUI.BeginGroup (new Rect (modulo,modulov*2.5f , modulo*10,modulov*6 ),fondorecords);
			// A request is started on each pass while the title is not the success text; the title
			// switches once words[1] is no longer "no".
			if (msjranking!="Los mejores jugadores")
			StartCoroutine("ranking");
			GUI.Label(new Rect (modulo*3,modulov/2 , modulov*4,modulov ),msjranking,estilotexto_records);
			if(words[1]!="no"){
			msjranking="Los mejores jugadores";
			// Four columns of five rows: even entries 0 to 8, odd 1 to 9, even 10 to 18, odd 11 to
			// 19; e.g. words[4] and words[5] share the row modulov*2 + modulov/3*4.
			for(var i=0;i<10;i=i+2){
						if(i<words.Length)
				GUI.Label(new Rect (modulo/2, modulov*2+modulov/3*i , 200,20), words[i],estilotexto_records);
				
			}
			for(var j=1;j<10;j=j+2){
						if(j<words.Length)
				GUI.Label(new Rect (modulo*3.5f, modulov*2+modulov/3*(j-1) , 200,20), words[j],estilotexto_records);
				
			}
			for(var k=10;k<20;k=k+2){
						if(k<words.Length)
				GUI.Label(new Rect (modulo*5, modulov*2+modulov/3*(k-10) , 200,20), words[k],estilotexto_records);
				
			}
			for(var l=11;l<20;l=l+2){
						if(l<words.Length)
				GUI.Label(new Rect (modulo*8, modulov*2+modulov/3*(l-11) , 200,20), words[l],estilotexto_records);
				
			}
			}
			else
			msjranking="Leyendo...";
			
			GUI.EndGroup();
		
	}
	
	// Confirmed reset: clears unlocked levels, cards, remaining time, the stored owner name and
	// every best time, in PlayerPrefs and in memory.
	if(estado=="borrardatos"){
		GUI.Box (new Rect (modulo*2,modulov*2, modulo*8, modulo*5 ),"Todo tu progreso se perderá \n¿estas seguro?",estilocentrado);
		
		if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "Que si, borrar",estilo)) {
			pulsar();
					PlayerPrefs.SetInt("maxnivel", 0);
					maxnivel=0;
					PlayerPrefs.SetInt("carta0", 0);
        			PlayerPrefs.SetInt("carta1", 0);
        			PlayerPrefs.SetInt("carta2", 0);
        			PlayerPrefs.SetInt("carta3", 0);
        			PlayerPrefs.SetInt("tiempojuego", 300);
					PlayerPrefs.SetString("jugador","");
					cartaganada[0]=0;
        			cartaganada[1]=0;
        			cartaganada[2]=0;
        			cartaganada[3]=0;
					
				// Moves the level selector back to the first level.
				flecha.indice=0;
			for(int i=0;i<19;i++){
				misrecords[i]=0;
				nombre="tiempo"+i;
        		PlayerPrefs.SetFloat(nombre,0);
				}
				estado="miarea";
		}
		if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
			pulsar();
				estado="miarea";
		}
	}
	// Level screen: music stops and the clock is stamped on the first pass.
	if(estado=="juego"){
	
	 audio.Stop();
	if (startTime==0) 
		startTime=Time.time;
		
		// Countdown, e.g. muestra 125.37 gives minutes 2, seconds 5, fraction 37, shown as
		// "Tiempo:02:05:37"; red below 130 seconds, and below 0 ends play with code 5.
		if(demo==1){
		guiTime = Time.time - startTime;
		muestra =tiempojuego-guiTime;
		minutes = (int) (muestra / 60);
		seconds = (int) (muestra % 60);
		fraction = (int) (muestra * 100) % 100;
		if (muestra<0)
		finpartida=5;
		text = System.String.Format ("Tiempo:{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
		if (muestra<130)
		estilocrono.normal.textColor = Color.red;
		else
		estilocrono.normal.textColor = Color.white;
		GUI.Label (new Rect ((modulo), 5, modulo*3, modulo), text, estilocrono);
		}
		// Extra-level intro: timeScale 0 halts the level until Siguiente restores velocidad.
		if (niveltemp==17 && perseguiratemp==0){
		GUI.depth=0;
		Time.timeScale=0;
		GUI.depth=0;
		Time.timeScale=0;
			GUI.Box (new Rect (modulo,modulov*1, modulo*10, modulo*6 ),"'Cuidate de la ira de Mah-Trakka, pues es pesado entre los plastas y te perseguirá a lo largo de los siglos y los kilometros hasta ser complacido'\n Cronicas de Pel-Mah, tomo 24, libro 63",estilotexto);
			if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "Siguiente",estilo)) {
				pulsar();
				Time.timeScale=velocidad;
						perseguiratemp=1;
					}
			}
			else if (sacacarta>0 && cartaganada[sacacarta-1]==0){
				perseguiratemp=1;
				GUI.depth=0;
				Time.timeScale=0;

				GUI.Box (new Rect (modulo*2,modulov*4, modulo*8, modulo*2),"Si completas este nivel antes de "+segundoscarta+" segundos \nconseguiras una carta",estilocentrado);
				if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "Siguiente",estilo)) {
				pulsar();
						perseguiratemp=1;
						Time.timeScale=velocidad;
						numcarta=sacacarta;
						sacacarta=0;
					}
				}
			else {
		// With no panel open the level runs at normal speed; the pause button exists only while
		// finpartida is 0.
		Time.timeScale=velocidad;
		if (finpartida==0) {
				// Re-arms the end-sound latch for the next result.
				tempsonido=0;
					if (GUI.Button(new Rect(Screen.width-modulo, Screen.height-modulo, modulo, modulo), pausetex,estilo)) {
						pulsar();
						pause*=-1;
						temp=1;
					}
		}
		}		
		// Hides the menu background and menu camera during play.
		fondomenu.gameObject.active=false;
			camarainterf.gameObject.active=false;
			tiempototaltxt=tiempototal.ToString();
			
			// Paused: Volver abandons the level by destroying "padre" and returns to level
			// selection with music per sonido.
			if (pause>0){
			fasecargada=GameObject.Find("padre");
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					Time.timeScale=velocidad;
					pause=-1;
					niveltemp=101;
					estado="elegirfase";
					camarainterf.gameObject.active=true;
					fondomenu.gameObject.active=true;
					Destroy(fasecargada);
					if(sonido<1)
			audio.Pause();
			else
			audio.Play();
			
				}
					// Reasserted on every paused pass, overriding the velocidad set above.
					Time.timeScale=0;


				pausetex=	pauseplay;

			origencamara=GameObject.Find("origencamara");
			// The slider value becomes the X rotation of origencamara.
			angcamara=GUI.VerticalSlider (new Rect (Screen.width-50,Screen.height/2-100, 50, 200), angcamara,45, 1,"verticalslider", "verticalsliderthumb");

		float rot=0+angcamara;
		 Vector3 moll = origencamara.transform.localEulerAngles;
			 moll.x=rot;
		origencamara.transform.localEulerAngles=moll;
			
			}
			else{
			pausetex=	pausepause;
			
			if(temp==1 && sacacarta==0)
			Time.timeScale=velocidad;
			}
			// Result: the clock is cleared for the next level and the remaining time kept,
			// truncated, e.g. 187.9 becomes 187.
			if (finpartida>0){
			startTime=0;
			tiempojuego=(int)muestra;
			
			if (tiempotemp==0) 
			tiempotemp=Time.time;
			// The level freezes only after half a second of game time past the first result pass.
			if (Time.time-tiempotemp>0.5f)
			Time.timeScale=0;
			fasecargada=GameObject.Find("padre");
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					pause=-1;
					// Leaves the selector on the level just played.
					flecha.indice=niveltemp;
					niveltemp=101;
					estado="elegirfase";
					camarainterf.gameObject.active=true;
					fondomenu.gameObject.active=true;
					cartasacada=0;
					// The remaining time is saved so the timed mode continues after a restart.
					PlayerPrefs.SetInt("tiempojuego", (int)muestra);
					if(finpartida==2)
					finpartida=0;
					Time.timeScale=velocidad;
					Destroy(fasecargada);
					if(sonido<1)
			audio.Pause();
			else
			audio.Play();
			
			}
			
			// Win (or facil): ganar records the time once; the card is shown if one was won,
			// otherwise the time message, except for level 9.
			if(finpartida==2 || facil>0){
				ganar();
				if (cartasacada==1){
					muestracarta(numcarta-1);
					print("sacocarta");
				}
				else if(niveltemp<9 || niveltemp>9)
				escribir("Lo has aplastado en "+Mathf.Round(tiempototal*10)/10+" segundos");
				
				// The card needs the rounded time strictly below the limit, e.g. limit 30 and
				// 29.96 seconds rounds to 30.0, and 30 > 30 fails.
				if(numcarta>0 && cartaganada[numcarta-1]==0 && (segundoscarta>Mathf.Round(tiempototal*10)/10)){
				cartaganada[numcarta-1]=1;
				cartasacada=1;
			 PlayerPrefs.SetInt("carta0", (int)cartaganada[0]);
        	 PlayerPrefs.SetInt("carta1", (int)cartaganada[1]);
        	 PlayerPrefs.SetInt("carta2", (int)cartaganada[2]);
        	 PlayerPrefs.SetInt("carta3", (int)cartaganada[3]);
        	 PlayerPrefs.SetInt("tiempojuego", (int)muestra);
				}
				// Replays the same scene: the old root is destroyed before the new copy is loaded.
				if (GUI.Button(new Rect(modulo/2, 0, modulo*4, modulo), "repetir",estilo)) {
				pulsar();
						pause=-1;
						Destroy(fasecargada);
						finpartida=0;
						estado="juego";
						Time.timeScale=velocidad;
						tiempotemp=0;
						Application.LoadLevelAdditive(fasestemp[niveltemp]);
						tiempototal=0;
					}
				// Next level exists only below 16; niveltemp is advanced before its scene is
				// loaded.
				if (niveltemp<16){
				if (GUI.Button(new Rect(Screen.width-modulo*5, 0, modulo*4, modulo), "siguiente",estilo)) {
				pulsar();
					cartasacada=0;
					Time.timeScale=velocidad;
					niveltemp++;
					Destroy(fasecargada);
					finpartida=0;
					estado="juego";
					tiempototal=0;
					Application.LoadLevelAdditive(fasestemp[niveltemp]);
					tiempotemp=0;
				}
				
				}
				else if (niveltemp==16 && completo==0){
				GUI.Box (new Rect (modulo*2,modulov*2, modulo*8, modulo*5 ),"Por fin has aplastado al ladrón definitivamente, como prometia la profecia de Kahn-Sino, escrita en piedra en la estela de Mah-Txaka que puedes ver a partir de ahora en tu album",estilotexto_encaja);
				if (GUI.Button(new Rect(Screen.width/2-modulo*2, modulov*7, modulo*4, modulo), "ver estela",estilo)) {
				pulsar();
						pause=-1;
						niveltemp=101;
						estado="estela";
						camarainterf.gameObject.active=true;
						fondomenu.gameObject.active=true;
						cartasacada=0;
					Time.timeScale=velocidad;
						Destroy(fasecargada);
					}
					}
				}
			else if (finpartida==1){
				if (GUI.Button(new Rect(modulo/2, 0, modulo*4, modulo), "repetir",estilo)) {
				pulsar();
						pause=-1;
						Destroy(fasecargada);
						finpartida=0;
						estado="juego";
						Time.timeScale=velocidad;
						tiempotemp=0;
						Application.LoadLevelAdditive(fasestemp[niveltemp]);
						tiempototal=0;
					}
					PlayerPrefs.SetInt("tiempojuego", (int)muestra);
					escribir("¡Le has dejado escapar!");
				}
				else if(finpartida==5){
				if (GUI.Button(new Rect(Screen.width/2-modulo*2.5f, Screen.height-modulo, modulo*5, modulo), "Comprar juego",estilo)) {
					pulsar();
						Application.OpenURL("https://play.google.com/apps/mahtrakka_full.studio.example");
					}
				
					escribir("Has acabado tu tiempo de juego");
				PlayerPrefs.SetInt("maxnivel", 0);
				maxnivel=0;
				tiempojuego=300;
				flecha.indice=0;
			for(int i=0;i<19;i++){
				string nombre="tiempo"+i;
				PlayerPrefs.SetFloat(nombre,0);
				}
					PlayerPrefs.SetInt("carta0", 0);
        			PlayerPrefs.SetInt("carta1", 0);
        			PlayerPrefs.SetInt("carta2", 0);
        			PlayerPrefs.SetInt("carta3", 0);
					cartaganada[0]=0;
        			cartaganada[1]=0;
        			cartaganada[2]=0;
        			cartaganada[3]=0;
        			PlayerPrefs.SetInt("tiempojuego", 300);
				}
			}
	}
	else{
		// Every non-play screen draws the menu background and the title banner across the top
		// third of the width.
		fondomenu.gameObject.active=true;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.width/3), rotulo);
		// Start screen: music resumes if enabled, and buttons appear only once the cylinder has
		// turned back to about 0 degrees at 30 degrees per second.
		if(estado=="inicio"){
			if (sonido>0 && !audio.isPlaying)
				audio.Play();
			if (cilindro.transform.localEulerAngles.y>1){
		float ang= cilindro.transform.localEulerAngles.y-Time.deltaTime*30;
		 Vector3 mol = cilindro.transform.localEulerAngles;
			 mol.y=ang;
			 cilindro.transform.localEulerAngles=mol;
					}
					else{
			
				if (GUI.Button(new Rect(Screen.width/2-modulo*4, modulov*3, modulo*4, modulo), "ayuda",estilo)) {
					pulsar();
						ayudaindice=0;
						estado="ayuda";
				}
				if (GUI.Button(new Rect(Screen.width/2, modulov*3, modulo*4, modulo), "Configurar",estilo)) {
					pulsar();
						estado="configurar";
				}
				if (GUI.Button(new Rect(Screen.width/2-modulo*4, (modulov*3)+modulo, modulo*4, modulo), "Mi área",estilo)) {
					pulsar();
						estado="miarea";
				}
				if (GUI.Button(new Rect(Screen.width/2, (modulov*3)+modulo, modulo*4, modulo), "Jugar",estilo)) {
					pulsar();
						niveltemp=101;
						estado="elegirfase";
					}
				// Saves times and cards before the exit screen.
				if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Salir",estilo)) {
					pulsar();
					grabardatos();
						estado="salir";
				}
				if (demo==1 && GUI.Button(new Rect(Screen.width-modulo*5, Screen.height-modulo, modulo*5, modulo), "Comprar juego",estilo)) {
					pulsar();
						Application.OpenURL("https://play.google.com/apps/mahtrakka_full.studio.example");
					}
			}
		}
		if(estado=="miarea"){
				if (GUI.Button(new Rect(Screen.width/2-modulo*4, modulov*3, modulo*4, modulo), "álbum",estilo)) {
					pulsar();
						estado="album";
				}
				if (GUI.Button(new Rect(Screen.width/2, modulov*3, modulo*4, modulo), "mis records",estilo)) {
					pulsar();
						msjrecords="Tus mejores tiempos";
						estado="records";
				}
				if (GUI.Button(new Rect(Screen.width/2-modulo*4, (modulov*3)+modulo, modulo*4, modulo), "Login",estilo)) {
					pulsar();
						estado="login";
				}
				// PingMe checks reachability first and starts ranking itself if the ping answers.
				if (GUI.Button(new Rect(Screen.width/2, (modulov*3)+modulo, modulo*4, modulo), "Ranking",estilo)) {
					pulsar();
						StartCoroutine("PingMe");
						estado="ranking";
				}
					if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "borrar estado",estilo)) {
					pulsar();
						estado="borrardatos";
				}
				
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					estado="inicio";
				}
		}
		// Settings: each button flips a sign toggle and relabels itself.
		if(estado=="configurar"){
				if (GUI.Button(new Rect(Screen.width/2-modulo*3, modulov*2.2f, modulo*6, modulo), textsound,estilo)) {
				pulsar();
						sonido*=-1;
					if(sonido<1){
						textsound="Musica: Desactivada";
						audio.Pause();
					}
					else{
						textsound="Musica: Activada";
						audio.Play();
					}
				}
				
				if (GUI.Button(new Rect(Screen.width/2-modulo*3, modulov*3.5f, modulo*6, modulo), config,estilo)) {
				pulsar();
						control*=-1;
						if(control>0)
						config="Control: Táctil";
						else
						config="Control: Movimiento";
				}

			if (GUI.Button(new Rect(Screen.width/2-modulo*3, modulov*4.8f, modulo*6, modulo), textsoundef,estilo)) {
				pulsar();
						sonidoef*=-1;
					if(sonidoef<1)
						textsoundef="Sonido: Desactivado";
					else
						textsoundef="Sonido: Activado";
				}
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					estado="inicio";
				}
		}
		
		
			// Help pages: forward to page 6, or to page 7 in demo mode, where the demo notice is.
			if(estado=="ayuda"){
				GUI.DrawTexture(new Rect(modulo*6, modulov*3, modulo*5, modulo*5), panayuda[(int)ayudaindice]);
				GUI.Box (new Rect (modulo*1.3f,modulov*4, modulo*5, modulo*5 ),textayuda[(int)ayudaindice],estilotexto_mini);
				if (ayudaindice<6 || (ayudaindice<7 && demo==1)){
				if (GUI.Button(new Rect(Screen.width-modulo, Screen.height/2, modulo, modulo),pauseplay,estilo)) {
					pulsar();
			ayudaindice+=1;
			}
			}
			if (ayudaindice>0){
			if (GUI.Button(new Rect(0, Screen.height/2, modulo, modulo),pauseplayinv,estilo)) {
				pulsar();
			ayudaindice-=1;
			}
			}
			
				
				if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
					pulsar();
					estado="inicio";
				}
			}
			
			// Stele screen: marks the game complete and pages through entries 0 to 9.
			if(estado=="estela"){
			completo=1;
			if (cilindro.transform.localEulerAngles.y>1){
		float ang= cilindro.transform.localEulerAngles.y-Time.deltaTime*30;
		 Vector3 mol = cilindro.transform.localEulerAngles;
			 mol.y=ang;
			 cilindro.transform.localEulerAngles=mol;
					}
				GUI.DrawTexture(new Rect(modulo*6, modulov*3, modulo*5, modulo*5), panestela[(int)estelaindice]);
				GUI.Box (new Rect (modulo*1.2f,modulov*4, modulo*6, modulo*5 ),textestela[(int)estelaindice],estilotexto_mini);
				if (estelaindice<9){
				if (GUI.Button(new Rect(Screen.width-modulo, Screen.height/2, modulo, modulo),pauseplay,estilo)) {
					pulsar();
			estelaindice+=1;
			}
			}
			if (estelaindice>0){
			if (GUI.Button(new Rect(0, Screen.height/2, modulo, modulo),pauseplayinv,estilo)) {
				pulsar();
			estelaindice-=1;
			}
			}
			
				
				if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
					pulsar();
					estado="album";
				}
			}
			// Album: the stele button appears once maxnivel is above 16, i.e. after level 16 is
			// won.
			if(estado=="album"){
					GUI.Label(new Rect (modulo*3,modulov*2.5f , modulo*8,modulov*2 ),"Pulsa sobre las cartas que hayas ganado para ver su ficha",estilotexto);
	
				if(maxnivel>16){
					if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Ver estela",estilo)) {
						pulsar();
						estelaindice=0;
						estado="estela";
					
				}
				}
				// A won card is a button that toggles its panel; a missing one draws the
				// placeholder icon.
				if(cartaganada[0]!=0){
				if (GUI.Button(new Rect(modulo*1.5f, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[0],estilo)){
					pulsar();
							cartatemp=0;
							cerrarcarta*=-1;
						}
					}
					else
					GUI.DrawTexture(new Rect(modulo*1.5f, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[4]);
					if(cartaganada[1]!=0){
				if (GUI.Button(new Rect(modulo*4, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[1],estilo)){
					pulsar();
							cartatemp=1;
							cerrarcarta*=-1;
						}
						}
						else
					GUI.DrawTexture(new Rect(modulo*4, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[4]);

					if(cartaganada[2]!=0){
				if (GUI.Button(new Rect(modulo*6.5f, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[2],estilo)){
					pulsar();
							cartatemp=2;
							cerrarcarta*=-1;
						}
						}
						else
					GUI.DrawTexture(new Rect(modulo*6.5f, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[4]);

					if(cartaganada[3]!=0){
				if (GUI.Button(new Rect(modulo*9, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[3],estilo)){
					pulsar();
						cartatemp=3;
							cerrarcarta*=-1;
						}
						}
						else
					GUI.DrawTexture(new Rect(modulo*9, Screen.height/2-modulov*0.8f ,modulo*2, modulo*2),iconcarta[4]);
						
						// Drawn after the icons so the card panel covers them.
						if (cerrarcarta>0){
						muestracarta(cartatemp);
						
						}
						
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					estado="miarea";
					cerrarcarta=-1;
				}
			}
			
			// Level selection: timeScale is restored and the cylinder turns to 180 degrees before
			// the selector appears.
			if(estado=="elegirfase"){
			tiempotemptext=0;
			Time.timeScale=velocidad;
			if (cilindro.transform.localEulerAngles.y<180){
		float ang= cilindro.transform.localEulerAngles.y+Time.deltaTime*30;
		 Vector3 mol = cilindro.transform.localEulerAngles;
			 mol.y=ang;
			 cilindro.transform.localEulerAngles=mol;
					}
					else{
				
			GUI.Label(new Rect (modulo*3,modulov*2.5f , modulo*9,modulov*2 ),textofase[flecha.indice],estilotexto);
			if (GUI.Button(new Rect(0, Screen.height-modulo, modulo*4, modulo), "Volver",estilo)) {
				pulsar();
					estado="inicio";
				}
			// Forward only while below maxnivel and 16, so one level past the last unlocked can be
			// chosen, e.g. maxnivel 3 allows indices 0 to 3.
			if (flecha.indice<maxnivel && flecha.indice<16){
				if (GUI.Button(new Rect(Screen.width-modulo, Screen.height/2, modulo, modulo),pauseplay,estilo)){ 
					pulsar();
					if(flecha.indice<18)
			flecha.indice+=1;
			}
			}
			if (flecha.indice>0){
			if (GUI.Button(new Rect(0, Screen.height/2, modulo, modulo),pauseplayinv,estilo)){ 
				pulsar();
			if(flecha.indice>0)
			flecha.indice-=1;

			}
			}
				// Starts the chosen level: clocks and totals are cleared and tiempo stamped before
				// the scene is loaded.
				if (GUI.Button(new Rect(Screen.width-modulo*4, Screen.height-modulo, modulo*4, modulo), "Jugar",estilo)) {
					pulsar();
						temp=0;
						niveltemp=flecha.indice;
						tiempototal=0;
						tiempotemp=0;
						estado="juego";
						tiempo=Time.time;
						Application.LoadLevelAdditive(fasestemp[niveltemp]);
					}
					// The cards hold 0 or 1, so a sum of 4 means all four are won.
					if(facil>0 || cartaganada[0]+cartaganada[1]+cartaganada[2]+cartaganada[3]==4)
				if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "Jugar extra",estilo)) {
					pulsar();
						temp=0;
						niveltemp=17;
						tiempototal=0;
						tiempotemp=0;
						estado="juego";
						tiempo=Time.time;
						Application.LoadLevelAdditive(fasestemp[17]);
					}
					}
				}
	
	}
}
	
	
	/// <summary>
	/// Writes best times and cards; maxnivel and remaining time are saved where they change.
	/// </summary>
	public virtual void  grabardatos() {
       for(int i=0;i<19;i++){
       nombre = "tiempo"+i;
        PlayerPrefs.SetFloat(nombre,misrecords[i]);
    	}
    	
        PlayerPrefs.SetInt("carta0", (int)cartaganada[0]);
        PlayerPrefs.SetInt("carta1", (int)cartaganada[1]);
        PlayerPrefs.SetInt("carta2", (int)cartaganada[2]);
        PlayerPrefs.SetInt("carta3", (int)cartaganada[3]);
    }
    	
	/// <summary>
	/// Called on every pass of a win screen: stores a new best when faster or when no time exists,
	/// and unlocks the next level when the highest unlocked one is won, e.g. maxnivel 4 winning
	/// level 4 gives 5, capped at 18.
	/// </summary>
	public virtual void  ganar() {
	if(tiempototal==0)//para no evaluar el timepo en estados posteriores
		tiempototal=Time.time-tiempo;
			
			if(tiempototal<misrecords[niveltemp] || misrecords[niveltemp]==0){
			misrecords[niveltemp] = tiempototal;
       nombre = "tiempo"+niveltemp;
        PlayerPrefs.SetFloat(nombre,misrecords[niveltemp]);
			}
			if (maxnivel==niveltemp){
				if(maxnivel<18)
				maxnivel+=1;
			PlayerPrefs.SetInt("maxnivel", maxnivel);
			}
	}
	
	/// <summary>
	/// Counts calls up to 50 and draws the message only past 40, so result text appears after a
	/// short delay; the count is per OnGUI pass, not per frame.
	/// </summary>
	public virtual void  escribir(string mensaje) {
	if(tiempotemptext<50)
	tiempotemptext+=1;
	if (tiempotemptext>40 && finpartida>0){
		GUI.DrawTexture(new Rect(modulo, modulov*3, modulo*10, modulo*2), fondomensajes);
		GUI.Label (new Rect ((modulo*3.5f), modulov*4, modulo*8, modulo*4), mensaje,estilotexto);
		}
	}

	
	/// <summary>
	/// Posts the login or registration form with a digest of user, salt and password from
	/// md5functions, then reads the reply.
	/// </summary>
	public virtual IEnumerator  enviar (){
                WWWForm form = new WWWForm();//here you create a new form connection
                if (login=="1")
				form.AddField( "login", login );
				if (registro=="1")
				form.AddField( "registro", registro );
                form.AddField("user", user);
				form.AddField("email", email);
				form.AddField("pass", pass);
                form.AddField("pass2", pass);
                stamp= md5functions.Md5Sum(user+"YOUR_LOGIN_SALT"+pass);
				form.AddField("hash", stamp);
				
                WWW hs_post = new WWW(url, form.data);
				msjlogin="Enviando...";
                yield return hs_post;// here we are waiting for the form to be processed
                str=hs_post.text;
                print (str);
                // When "id" is found and the reply reaches 9 characters past it, the 5 characters
                // starting 4 after it become id, e.g. "id" at 10 gives characters 14 to 18.
                indice= str.IndexOf("id");
                indiceb=str.IndexOf("user");
               
                if(indice>=0 && str.Length>=indice+9)
                id=str.Substring((int)indice+4, 5);
       // Checks run in order and a later match overwrites the message, e.g. a reply with "ya
       // existe" ends on that text rather than the shorter "existe" one.
       if(conexion=="conectado")
                msjlogin="¡Ya estas conectado!";
       if(str.IndexOf("email")>0)
                msjlogin="Pon tu email";
       if(str.IndexOf("suar")>0)
                msjlogin="Pon tu nombre de usuario";
       if(str.IndexOf("clav")>0)
                msjlogin="Pon la clave";
       if(str.IndexOf("existe")>0)
                msjlogin="Ese nombre ya existe";
       if(str.IndexOf("cida")>0)
                msjlogin="La clave no es valida";
       if(str.IndexOf("email intr")>0)
                msjlogin="El email no es válido";
       if(str.IndexOf("ario intr")>0)
                msjlogin="El nombre no es válido";
       if(str.IndexOf("ya existe")>0)
                msjlogin="Ese nombre de usuario ya esta existe";
       if(str.IndexOf("blanco")>0)
                msjlogin="El nombre no puede tener espacios";
       if(str.IndexOf("superar")>0)
                msjlogin="El nombre tiene mas de 15 caracteres";
        }
	
	/// <summary>
	/// Sends scores only when no owner is stored or the logged-in user is the owner.
	/// </summary>
	public virtual IEnumerator  enviarecords (){
        jugador=PlayerPrefs.GetString("jugador");
        if(user==jugador || jugador==""){
                
                record=0;
                // Sums the times of unlocked levels and converts to whole milliseconds, e.g.
                // 12.3456 rounds to 12.346 and becomes 12346.
                for(int x=0;x<maxnivel;x++)
                record+=misrecords[x];
                record= Mathf.Round(record*1000)/1000*1000;
                WWWForm rec = new WWWForm();//here you create a new form connection
                rec.AddField( "juego", juego );
                rec.AddField("nivel", maxnivel);
                rec.AddField("record", (int)record);
                rec.AddField("user", id);
                print ("id "+id);
				// The stamp digests the game, level, salt, score and id in that order.
				stamp= md5functions.Md5Sum(juego+maxnivel+"YOUR_RECORDS_SALT"+record.ToString()+id.ToString());
				rec.AddField("stamp", stamp);
                WWW hr_post = new WWW(urlrecords, rec.data);
                msjrecords="Enviando...";
                yield return hr_post;// here we are waiting for the form to be processed
                strrank=hr_post.text;
                print("devuelvo enviandorecords "+strrank);
                // A reply containing "k" after its first character counts as success and makes
                // this user the owner.
                if(strrank.IndexOf("k")>0){
					msjrecords="Puntuaciones enviadas";
					PlayerPrefs.SetString("jugador", user);
				}
				}
				else
				msjrecords="Las puntuaciones pertenecen a '"+jugador+"' \n Debes borrar el estado primero.";
    }
	
	/// <summary>
	/// Requests the ranking for level "17" and splits the reply at commas; errors are only logged
	/// and the text is still read.
	/// </summary>
	public virtual IEnumerator  ranking (){
                WWWForm rankform = new WWWForm();
                rankform.AddField( "juego", juego );
                rankform.AddField( "nivel", "17" );
                
          
                WWW rankhs_post = new WWW(rankurl, rankform.data);
                
                msjlogin="Leyendo...";
                yield return rankhs_post;// here we are waiting for the form to be processed

                if (!string.IsNullOrEmpty(rankhs_post.error)) {
                    print("There was an error posting the high score: "+ rankhs_post.error);
                }
				
          
			rankstr=rankhs_post.text;
			if(rankstr.IndexOf(",")>0)
			words=rankstr.Split(","[0]);
			for(int n=0;n<words.Length;n++){
			print(words[n].Length);
			print ("basta");
				// Entries longer than 13 characters are cut to 12 plus "...".
				if (words[n].Length>13)
				words[n]=words[n].Substring(0, 12)+"...";
			}
			
	}
	
	
	/// <summary>
	/// Draws card temp, converted to an int index into carta; outside play it adds a close button
	/// that flips cerrarcarta.
	/// </summary>
	public virtual void  muestracarta(object temp) {
	
		GUI.DrawTexture(new Rect(modulo/2, modulov*1.2f, modulo*11, modulo*5.5f), carta[System.Convert.ToInt32(temp)]);
		if (estado!="juego")
		if (GUI.Button(new Rect(Screen.width/2-modulo*2, Screen.height-modulo, modulo*4, modulo), "cerrar",estilo)) {
			pulsar();
					cerrarcarta*=-1;
				}
	
	}
	
	
	 /// <summary>
	 /// Pings a fixed address, polling once per frame; after TimeOut seconds of game time it
	 /// reports no connection, otherwise it starts ranking.
	 /// </summary>
	 public  IEnumerator PingMe()
    {
        startTim=Time.time;
        Ping iPing = new Ping("203.0.113.10");
        while (!iPing.isDone)
        {
            float guiTime = Time.time - startTim;
            yield return null;
            print(guiTime);
            if (guiTime>=TimeOut) {
                msjranking="No hay conexión";
                connection=false;
                break;
            }
        }
        if (iPing.isDone && connection){
			print("conectado");
			StartCoroutine(ranking());
			conexion="listo";
			}
	}
	
	
	
	
	/// <summary>
	/// Click feedback, played at this object's position only when effects are on.
	/// </summary>
	public virtual void  pulsar() {
			   if (sonidoef>0)
				AudioSource.PlayClipAtPoint (blip, transform.position);	
				}
	/// <summary>
	/// Fills textayuda 0 to 7 and textestela 0 to 9, so those arrays need at least 8 and 10
	/// entries, and sets words[1] to "no", which the ranking screen reads as no data.
	/// </summary>
	public virtual void Main() {
		
		textayuda[0]="Eres Mah-Trakka, dios de los pesados, soberano de marmol, que concedes milagros a quien te reza con insistencia. Duermes en tu morada de piedra  pero alguien viene a turbar tu paz.";
		textayuda[1]="Un infame saqueador de templos ha robado los tesoros de la antigua cultura Plash-Ta, fuente de tu poder. Debes aplastarlo antes que salga de tus dominios";
		textayuda[2]="Mueve la roca inclinando el templo a un lado u otro y chafa al ladrón antes de que consiga escapar.";
		textayuda[3]="No juegues con el móvil demasiado vertical o la roca no rodará bien.";
		textayuda[4]="Tambien puedes usar el dedito (tienes varios al final de la mano) activando la fúncion tactíl en 'configurar'";
		textayuda[5]="Pulsando pausa durante el juego podrás cambiar la vista para estudiar el escenario o jugar de otra forma. Un nivel arriba a la izquierda te indica la inclinación";
		textayuda[6]="Hay 4 fases especiales marcadas en rojo en el mapa, si las completas rapidamente, ganaras la carta de un tesoro robado, cuando consigas las 4, podrás jugar una fase extra";

		textayuda[7]="Esta es una demo del juego completo, puedes jugar durante 5 minutos seguidos, despues se borrará tu progreso y tendras que comenzar de cero.";

		textestela[0]="SAGA DE KAHN-SINO, PROFECIA PLASH-TA GRABADA EN PIEDRA:\n\nEstará distraido Mah-Trakka,\nquiza haciendo caca";
		textestela[1]="Un miserable robará su tesoro, \nde joyas, plomo, plastico y oro";
		textestela[2]="El gran Mah-Trakka se cabrea, \n¡Un terremoto todo lo menea!";
		textestela[3]="El saqueador sale por patas, \n¡Si le pilla le mata!";
		textestela[4]="El Dios le manda una roca, \n¡Su tesoro no se toca!";
		textestela[5]="Pobre memo, ¡Huye por el templo, \nsi aún estas a tiempo!";
		textestela[6]="Pobre tonto ¡Huye por las minas, \nescapa pronto!";
		textestela[7]="Pobre iluso ¡Huye por las selvas \nsi es que fuerzas conservas!";
		textestela[8]="Mah-Trakka llegara a tu casa, \ncon su fúria a veces se pasa";
		textestela[9]="Y te chafará sin remordimiento, \nmoriras con mucho sufrimiento";
		
		words[1]="no";
		
	}




}
