/*
 * Runs the pool game's front-end menu as an immediate-mode GUI state machine. curScreen picks
 * which screen method OnGUI draws each frame, and buttons on those screens change curScreen, the
 * static game settings and PlayerPrefs. Start loads textures, fonts and styles, restores saved
 * settings through loadSavedData, places the menu camera and may queue a rating prompt. Update
 * then eases the camera in, sways it, and maps Escape to the same back steps the on-screen buttons
 * take. Static fields carry the chosen mode, players, avatars, controls and options into the scene
 * that loadLevelAfterDelay loads. One confirm window, driven by showMessageWindow and a method
 * name run through Invoke, covers every screen while it is open.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class mainMenu : MonoBehaviour
{
	/// <summary>
	/// Field initializers run before this body, so gameNameInPos and version already hold their
	/// values here. The title starts heading for its on-screen x, and the about text begins with
	/// the version line that Main extends.
	/// </summary>
	public mainMenu()
	{
		nextGameNamePos = gameNameInPos;
		aboutTextString = version + "\n";
	}
	
	/// <summary>
	/// Sets color, alignment, wrapping and clipping on the shared text and button styles, and
	/// appends the credit lines to aboutTextString. Fonts and backgrounds for the same styles are
	/// set separately in Start.
	/// </summary>
	public virtual void Main () 
	{
		buttonStyle.active.textColor = buttonStyle.normal.textColor = Color.black;
		buttonStyle.alignment = TextAnchor.MiddleCenter;
		textFieldStyle.normal.textColor = Color.white;
		textFieldStyle.alignment = TextAnchor.MiddleLeft;
		leftAlignText.alignment = TextAnchor.UpperLeft;
		leftAlignText.normal.textColor = Color.white;
		leftAlignSmallText.alignment = TextAnchor.UpperLeft;
		leftAlignSmallText.normal.textColor = Color.white;
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		leftAlignBigText.normal.textColor = Color.white;
		instText.alignment = TextAnchor.UpperLeft;
		instText.normal.textColor = Color.white;
		instText.wordWrap = true;
		instText.clipping = TextClipping.Overflow;
		aboutTextString += "Copyright © WeltaRia\n\n";
		aboutTextString += "Developed by WeltaRia\nIxmenia Drabevo\nSelsavik Drabevo\n\n";
		aboutTextString += "Go to WeltaRia Website »";
	}
	
	/// <summary>
	/// These settings are static, so they outlive this component when loadLevelAfterDelay loads the
	/// next scene.
	/// </summary>
	public static GAME_MODE gameMode = GAME_MODE.EIGHT_BALL;
	public static MODE_TYPE modeType = MODE_TYPE.SINGLE_PLAYER;
	
	/// <summary>
	/// Holds one avatar index per player, 0 to 9, which indexes avatarNames and avatarTexArray.
	/// Start fills it randomly, and loadSavedData then overrides it with saved values.
	/// </summary>
	public static int[] chosenAvatar = new int[2];
	public static string[] avatarNames = new string[] { "Alice", "Jack", "Emily", "David", "Anna", "James", "Ashley", "Will", "Jennifer", "Adam" };
	public static string[] playerNames = new string[] { string.Empty, string.Empty };
	
	/// <summary>
	/// The enter-name screen stores a 0 to 2 index in racksSelected, matching these three entries
	/// and the 1, 3, 5 label it draws.
	/// </summary>
	public static int[] racksToPlay = new int[] { 1, 3, 5 };
	/// <summary>
	/// Ranges 0 to 2 and is set by the Easy, Medium and Hard buttons on the enter-name screen in
	/// single-player mode.
	/// </summary>
	public static int aiDifficulty = 1;
	/// <summary>
	/// Holds one entry per player. Values 0 to 2 are cycled by the control buttons and index
	/// controlNames and controlsTexArray.
	/// </summary>
	public static CONTROLS[] controlMode = new CONTROLS[] { CONTROLS.SET_POWER, CONTROLS.SET_POWER };
	public static string[] controlNames = new string[] { "Set Power", "Power Flick", "Hit With Cue" };
	public static string[] tableNames = new string[] { "Green", "Blue", "Red" };
	public static HAND_MODE[] handMode = new HAND_MODE[] { HAND_MODE.Right, HAND_MODE.Right };
	
	public static bool soundEnabled = true;
	public static int roomSelected = 1;
	public static bool guideEnabled = true;
	
	/// <summary>
	/// Opacity of the black cover drawn over the whole GUI. OnGUI keeps it at 1 for the first 0.7
	/// seconds, then lowers it by 2 per second, so it clears in about half a second.
	/// </summary>
	public static float bgAlpha = 1.0f;
	
	/// <summary>
	/// Layout size in unscaled GUI units. Every rectangle is laid out against these, and guiMatrix
	/// stretches them to the real screen.
	/// </summary>
	public static int SCREEN_WIDTH;
	public static int SCREEN_HEIGHT;
	public static bool retinaDisplay;
	public static bool iPadDevice;
	/// <summary>
	/// Prepended to most resource paths, so different prefixes load different texture and font sets
	/// through the same code.
	/// </summary>
	public static string resourcePrefix;
	/// <summary>
	/// Multiplier applied to nearly every pixel size and offset in the layout.
	/// </summary>
	public static int mul;
	
	/// <summary>
	/// Captured when the component is constructed, from the static sizes at that moment. Start
	/// divides the real screen size by them to build guiMatrix.
	/// </summary>
	private float nativeWidth = SCREEN_WIDTH;
	private float nativeHeight = SCREEN_HEIGHT;
	private Matrix4x4 guiMatrix;
	
	/// <summary>
	/// Shared loop counter reused by Start, enterNameGui and selectAvatarGui. Each loop resets it,
	/// so no value carries between them.
	/// </summary>
	private int i;
	private bool isLoading;
	
	/// <summary>
	/// Current screen. OnGUI draws only the screen named here, and Update's Escape handling steps
	/// it back.
	/// </summary>
	private CUR_SCREEN curScreen = CUR_SCREEN.MAIN_MENU;
	/// <summary>
	/// Set while a name is being typed. enterNameGui copies its text into the matching player name
	/// every frame it is active.
	/// </summary>
	private iPhoneKeyboard keyboard;
	
	public static Texture2D[] avatarTexArray;
	/// <summary>
	/// Which player, 0 or 1, the avatar screen is choosing for. It is set by the avatar buttons on
	/// the enter-name screen.
	/// </summary>
	private int avatarPlayerToChoose;
	private bool setPlayer1name;
	private bool setPlayer2name;
	
	public static int racksSelected;
	public static int selectedTable;
	public static int musicVol;
	private Texture2D[] tableSelectionTex;
	
	public static Texture2D[] controlsTexArray;
	private Texture tableTexture;
	
	/// <summary>
	/// Static shared style. Main sets its colors and alignment, and Start sets its font, borders
	/// and backgrounds.
	/// </summary>
	public static GUIStyle buttonStyle = new GUIStyle();
	
	private Texture2D gameNameTex;
	/// <summary>
	/// X at which the title texture sits fully left of the screen. Start sets it to minus the
	/// title's width minus 30.
	/// </summary>
	private float gameNameOutPos;
	
	/// <summary>
	/// On-screen x for the title. gameNamePos eases toward nextGameNamePos, which buttons switch
	/// between this value, gameNameOutPos and a centered x.
	/// </summary>
	private float gameNameInPos = 25 * mul;
	private float gameNamePos;
	private float nextGameNamePos;
	
	private float gameNameVel;
	private float menuComingVel;
	/// <summary>
	/// Starts one screen width to the right and eases to 0 in OnGUI, sliding the main-menu strip
	/// and its buttons in.
	/// </summary>
	private float menuComingPos = SCREEN_WIDTH;
	private int mainMenuButtonsBgPosY = SCREEN_HEIGHT - 200 * mul;
	/// <summary>
	/// Shared by every screen's Back button: bottom-left, 90 by 45 layout units times mul.
	/// </summary>
	private Rect backBtnRect = new Rect(10 * mul, SCREEN_HEIGHT - 55 * mul, 90 * mul, 45 * mul);
	
	/// <summary>
	/// Unscaled layout sizes. Start multiplies them by mul once, and aboutGui uses BUTTON_H for
	/// button height.
	/// </summary>
	private int BUTTON_W = 160;
	private int BUTTON_H = 45;
	private int BUTTON_X = 280;
	private int BUTTON_Y_START = 60;
	
	private Font font_01;
	private Font font_02;
	private Font font_03;
	private Font font_04;
	
	public static Texture2D mainMenuButtonsBgTex;
	private Texture2D mmBtnsModesTex;
	private Texture2D mmBtnsModeTypeTex;
	
	/// <summary>
	/// Static styles and textures are created only while null, so they are built once and kept
	/// across scene reloads.
	/// </summary>
	public static GUIStyle tableSelectBtnStyle;
	private GUIStyle avatarSelectBtnStyle = new GUIStyle();
	private GUIStyle optionChosenStyle = new GUIStyle();
	private GUIStyle textFieldStyle = new GUIStyle();
	
	private GUIStyle infoBtnStyle = new GUIStyle();
	private GUIStyle gmgBtnStyle = new GUIStyle();
	private GUIStyle statsBtnStyle = new GUIStyle();
	private GUIStyle facebookBtnStyle = new GUIStyle();
	private GUIStyle twitterBtnStyle = new GUIStyle();
	
	public static GUIStyle messageBoxStyle;
	public static GUIStyle leftAlignText = new GUIStyle();
	public static GUIStyle leftAlignSmallText = new GUIStyle();
	public static GUIStyle leftAlignBigText = new GUIStyle();
	public static GUIStyle instText = new GUIStyle();
	
	private Texture2D scrollbarBack;
	private Texture2D scrollbarFront;
	
	public static int challengeLevelCount = 15;
	public static int chalLevelsUnlocked = 15;
	public static int curChallengeLevel;
	
	/// <summary>
	/// Glow state. startButtonGlow places the glow at the touch point with alpha 1, and OnGUI fades
	/// it at 2 per second until it hides.
	/// </summary>
	private bool showButtonGlow;
	private float buttonGlowAlpha = 1.0f;
	private Vector2 buttonGlowPos;
	private Texture2D buttonGlowTex;
	
	public static AudioClip buttonClickSound;
	private Transform cameraObjTransform;
	private Transform cameraParentObjTransform;
	/// <summary>
	/// Velocity state for SmoothDamp. It must persist between frames for the easing to stay smooth.
	/// </summary>
	private Vector3 camAnimPosVel = Vector3.zero;
	private Vector3 camAnimRotVel = Vector3.zero;
	
	/// <summary>
	/// Phase of the idle camera sway, which grows by 0.18 per second in Update.
	/// </summary>
	private float cameraAnimSpeed;
	
	public static int totalGamesWonSinglePlayer;
	public static int totalBallsPocketed;
	public static int totalTimePlayed;
	public static int totalGamesPlayed;
	
	private string version = "v1.0.0";
	private string aboutTextString;
	/// <summary>
	/// While true, the confirm window replaces every screen and pauses the title and menu slides,
	/// and Escape only closes it.
	/// </summary>
	private bool showMessageWindow;
	private string messageConfirmTextString = string.Empty;
	/// <summary>
	/// Name of a method on this component that the confirm window's Yes button runs through Invoke.
	/// It must exactly match a parameterless method name.
	/// </summary>
	private string messageConfirmFunctionToCall = string.Empty;
	
	/// <summary>
	/// Changes only the alpha of GUI.color and keeps its tint. Callers set it back to 1 after
	/// drawing faded or hidden controls.
	/// </summary>
	private static void setGuiAlpha (float alpha)
	{
		Color guiColor = UnityEngine.GUI.color;
		guiColor.a = alpha;
		UnityEngine.GUI.color = guiColor;
	}
	
	public virtual void Start ()
	{
		iPhoneKeyboard.hideInput = true;
		
		Time.timeScale = 1.0f;
		
		// Scales layout units to real pixels. For a 480 by 320 layout on a 960 by 640 screen the
		// scale is 2 on both axes, so GUI.matrix doubles every rectangle.
		Vector3 scaleVector = new Vector3(Screen.width/nativeWidth, Screen.height/nativeHeight, 1);
		guiMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scaleVector);
		
		// Random avatars, and names taken from them, serve as defaults. loadSavedData must run
		// after this so that saved choices override them.
		chosenAvatar = new int[] { UnityEngine.Random.Range(0, 10), UnityEngine.Random.Range(0, 10) };
		playerNames = new string[] { avatarNames[chosenAvatar[0]], avatarNames[chosenAvatar[1]] };
		
		loadSavedData();
		
		// The table top's texture is set once here from the saved table index. The settings screen
		// changes only the index and the preview.
		tableTexture = Resources.Load("tableTex/" + selectedTable) as Texture;
		
		GameObject.Find("tableOnly/topBoard").GetComponent<Renderer>().material.mainTexture = tableTexture;
		keyboard = null;
		
		// Scaled once per component instance. Fields are reinitialized for each new instance, so
		// the scaling does not compound across scene reloads.
		BUTTON_W *= mul;
		BUTTON_H *= mul;
		BUTTON_X *= mul;
		BUTTON_Y_START *= mul;
		
		tableSelectionTex = new Texture2D[3];
		for(i=0;i<3;i++)
			tableSelectionTex[i] = Resources.Load(resourcePrefix + "tableSelection/" + i) as Texture2D;
		
		// Static arrays and styles guarded by null checks load only on the first Start and are
		// reused after the scene reloads.
		if(controlsTexArray == null)
		{
			controlsTexArray = new Texture2D[3];
			for(i=0;i<3;i++)
				controlsTexArray[i] = Resources.Load(resourcePrefix + "controls/" + i) as Texture2D;
		}
		
		gameNameTex = Resources.Load(resourcePrefix + "gameName") as Texture2D;
		gameNameOutPos = -gameNameTex.width - 30;
		gameNamePos = gameNameOutPos;
		
		font_01 = Resources.Load(resourcePrefix + "fonts/DINPro-Bold-1") as Font;
		font_02 = Resources.Load(resourcePrefix + "fonts/DINPro-Bold-2") as Font;
		font_03 = Resources.Load(resourcePrefix + "fonts/DINPro-Bold-3") as Font;
		font_04 = Resources.Load(resourcePrefix + "fonts/Verdana") as Font;
		
		if(mainMenuButtonsBgTex == null)
			mainMenuButtonsBgTex = Resources.Load(resourcePrefix + "mainMenu/buttonsBg") as Texture2D;
		
		mmBtnsModesTex = Resources.Load(resourcePrefix + "mainMenu/btnsModes") as Texture2D;
		mmBtnsModeTypeTex = Resources.Load(resourcePrefix + "mainMenu/btnsModeType") as Texture2D;
		
		buttonStyle.font = font_01;
		
		// Nine-slice borders let the button background stretch without distorting its corners.
		buttonStyle.border.left = buttonStyle.border.right = buttonStyle.border.top = buttonStyle.border.bottom = 20 * mul;
		buttonStyle.normal.background = Resources.Load(resourcePrefix + "button_n") as Texture2D;
		buttonStyle.active.background = Resources.Load(resourcePrefix + "button_h") as Texture2D;
		
		buttonStyle.padding.bottom = 2 * mul;
		
		if(tableSelectBtnStyle == null)
		{
			tableSelectBtnStyle = new GUIStyle();
			tableSelectBtnStyle.normal.background = Resources.Load ("tableSelection/selectionBg") as Texture2D;
			tableSelectBtnStyle.active.background = startup.blackFill;
		}
		
		avatarSelectBtnStyle.normal.background = Resources.Load("blank") as Texture2D;
		avatarSelectBtnStyle.active.background = Resources.Load(resourcePrefix + "avatar/btn_h") as Texture2D;
		optionChosenStyle.normal.background = Resources.Load(resourcePrefix + "optionChosen") as Texture2D;
		optionChosenStyle.border.left = optionChosenStyle.border.right = optionChosenStyle.border.top = optionChosenStyle.border.bottom = 13 * mul;
		
		textFieldStyle.font = font_01;
		textFieldStyle.normal.background = Resources.Load("textField") as Texture2D;
		textFieldStyle.padding.left = textFieldStyle.padding.right = 15 * mul;
		
		leftAlignText.font = font_01;
		leftAlignSmallText.font = font_03;
		leftAlignBigText.font = font_02;
		
		infoBtnStyle.normal.background = Resources.Load(resourcePrefix + "aboutBtn") as Texture2D;
		gmgBtnStyle.normal.background = Resources.Load(resourcePrefix + "gmgBtn") as Texture2D;
		statsBtnStyle.normal.background = Resources.Load(resourcePrefix + "statsBtn") as Texture2D;
		facebookBtnStyle.normal.background = Resources.Load(resourcePrefix + "facebookBtn") as Texture2D;
		twitterBtnStyle.normal.background = Resources.Load(resourcePrefix + "twitterBtn") as Texture2D;
		
		instText.font = font_04;
		
		scrollbarBack = Resources.Load("scrollbar-back") as Texture2D;
		scrollbarFront = Resources.Load("scrollbar-front") as Texture2D;
		
		if(messageBoxStyle == null)
		{
			messageBoxStyle = new GUIStyle();
			messageBoxStyle.normal.background = Resources.Load(resourcePrefix + "boxBg") as Texture2D;
			messageBoxStyle.border.left = messageBoxStyle.border.right = 4 * mul;
	        messageBoxStyle.border.top = messageBoxStyle.border.bottom = 12 * mul;
    	}
    
    	buttonGlowTex = Resources.Load("buttonGlow") as Texture2D;
    
    	if(avatarTexArray == null)
    	{
			avatarTexArray = new Texture2D[10];
			for(i=0;i<10;i++)
				avatarTexArray[i] = Resources.Load(resourcePrefix + "avatar/" + i) as Texture2D;
        }
    	
    	if(!buttonClickSound)
			buttonClickSound = Resources.Load("sounds/buttonClick") as AudioClip;

		startup.musicObj = GameObject.Find("music");
		// Converted to float first so the division by 4 is not integer division. musicVol 3 gives
		// a volume of 0.75, whereas 3 / 4 in ints would give 0.
		float musicVolTemp = musicVol;
		startup.musicObj.GetComponent<AudioSource>().volume = (musicVolTemp / 4);
		
		// Starts music only if it is audible and not already playing, so returning to the menu
		// does not restart the track.
		if(musicVol > 0 && !startup.musicObj.GetComponent<AudioSource>().isPlaying)
			startup.musicObj.GetComponent<AudioSource>().Play();
		
		startup.ukBallLimit.SetActive(false);
		
		cameraObjTransform = GameObject.Find("Camera").transform;
		cameraParentObjTransform = GameObject.Find("camParentMainMenu").transform;
		
		// Puts the camera's parent at a fixed pose and makes the camera its child. Update then
		// eases the camera's local offset and rotation to zero, so it glides from wherever it was
		// into this pose.
		cameraParentObjTransform.position = new Vector3(28, 37, -43);
		
		cameraParentObjTransform.eulerAngles = new Vector3(27, 317, 0);
		
		cameraObjTransform.parent = cameraParentObjTransform;
		
		// Blends the main camera's projection toward startup.perspective over 5 seconds.
		BlendToMatrix(startup.perspective, 5.0f);
		
		activateSelectedRoom();

		// Random.Range with ints excludes the upper bound, so this picks one of 23 values and the
		// prompt shows on about 1 start in 23. This continues until callbackRateGame stores the
		// rated key for this version.
		if(!PlayerPrefs.HasKey("userRated" + version) && UnityEngine.Random.Range(0, 23) == 10)
		{
			messageConfirmTextString = "If you like Real Pool 3D,\nPlease rate it in the App Store!";
			messageConfirmFunctionToCall = "callbackRateGame";
			showMessageWindow = true;
			
		}
	}
	
	public virtual void Update () 
	{
		// For the first 0.7 seconds after load nothing moves, matching the black cover in OnGUI.
		if(Time.timeSinceLevelLoad < 0.7f)
			return;
		
		// Eases the camera's local position to its parent's origin over roughly 0.8 seconds.
		cameraObjTransform.localPosition = Vector3.SmoothDamp(cameraObjTransform.localPosition, Vector3.zero, ref camAnimPosVel, 0.8f);
		
		float rx;
		float ry;
		
		// Each axis is damped in its own statement because localEulerAngles returns a copy.
		// SmoothDampAngle takes the short way round, so 350 degrees eases up to 360 rather than
		// back down through 180.
		cameraObjTransform.localEulerAngles = new Vector3(Mathf.SmoothDampAngle(cameraObjTransform.localEulerAngles.x, 0, ref camAnimRotVel.x, 0.4f),cameraObjTransform.localEulerAngles.y,cameraObjTransform.localEulerAngles.z);
		cameraObjTransform.localEulerAngles = new Vector3(cameraObjTransform.localEulerAngles.x,Mathf.SmoothDampAngle(cameraObjTransform.localEulerAngles.y, 0, ref camAnimRotVel.y, 0.4f),cameraObjTransform.localEulerAngles.z);
		cameraObjTransform.localEulerAngles = new Vector3(cameraObjTransform.localEulerAngles.x,cameraObjTransform.localEulerAngles.y,Mathf.SmoothDampAngle(cameraObjTransform.localEulerAngles.z, 0, ref camAnimRotVel.z, 0.4f));
		
		// Sway and Escape handling start only after 1.5 seconds, so an Escape pressed earlier is
		// ignored.
		if(Time.timeSinceLevelLoad < 1.5f)
			return;
		
		// Sways around the base pose. With phase 0.785, rx = 0.707 × 1.3 = 0.92 and ry = 0.707 ×
		// 1.3 × 0.92 = 0.85, so pitch becomes 27.92 and yaw 317.85. A full cycle takes 2π / 0.18,
		// about 35 seconds.
		rx = Mathf.Sin(cameraAnimSpeed) * 1.3f;
		ry = Mathf.Cos(cameraAnimSpeed) * 1.3f * rx;
		
		cameraParentObjTransform.eulerAngles = new Vector3(27 + rx, 317 + ry, 0 + ry);
		
		Vector3 camParentPos = cameraParentObjTransform.position;
		// Position follows the same rx and ry, so the camera drifts in step with its rotation.
		camParentPos.z = -43 + ry * 1.8f;
		camParentPos.x = 28 + rx;
		cameraParentObjTransform.position = camParentPos;
		
		cameraAnimSpeed += 0.18f * Time.deltaTime;
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// An open confirm window absorbs Escape, which closes it without running its callback.
			if(showMessageWindow)
			{
				showMessageWindow = false;
				playButtonClickSound();
			}
			else
			{
				var screen = curScreen;
				
				// On the main menu, Escape quits the application. On other screens it mirrors that
				// screen's Back button and returns the title to its in position when leaving
				// screens that had moved it.
				if(screen == CUR_SCREEN.MAIN_MENU)
					Application.Quit();
				else
				if(screen == CUR_SCREEN.MODE_TYPE_SELECT)
				{
					curScreen = CUR_SCREEN.MAIN_MENU;
					playButtonClickSound();
				}
				else
				if(screen == CUR_SCREEN.ENTER_NAME)
				{
					curScreen = CUR_SCREEN.MODE_TYPE_SELECT;
					nextGameNamePos = gameNameInPos;
					playButtonClickSound();
				}
				else
				if(screen == CUR_SCREEN.INDIVISUAL_CONTROL)
				{
					curScreen = CUR_SCREEN.ENTER_NAME;
					playButtonClickSound();
				}
				else
				if(screen == CUR_SCREEN.SELECT_AVATAR)
				{
					// The avatar picker has no back step, so Escape is ignored there.
					return;
				}
				else
				if(screen == CUR_SCREEN.SETTINGS)
				{
					curScreen = CUR_SCREEN.MAIN_MENU;
					nextGameNamePos = gameNameInPos;
					playButtonClickSound();
				}
				else
				if(screen == CUR_SCREEN.STATS)
				{
					curScreen = CUR_SCREEN.MAIN_MENU;
					nextGameNamePos = gameNameInPos;
					playButtonClickSound();
				}
				else
				if(screen == CUR_SCREEN.ABOUT)
				{
					curScreen = CUR_SCREEN.MAIN_MENU;
					nextGameNamePos = gameNameInPos;
					playButtonClickSound();
				}
			}
		}
	}
	
	public virtual void OnGUI () 
	{
		// The glow is drawn before GUI.matrix is set, so it uses real screen pixels, matching the
		// flipped mouse position from startButtonGlow.
		if(showButtonGlow)
		{
			setGuiAlpha(buttonGlowAlpha);
			UnityEngine.GUI.DrawTexture(new Rect(buttonGlowPos.x - 50 * mul , buttonGlowPos.y - 50 * mul, 100 * mul, 100 * mul), buttonGlowTex);
			setGuiAlpha(1.0f);
			buttonGlowAlpha -= 2.0f * Time.deltaTime;
			if(buttonGlowAlpha < 0)
				showButtonGlow = false;
		}
		
		UnityEngine.GUI.matrix = guiMatrix;
		
		// The cover is drawn even during the first 0.7 seconds, so the scene starts fully black.
		if(bgAlpha > 0)
		{
			setGuiAlpha(bgAlpha);
			UnityEngine.GUI.DrawTexture(new Rect(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), startup.blackFill);
			setGuiAlpha(1.0f);
		}
		
		if(Time.timeSinceLevelLoad < 0.7f)
			return;
		
		// Fades by 2 per second. Once the alpha goes negative, the else branch clamps it to
		// exactly 0 and the cover stops drawing.
		if(bgAlpha > 0)
			bgAlpha -= 2.0f * Time.deltaTime;
		else if(bgAlpha < 1)
			bgAlpha = 0;
		
		// Title and menu slides freeze while the confirm window is open and resume afterward.
		if(!showMessageWindow)
			gameNamePos = Mathf.SmoothDamp(gameNamePos, nextGameNamePos, ref gameNameVel, 0.3f);
		
		// Skips drawing while the title is within 5 units of its off-screen spot.
		if(gameNamePos > gameNameOutPos + 5)
			UnityEngine.GUI.DrawTexture(new Rect(gameNamePos, 25 * mul, gameNameTex.width, gameNameTex.height), gameNameTex);
		
		if(!showMessageWindow)
			menuComingPos = Mathf.SmoothDamp(menuComingPos, 0, ref menuComingVel, 0.3f);
		
		if(isLoading)
		{
			leftAlignBigText.alignment = TextAnchor.MiddleCenter;
			// The label rides with the title. The fraction (next - pos) / (next - inPos) is 1 when
			// the title is at gameNameInPos and 0 when it arrives, so the label rises by 100 times
			// mul to its final y.
			UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH / 2 - 100 * mul, SCREEN_HEIGHT - 60 * mul + ((nextGameNamePos - gameNamePos) / (nextGameNamePos - gameNameInPos)) * (100 * mul), 200 * mul, 40 * mul), "Loading...", leftAlignBigText);
			leftAlignBigText.alignment = TextAnchor.UpperLeft;
		}
		else
		if(showMessageWindow)
		{
			// The confirm window replaces the current screen, so screen buttons cannot be pressed
			// behind it. The loading label takes precedence over both.
			makeConfirmWindow(new Rect(SCREEN_WIDTH / 2 - 200 * mul, SCREEN_HEIGHT / 2 - 75 * mul, 400 * mul, 150 * mul));
		}
		else
		{
			var screen = curScreen;
			
			if(screen == CUR_SCREEN.MAIN_MENU)
				mainMenuGui();
			else
			if(screen == CUR_SCREEN.MODE_TYPE_SELECT)
				modeTypeSelectGui();
			else
			if(screen == CUR_SCREEN.ENTER_NAME)
				enterNameGui();
			else
			if(screen == CUR_SCREEN.INDIVISUAL_CONTROL)
				indivisualControlGui();
			else
			if(screen == CUR_SCREEN.SELECT_AVATAR)
				selectAvatarGui();
			else
			if(screen == CUR_SCREEN.SETTINGS)
				settingsGui();
			else
			if(screen == CUR_SCREEN.STATS)
				statsGui();
			else
			if(screen == CUR_SCREEN.ABOUT)
				aboutGui();
		}
	}
	
	public virtual void startButtonGlow ()
	{
		// GUI y runs downward while Input.mousePosition y runs upward, hence Screen.height minus
		// y.
		buttonGlowPos = new Vector2(Input.mousePosition.x,
		 Screen.height - Input.mousePosition.y);
		showButtonGlow = true;
		buttonGlowAlpha = 1.0f;
	}
	
	public virtual void mainMenuGui ()
	{
		// The background strip slides in with menuComingPos. The group below moves four times as
		// far, so the buttons arrive last, from further right.
		UnityEngine.GUI.DrawTexture(new Rect(menuComingPos, mainMenuButtonsBgPosY, SCREEN_WIDTH, 110 * mul), mainMenuButtonsBgTex);
		
		// Centers a 480-wide column: (SCREEN_WIDTH - 480 × mul) halved by the shift.
		UnityEngine.GUI.BeginGroup(new Rect(menuComingPos * 4 + ((SCREEN_WIDTH - 480 * mul) >> 1), 0, 480 * mul, SCREEN_HEIGHT));
		
		UnityEngine.GUI.DrawTexture(new Rect(0, mainMenuButtonsBgPosY, 480 * mul, 110 * mul), mmBtnsModesTex);
		// The buttons are invisible hit areas over the mode artwork drawn above. Alpha 0 hides
		// their default look, and alpha is restored before EndGroup.
		setGuiAlpha(0);
		
		// Four 110-square slots, 112 apart, at x = 10, 122, 234 and 346 times mul: eight-ball,
		// nine-ball, UK eight-ball and settings.
		if(UnityEngine.GUI.Button(new Rect(10 * mul, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			gameMode = GAME_MODE.EIGHT_BALL;
			curScreen = CUR_SCREEN.MODE_TYPE_SELECT;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(10 * mul + 112 * mul, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			gameMode = GAME_MODE.NINE_BALL;
			curScreen = CUR_SCREEN.MODE_TYPE_SELECT;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(10 * mul + 112 * mul * 2, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			gameMode = GAME_MODE.UK_EIGHT_BALL;
			curScreen = CUR_SCREEN.MODE_TYPE_SELECT;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(10 * mul + 112 * mul * 3, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			curScreen = CUR_SCREEN.SETTINGS;
			// Settings pushes the title off-screen to the left to make room.
			nextGameNamePos = gameNameOutPos;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		setGuiAlpha(1.0f);
		
		UnityEngine.GUI.EndGroup();
		
		// The factor |menuComingPos / SCREEN_WIDTH - 1| grows from 0 to 1 as the menu slides in,
		// so these three buttons slide from x = -45 to 10, 55 and 105 times mul.
		if(UnityEngine.GUI.Button(new Rect(-45 * mul + Mathf.Abs((menuComingPos / SCREEN_WIDTH) - 1) * (55 * mul), SCREEN_HEIGHT - 55 * mul, 45 * mul, 45 * mul), string.Empty, infoBtnStyle))
		{
			curScreen = CUR_SCREEN.ABOUT;
			// The shift binds looser than the minus, so this is (SCREEN_WIDTH - title width) / 2,
			// which centers the title.
			nextGameNamePos = SCREEN_WIDTH - gameNameTex.width >> 1;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(-45 * mul + Mathf.Abs((menuComingPos / SCREEN_WIDTH) - 1) * (100 * mul), SCREEN_HEIGHT - 55 * mul, 45 * mul, 45 * mul), string.Empty, gmgBtnStyle))
			Application.OpenURL("market://search?q=weltaria");
		
		if(UnityEngine.GUI.Button(new Rect(-45 * mul + Mathf.Abs((menuComingPos / SCREEN_WIDTH) - 1) * (150 * mul), SCREEN_HEIGHT - 58 * mul, 50 * mul, 50 * mul), string.Empty, statsBtnStyle))
		{
			curScreen = CUR_SCREEN.STATS;
			nextGameNamePos = SCREEN_WIDTH - gameNameTex.width >> 1;
			
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void modeTypeSelectGui ()
	{
		UnityEngine.GUI.DrawTexture(new Rect(0, mainMenuButtonsBgPosY, SCREEN_WIDTH, 110 * mul), mainMenuButtonsBgTex);
		
		// Centers a group as wide as the mode-type artwork. The two hidden buttons sit at its left
		// edge and at 170 times mul.
		UnityEngine.GUI.BeginGroup(new Rect(SCREEN_WIDTH - mmBtnsModeTypeTex.width >> 1, 0, mmBtnsModeTypeTex.width, SCREEN_HEIGHT));
		
		UnityEngine.GUI.DrawTexture(new Rect(0, mainMenuButtonsBgPosY, mmBtnsModeTypeTex.width, 110 * mul), mmBtnsModeTypeTex);
		setGuiAlpha(0);
		
		if(UnityEngine.GUI.Button(new Rect(0, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			startButtonGlow();
			
			modeType = MODE_TYPE.SINGLE_PLAYER;
			curScreen = CUR_SCREEN.ENTER_NAME;
			nextGameNamePos = gameNameOutPos;
			
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(170 * mul, mainMenuButtonsBgPosY, 110 * mul, 110 * mul), string.Empty))
		{
			startButtonGlow();
			
			modeType = MODE_TYPE.TWO_PLAYER;
			curScreen = CUR_SCREEN.ENTER_NAME;
			nextGameNamePos = gameNameOutPos;
			
			playButtonClickSound();
		}
	
		setGuiAlpha(1.0f);
		
		UnityEngine.GUI.EndGroup();
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			curScreen = CUR_SCREEN.MAIN_MENU;
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void enterNameGui ()
	{
		// Styles are shared statics, so each temporary alignment change is reset straight after
		// use.
		leftAlignBigText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 400 * mul >> 1, 10 * mul, 400 * mul, 40 * mul), "Game Options", leftAlignBigText);
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		
		leftAlignSmallText.alignment = TextAnchor.MiddleCenter;
		
		setGuiAlpha(0.7f);
		UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 400 * mul >> 1, 90 * mul, 400 * mul, 20 * mul), "Tap on the name or avatar to change it.", leftAlignSmallText);
		setGuiAlpha(1.0f);
		
		leftAlignSmallText.alignment = TextAnchor.UpperLeft;
		
		// The name field is a button styled as a text field. Tapping it opens the on-screen
		// keyboard prefilled with the current name and marks which player it edits.
		if(UnityEngine.GUI.Button(new Rect(20 * mul, 50 * mul, 180 * mul, 35 * mul), playerNames[0], textFieldStyle))
		{
			setPlayer1name = true;
			setPlayer2name = false;
			
			startButtonGlow();
			playButtonClickSound();
			
			keyboard = iPhoneKeyboard.Open(playerNames[0], iPhoneKeyboardType.Default,
					 false, false, false, false);
		}

		UnityEngine.GUI.DrawTexture(new Rect(25 * mul, 90 * mul, 66 * mul, 66 * mul), avatarTexArray[chosenAvatar[0]]);
		
		if(UnityEngine.GUI.Button(new Rect(25 * mul, 90 * mul, 66 * mul, 66 * mul), string.Empty, avatarSelectBtnStyle))
		{
			// Closing the keyboard before leaving stops it from editing names while the avatar
			// screen is open.
			if(keyboard != null)
				keyboard.active = false;
			
			avatarPlayerToChoose = 0;
			
			curScreen = CUR_SCREEN.SELECT_AVATAR;
			playButtonClickSound();
		}
		
		textFieldStyle.alignment = TextAnchor.MiddleRight;
		// In single-player the CPU tag appears only in this label. It is appended to the stored
		// name just before the level loads.
		if(UnityEngine.GUI.Button(new Rect(SCREEN_WIDTH - 200 * mul, 50 * mul, 180 * mul, 35 * mul), playerNames[1] + (modeType == MODE_TYPE.SINGLE_PLAYER ? " [ CPU ]" : string.Empty), textFieldStyle))
		{
			setPlayer1name = false;
			setPlayer2name = true;
			
			startButtonGlow();
			playButtonClickSound();
			
			keyboard = iPhoneKeyboard.Open(playerNames[1], iPhoneKeyboardType.Default, false, false, false, false);
		}
		textFieldStyle.alignment = TextAnchor.MiddleLeft;
		
		UnityEngine.GUI.DrawTexture(new Rect(SCREEN_WIDTH - 91 * mul, 90 * mul, 66 * mul, 66 * mul), avatarTexArray[chosenAvatar[1]]);
		
		if(UnityEngine.GUI.Button(new Rect(SCREEN_WIDTH - 91 * mul, 90 * mul, 66 * mul, 66 * mul), string.Empty, avatarSelectBtnStyle))
		{
			if(keyboard != null)
				keyboard.active = false;
			
			avatarPlayerToChoose = 1;
			
			curScreen = CUR_SCREEN.SELECT_AVATAR;
			playButtonClickSound();
		}
		
		// While typing, names over 8 characters are cut to their first 8, so "Christopher" becomes
		// "Christop". The text is copied into the player being edited every frame.
		if(keyboard != null && keyboard.active)
		{
			var str = string.Empty;
			
			if(keyboard.text.Length > 8)
			{
				for(i=0;i<8;i++)
					str += keyboard.text[i];
				
				keyboard.text = str;
			}
			
			if(setPlayer1name)
			{
				playerNames[0] = keyboard.text;
			}
			else
			if(setPlayer2name)
			{
				playerNames[1] = keyboard.text;
			}
		}
		
		UnityEngine.GUI.DrawTexture(new Rect(0, SCREEN_HEIGHT - 160 * mul, SCREEN_WIDTH, 110 * mul), mainMenuButtonsBgTex);
		
		leftAlignBigText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect((SCREEN_WIDTH - 400 * mul >> 1) - 5 * mul, SCREEN_HEIGHT - 150 * mul, 400 * mul, 40 * mul), "Racks:      1            3            5", leftAlignBigText);
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		
		// Three rack slots at x = half width plus -48, 10 and 68 times mul. Each slot is a hidden
		// button; unselected slots get a faint 0.12 highlight, and the selected one gets a full
		// highlight after the loop.
		for(i=0;i<3;i++)
		{
			setGuiAlpha(0);
			
			if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH >> 1) - 43 * mul + 58 * i * mul - 5 * mul, SCREEN_HEIGHT - 155 * mul, 50 * mul, 45 * mul), string.Empty))
				racksSelected = i;
			
			if(i != racksSelected)
			{
				setGuiAlpha(0.12f);
				UnityEngine.GUI.Box(new Rect((SCREEN_WIDTH >> 1) - 35 * mul + 58 * i * mul - 5 * mul, SCREEN_HEIGHT - 142 * mul, 34 * mul, 27 * mul), string.Empty, optionChosenStyle);
			}
			setGuiAlpha(1.0f);
		}
		UnityEngine.GUI.Box(new Rect((SCREEN_WIDTH >> 1) - 35 * mul + 58 * racksSelected * mul - 5 * mul, SCREEN_HEIGHT - 142 * mul, 34 * mul, 27 * mul), string.Empty, optionChosenStyle);
		
		// Skill level applies only against the CPU. Two-player mode shows a button to the
		// per-player controls screen instead.
		if(modeType == MODE_TYPE.SINGLE_PLAYER)
		{
			leftAlignBigText.alignment = TextAnchor.MiddleCenter;
			UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 400 * mul >> 1, SCREEN_HEIGHT - 106 * mul, 400 * mul, 40 * mul), "Skill Level:       Easy         Medium         Hard", leftAlignBigText);
			leftAlignBigText.alignment = TextAnchor.UpperLeft;
			
			for(i=0;i<3;i++)
			{
				setGuiAlpha(0);
				
				// Difficulty slots are 80 wide, at x = half width plus -68, 19 and 106 times mul.
				if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH >> 1) - 68 * mul + 87 * i * mul, SCREEN_HEIGHT - 107 * mul, 80 * mul, 45 * mul), string.Empty))
					aiDifficulty = i;
				
				if(i != aiDifficulty)
				{
					setGuiAlpha(0.12f);
					UnityEngine.GUI.Box(new Rect((SCREEN_WIDTH >> 1) - 68 * mul + 87 * i * mul, SCREEN_HEIGHT - 98 * mul, 80 * mul, 27 * mul), string.Empty, optionChosenStyle);
				}
				setGuiAlpha(1.0f);
			}
			
			UnityEngine.GUI.Box(new Rect((SCREEN_WIDTH >> 1) - 68 * mul + 87 * aiDifficulty * mul, SCREEN_HEIGHT - 98 * mul, 80 * mul, 27 * mul), string.Empty, optionChosenStyle);
		}
		else
		{
			if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH - 240 * mul) >> 1, SCREEN_HEIGHT - 110 * mul, 240 * mul, 45 * mul), "Choose Indivisual Controls", buttonStyle))
			{
				curScreen = CUR_SCREEN.INDIVISUAL_CONTROL;
				playButtonClickSound();
			}
		}
		
		// The blank-name check runs only after the keyboard has been opened and closed.
		// GUI.enabled false then greys out Start Game, and it is switched back on right after so
		// Back still works.
		if(keyboard != null && !keyboard.active)
		{
			if(playerNames[0].Trim() == string.Empty || playerNames[1].Trim() == string.Empty)
			{
				leftAlignText.alignment = TextAnchor.MiddleCenter;
				UnityEngine.GUI.color = new Color(1.0f,0.45f,0);
				UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH / 2 - 150 * mul, 110 * mul + 5 * mul, 300 * mul, 20 * mul), "Please enter the player names.", leftAlignText);
				UnityEngine.GUI.color = Color.white;
				leftAlignText.alignment = TextAnchor.UpperLeft;
				
				UnityEngine.GUI.enabled = false;
			}
		}
		
		if(UnityEngine.GUI.Button(new Rect(SCREEN_WIDTH - 170 * mul, SCREEN_HEIGHT - 55 * mul, 160 * mul, 45 * mul), "Start Game »", buttonStyle))
		{
			isLoading = true;
			// Centering the title drives the loading label's slide in OnGUI.
			nextGameNamePos = SCREEN_WIDTH - gameNameTex.width >> 1;
			
			startButtonGlow();
			playButtonClickSound();
			
			// Saved before the CPU tag is appended, so the stored name stays without it.
			savePlayersData();
			
			if(modeType == MODE_TYPE.SINGLE_PLAYER)
				playerNames[1] = playerNames[1] + " [ CPU ]";
			
			// The delay lets the glow, the click and the loading slide play before the scene
			// changes.
			Invoke("loadLevelAfterDelay", 0.7f);
		}
		
		UnityEngine.GUI.enabled = true;
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			startButtonGlow();
			curScreen = CUR_SCREEN.MODE_TYPE_SELECT;
			nextGameNamePos = gameNameInPos;
			playButtonClickSound();
		}
	}
	
	public virtual void indivisualControlGui ()
	{
		leftAlignBigText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 400 * mul >> 1, 10 * mul, 400 * mul, 40 * mul), "Choose Control for each Player", leftAlignBigText);
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		
		// A centered 480 by 300 group. The second player's column is the first one shifted right
		// by 320 times mul.
		UnityEngine.GUI.BeginGroup(new Rect(SCREEN_WIDTH - 480 * mul >> 1, SCREEN_HEIGHT - 270 * mul >> 1, 480 * mul, 300 * mul));
		
		UnityEngine.GUI.Label(new Rect(26 * mul, 25 * mul, 100 * mul, 20 * mul), playerNames[0], leftAlignText);
		
		if(UnityEngine.GUI.Button(new Rect(25 * mul, 50 * mul, 110 * mul, 130 * mul), string.Empty, tableSelectBtnStyle))
		{
			// Cycles 0, 1, 2, 0 and stores the choice at once, so it persists even if no game is
			// started.
			var nextMode = (int)controlMode[0];
			nextMode ++;
			
			if(nextMode > 2)
				nextMode = 0;
			
			controlMode[0] = (CONTROLS)nextMode;
			
			PlayerPrefs.SetInt("controlMode0",(int)controlMode[0]);
			playButtonClickSound();
		}
		UnityEngine.GUI.DrawTexture(new Rect(30 * mul, 55 * mul, 100 * mul, 100 * mul), controlsTexArray[(int)controlMode[0]]);
		
		leftAlignText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(29 * mul, 156 * mul, 100 * mul, 20 * mul), controlNames[(int)controlMode[0]], leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		if(UnityEngine.GUI.Button(new Rect(15 * mul, 185 * mul, 130 * mul, 45 * mul), handMode[0] + " Handed", buttonStyle))
		{
			// Toggles between the two hands. The enum value is stored as an int, and the enum name
			// becomes the button text.
			if(handMode[0] == HAND_MODE.Right)
				handMode[0] = HAND_MODE.Left;
			else
				handMode[0] = HAND_MODE.Right;
			
			PlayerPrefs.SetInt("handMode0", (int)handMode[0]);
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		leftAlignText.alignment = TextAnchor.UpperRight;
		UnityEngine.GUI.Label(new Rect(480 * mul - 26 * mul - 100 * mul, 25 * mul, 100 * mul, 20 * mul), playerNames[1], leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		if(UnityEngine.GUI.Button(new Rect(25 * mul + 320 * mul, 50 * mul, 110 * mul, 130 * mul), string.Empty, tableSelectBtnStyle))
		{
			var nextMode = (int)controlMode[1];
			nextMode ++;
			
			if(nextMode > 2)
				nextMode = 0;
			
			controlMode[1] = (CONTROLS)nextMode;
			
			PlayerPrefs.SetInt("controlMode1",(int)controlMode[1]);
			playButtonClickSound();
		}
		UnityEngine.GUI.DrawTexture(new Rect(30 * mul + 320 * mul, 55 * mul, 100 * mul, 100 * mul), controlsTexArray[(int)controlMode[1]]);
		
		leftAlignText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(29 * mul + 320 * mul, 156 * mul, 100 * mul, 20 * mul), controlNames[(int)controlMode[1]], leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		if(UnityEngine.GUI.Button(new Rect(15 * mul + 320 * mul, 185 * mul, 130 * mul, 45 * mul), handMode[1] + " Handed", buttonStyle))
		{
			if(handMode[1] == HAND_MODE.Right)
				handMode[1] = HAND_MODE.Left;
			else
				handMode[1] = HAND_MODE.Right;
			
			PlayerPrefs.SetInt("handMode1", (int)handMode[1]);
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		UnityEngine.GUI.EndGroup();
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			curScreen = CUR_SCREEN.ENTER_NAME;
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void selectAvatarGui ()
	{
		leftAlignBigText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 400 * mul >> 1, 15 * mul, 400 * mul, 40 * mul), "Choose Avatar [ " + playerNames[avatarPlayerToChoose] + " ]", leftAlignBigText);
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		
		UnityEngine.GUI.BeginGroup(new Rect(SCREEN_WIDTH - 480 * mul >> 1, SCREEN_HEIGHT - 300 * mul >> 1, 480 * mul, 300 * mul));
		
		var column = 0;
		var row = 0;
		for(i=0;i<10;i++)
		{
			// The other player's avatar is disabled and dimmed so both players cannot pick the
			// same one: choosing for player 0 greys chosenAvatar[1], and vice versa.
			if(i == chosenAvatar[avatarPlayerToChoose != 0 ? 0 : 1])
			{
				UnityEngine.GUI.enabled = false;
				setGuiAlpha(0.6f);
			}
			
			// Ten avatars in a 5 by 2 grid, 80 apart across and 100 down, starting at 47, 80 times
			// mul.
			UnityEngine.GUI.DrawTexture(new Rect(47 * mul + column * 80 * mul, 80 * mul + row * 100 * mul,
								 66 * mul, 66 * mul), avatarTexArray[i]);
			if(UnityEngine.GUI.Button(new Rect(47 * mul + column * 80 * mul, 80 * mul + row * 100 * mul,
								 66 * mul, 66 * mul), string.Empty, avatarSelectBtnStyle))
			{
				// The name follows the avatar only while it is still the old avatar's default
				// name. A player named "Emily" with avatar 2 who picks 4 becomes "Anna", but a
				// typed name stays.
				if(playerNames[avatarPlayerToChoose] == avatarNames[chosenAvatar[avatarPlayerToChoose]])
					playerNames[avatarPlayerToChoose] = avatarNames[i];
				
				chosenAvatar[avatarPlayerToChoose] = i;
				
				curScreen = CUR_SCREEN.ENTER_NAME;
				
				playButtonClickSound();
			}
			
			leftAlignText.alignment = TextAnchor.MiddleCenter;
			UnityEngine.GUI.Label(new Rect(47 * mul + column * 80 * mul - 17 * mul, 80 * mul + row * 100 * mul + 66 * mul, 100 * mul, 20 * mul), avatarNames[i], leftAlignText);
			leftAlignText.alignment = TextAnchor.UpperLeft;
			
			// Reset on every pass, since the disabled state and alpha apply only to the other
			// player's avatar.
			UnityEngine.GUI.enabled = true;
			
			setGuiAlpha(1.0f);
		
			column ++;
			
			if(column == 5)
			{
				row ++;
				column = 0;
			}
		}
		
		UnityEngine.GUI.EndGroup();
	}
	
	/// <summary>
	/// Clears the rack counters on ballScript so a new match starts from zero, then loads the game
	/// scene. It is run through Invoke from the Start Game button.
	/// </summary>
	public virtual void loadLevelAfterDelay ()
	{
		ballScript.racksPlayed = 0;
		ballScript.playersRackWonArray = new int[2];
		
		Application.LoadLevel("Level1");
	}
	
	public virtual void settingsGui ()
	{
		UnityEngine.GUI.BeginGroup(new Rect(SCREEN_WIDTH - 480 * mul >> 1, SCREEN_HEIGHT - 300 * mul >> 1, 480 * mul, 300 * mul));
		
		UnityEngine.GUI.Label(new Rect(26 * mul, 25 * mul, 100 * mul, 20 * mul), "Select Control:", leftAlignText);
		
		// Settings edits only player 0's control and hand. Player 1's are set on the per-player
		// controls screen.
		if(UnityEngine.GUI.Button(new Rect(25 * mul, 50 * mul, 110 * mul, 130 * mul), string.Empty, tableSelectBtnStyle))
		{
			var nextMode = (int)controlMode[0];
			nextMode ++;
			
			if(nextMode > 2)
				nextMode = 0;
			
			controlMode[0] = (CONTROLS)nextMode;
			
			PlayerPrefs.SetInt("controlMode0",(int)controlMode[0]);
			playButtonClickSound();
		}
		UnityEngine.GUI.DrawTexture(new Rect(30 * mul, 55 * mul, 100 * mul, 100 * mul), controlsTexArray[(int)controlMode[0]]);
		
		leftAlignText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(29 * mul, 156 * mul, 100 * mul, 20 * mul), controlNames[(int)controlMode[0]], leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		if(UnityEngine.GUI.Button(new Rect(15 * mul, 185 * mul, 130 * mul, 45 * mul), handMode[0] + " Handed", buttonStyle))
		{
			if(handMode[0] == HAND_MODE.Right)
				handMode[0] = HAND_MODE.Left;
			else
				handMode[0] = HAND_MODE.Right;
			
			PlayerPrefs.SetInt("handMode0", (int)handMode[0]);
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		UnityEngine.GUI.Label(new Rect(149 * mul, 25 * mul, 100 * mul, 30 * mul), "Select Table:", leftAlignText);
		
		if(UnityEngine.GUI.Button(new Rect(150 * mul, 50 * mul, 110 * mul, 130 * mul), string.Empty, tableSelectBtnStyle))
		{
			// Cycles 0 to 2, indexing tableSelectionTex and tableNames, and is stored immediately.
			selectedTable ++;
			
			if(selectedTable > 2)
				selectedTable = 0;
			
			PlayerPrefs.SetInt("selectedTable",selectedTable);
			playButtonClickSound();
		}
		UnityEngine.GUI.DrawTexture(new Rect(155 * mul, 55 * mul, 100 * mul, 100 * mul), tableSelectionTex[selectedTable]);
		
		leftAlignText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(154 * mul, 156 * mul, 100 * mul, 20 * mul), tableNames[selectedTable], leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		if(UnityEngine.GUI.Button(new Rect(270 * mul, 41 * mul, 190 * mul, 45 * mul),
		 "Sound FX:  " + (!soundEnabled ? "OFF" : "ON"), buttonStyle))
		{
			soundEnabled = !soundEnabled;
			
			PlayerPrefs.SetInt("soundEnabled",!soundEnabled ? 0 : 1);
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		// Music volume steps 0 to 4 and wraps, shown as quarters: 3 reads 75% and sets volume
		// 0.75. At 0 the label reads OFF and the volume is 0 while the source keeps playing.
		if(UnityEngine.GUI.Button(new Rect(270 * mul, 81 * mul, 190 * mul, 45 * mul),
		 "Music: " + (musicVol <= 0 ? "OFF" : musicVol * 25 + "%"), buttonStyle))
		{
			musicVol ++;
			
			if(musicVol > 4)
				musicVol = 0;
			
			float musicVolTemp = musicVol;
			startup.musicObj.GetComponent<AudioSource>().volume = (musicVolTemp / 4);
			
			PlayerPrefs.SetInt("musicVol",musicVol);
			
			if(musicVol > 0 && !startup.musicObj.GetComponent<AudioSource>().isPlaying)
				startup.musicObj.GetComponent<AudioSource>().Play();
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(270 * mul, 121 * mul, 190 * mul, 45 * mul),
		 "Room: " + (roomSelected == 0 ? "OFF" : "ON"), buttonStyle))
		{
			// Any nonzero value counts as on, and activateSelectedRoom switches the scene objects
			// at once.
			if(roomSelected == 0)
				roomSelected = 1;
			else
				roomSelected = 0;
			
			activateSelectedRoom();
			
			PlayerPrefs.SetInt("roomSelected",roomSelected);
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		if(UnityEngine.GUI.Button(new Rect(270 * mul, 161 * mul, 190 * mul, 45 * mul),
		 "Guide: " + (!guideEnabled ? "OFF" : "ON"), buttonStyle))
		{
			guideEnabled = !guideEnabled;
			
			PlayerPrefs.SetInt("guideEnabled",!guideEnabled ? 0 : 1);
			
			startButtonGlow();
			playButtonClickSound();
		}

		// Reset only opens the confirm window. The wipe happens in callbackResetGame if Yes is
		// pressed.
		if(UnityEngine.GUI.Button(new Rect(270 * mul, 201 * mul, 190 * mul, 45 * mul),
		 "Reset Game", buttonStyle))
		{
			messageConfirmTextString = "All your progress and settings will be reset.\nAre you sure you want to do this?\n(Requires Restart)";
			messageConfirmFunctionToCall = "callbackResetGame";
			showMessageWindow = true;
			
			startButtonGlow();
			playButtonClickSound();
		}
		
		UnityEngine.GUI.EndGroup();
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			curScreen = CUR_SCREEN.MAIN_MENU;
			nextGameNamePos = gameNameInPos;
			
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void statsGui ()
	{
		// A full-width band 180 tall, centered vertically at y = (SCREEN_HEIGHT - 180 × mul) / 2.
		UnityEngine.GUI.BeginGroup(new Rect(0, SCREEN_HEIGHT - 180 * mul >> 1, SCREEN_WIDTH, 180 * mul));
		
		UnityEngine.GUI.Box(new Rect(0, 0, SCREEN_WIDTH, 180 * mul), string.Empty, messageBoxStyle);
		
		leftAlignText.alignment = TextAnchor.MiddleRight;
		// Right-aligned labels in the left half and left-aligned values from the middle share the
		// same line breaks, so each value lines up with its label.
		UnityEngine.GUI.Label(new Rect(50 * mul, 0, SCREEN_WIDTH >> 1, 180 * mul),
		 "Total Time Played :\n\nTotal Games Played (Single Player) :\n\nTotal Games Won (Single Player) :\n\nTotal Balls Pocketed :", leftAlignText);
		
		leftAlignText.alignment = TextAnchor.MiddleLeft;
		// No recorded time shows "- -", since formatTime returns an empty string for 0.
		UnityEngine.GUI.Label(new Rect((SCREEN_WIDTH >> 1) + 60 * mul, 0, SCREEN_WIDTH >> 1, 180 * mul),
		 (totalTimePlayed <= 0 ? "- -" : formatTime(totalTimePlayed)) + "\n\n" +
		 totalGamesPlayed + "\n\n" + totalGamesWonSinglePlayer + "\n\n" + totalBallsPocketed, leftAlignText);
		
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		UnityEngine.GUI.EndGroup();
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			curScreen = CUR_SCREEN.MAIN_MENU;
			nextGameNamePos = gameNameInPos;
			
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void aboutGui ()
	{
		leftAlignBigText.alignment = TextAnchor.MiddleCenter;

		// Draws the text twice, black one unit down-right and then white, for a drop shadow. The
		// white color is restored for other screens.
		leftAlignBigText.normal.textColor = Color.black;
		UnityEngine.GUI.Label(new Rect(1 * mul, 1 * mul, SCREEN_WIDTH, SCREEN_HEIGHT), aboutTextString, leftAlignBigText);
		leftAlignBigText.normal.textColor = Color.white;
		UnityEngine.GUI.Label(new Rect(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), aboutTextString, leftAlignBigText);
		leftAlignBigText.alignment = TextAnchor.UpperLeft;
		
		// An invisible button over the link line of the about text, just below the center of the
		// screen.
		setGuiAlpha(0);
		
		if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH - (280 * mul)) >> 1, (SCREEN_HEIGHT >> 1) + (45 * mul), 280 * mul, 50 * mul), string.Empty))
			Application.OpenURL("http://www.weltaria.example/");
		
		setGuiAlpha(1.0f);
		
		// BUTTON_H was scaled by mul in Start, so these sizes match the Back button.
		if(UnityEngine.GUI.Button(new Rect(SCREEN_WIDTH - 190 * mul, backBtnRect.y, 180 * mul, BUTTON_H), "Rate this Game", buttonStyle))
			Application.OpenURL("market://details?id=com.weltaria.RealPool3D");
		
		// The two social buttons sit side by side and meet at the screen's center.
		if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH >> 1) - BUTTON_H, backBtnRect.y, BUTTON_H, BUTTON_H), string.Empty, facebookBtnStyle))
			Application.OpenURL("http://www.facebook.com/weltaria");
		
		if(UnityEngine.GUI.Button(new Rect((SCREEN_WIDTH >> 1), backBtnRect.y, BUTTON_H, BUTTON_H), string.Empty, twitterBtnStyle))
			Application.OpenURL("http://twitter.com/weltaria");
		
		if(UnityEngine.GUI.Button(backBtnRect, "« Back", buttonStyle))
		{
			curScreen = CUR_SCREEN.MAIN_MENU;
			nextGameNamePos = gameNameInPos;
			
			startButtonGlow();
			playButtonClickSound();
		}
	}
	
	public virtual void makeConfirmWindow (Rect rectVal)
	{
		// The box spans the full width at the window's y and height. Only the buttons use
		// rectVal.x.
		UnityEngine.GUI.Box(new Rect(0, rectVal.y, SCREEN_WIDTH, rectVal.height), string.Empty, messageBoxStyle);
		
		leftAlignText.alignment = TextAnchor.MiddleCenter;
		UnityEngine.GUI.Label(new Rect(SCREEN_WIDTH - 300 * mul >> 1, rectVal.y + 10 * mul, 300 * mul, 70 * mul), messageConfirmTextString, leftAlignText);
		leftAlignText.alignment = TextAnchor.UpperLeft;
		
		// Cancel closes the window without running the stored callback.
		if(UnityEngine.GUI.Button(new Rect(rectVal.x + 40 * mul, rectVal.y + 80 * mul, 160 * mul, 45 * mul), "Cancel", buttonStyle))
		{
			showMessageWindow = false;
			playButtonClickSound();
		}
		if(UnityEngine.GUI.Button(new Rect(rectVal.x + 200 * mul, rectVal.y + 80 * mul, 160 * mul, 45 * mul), "Yes", buttonStyle))
		{
			playButtonClickSound();
			// Runs the stored method name after a short delay. The callback itself closes the
			// window, so the window stays open until then.
			Invoke(messageConfirmFunctionToCall, 0.01f);
		}
	}
	
	public virtual void callbackResetGame()
	{
		// Wipes every PlayerPrefs key, then zeroes the in-memory statistics and writes them back
		// as 0. Other settings keep their current in-memory values until the game restarts, as the
		// prompt says.
		PlayerPrefs.DeleteAll();
		showMessageWindow = false;
		totalGamesWonSinglePlayer = 0;
		totalBallsPocketed = 0;
		totalTimePlayed = 0;
		totalGamesPlayed = 0;
		PlayerPrefs.SetInt("totalGamesWonSinglePlayer", 0);
		PlayerPrefs.SetInt("totalBallsPocketed", 0);
		PlayerPrefs.SetInt("totalTimePlayed", 0);
		PlayerPrefs.SetInt("totalGamesPlayed", 0);
	}
	
	public virtual void callbackRateGame()
	{
		// The key includes the version string, so the random prompt in Start stops for this
		// version only.
		PlayerPrefs.SetInt("userRated" + version, 1);
		Application.OpenURL("market://details?id=com.weltaria.RealPool3D");
		showMessageWindow = false;
	}
	
	public virtual void savePlayersData()
	{
		// Called when a game starts. It stores names and avatars under the per-player keys that
		// loadSavedData reads.
		PlayerPrefs.SetString("playerNames0", playerNames[0]);
		PlayerPrefs.SetString("playerNames1", playerNames[1]);
		
		PlayerPrefs.SetInt("chosenAvatar0", chosenAvatar[0]);
		PlayerPrefs.SetInt("chosenAvatar1", chosenAvatar[1]);
	}
	
	public virtual void loadSavedData ()
	{
		// Each read falls back to a default: names and avatars to the random picks Start made just
		// before, control and hand to enum value 0, sound, room and guide on, music 3 of 4, table
		// 0 and statistics 0.
		playerNames[0] = PlayerPrefs.GetString("playerNames0", playerNames[0]);
		playerNames[1] = PlayerPrefs.GetString("playerNames1", playerNames[1]);
		
		chosenAvatar[0] = PlayerPrefs.GetInt("chosenAvatar0", chosenAvatar[0]);
		chosenAvatar[1] = PlayerPrefs.GetInt("chosenAvatar1", chosenAvatar[1]);
		
		controlMode[0] = (CONTROLS)PlayerPrefs.GetInt("controlMode0", 0);
		controlMode[1] = (CONTROLS)PlayerPrefs.GetInt("controlMode1", 0);
		
		handMode[0] = (HAND_MODE)PlayerPrefs.GetInt("handMode0", 0);
		handMode[1] = (HAND_MODE)PlayerPrefs.GetInt("handMode1", 0);
		
		// Booleans are stored as ints, and any nonzero value reads as true.
		soundEnabled = PlayerPrefs.GetInt("soundEnabled", 1) == 0 ? false : true;
		musicVol = PlayerPrefs.GetInt("musicVol", 3);
		selectedTable = PlayerPrefs.GetInt("selectedTable", 0);
		roomSelected = PlayerPrefs.GetInt("roomSelected", 1);
		
		guideEnabled = PlayerPrefs.GetInt("guideEnabled", 1) == 0 ? false : true;

		totalGamesWonSinglePlayer = PlayerPrefs.GetInt("totalGamesWonSinglePlayer", 0);
		totalBallsPocketed = PlayerPrefs.GetInt("totalBallsPocketed", 0);
		totalTimePlayed = PlayerPrefs.GetInt("totalTimePlayed", 0);
		totalGamesPlayed = PlayerPrefs.GetInt("totalGamesPlayed", 0);
	}
	
	public virtual Coroutine BlendToMatrix (Matrix4x4 targetMatrix, float duration) {
        // Stops every coroutine on this component so two blends never run at once, then starts
        // ballScript.LerpFromTo from the main camera's current projection to targetMatrix over
        // duration seconds.
        StopAllCoroutines();
        return StartCoroutine(ballScript.LerpFromTo(Camera.main.projectionMatrix, targetMatrix, duration));
    }
	
	public static void activateSelectedRoom()
	{
		// Exactly one of the two room objects ends up active: 0 picks roomObj0, and any other
		// value picks roomObj1.
		if(roomSelected == 0)
		{
			startup.roomObj0.SetActive(true);
			startup.roomObj1.SetActive(false);
		}
		else
		{
			startup.roomObj1.SetActive(true);
			startup.roomObj0.SetActive(false);
		}
	}
	
	public virtual string formatTime (int curTime)
	{
		// Splits seconds into parts and omits zero parts. 3725 gives 1 h, 62 % 60 = 2 m and 5 s,
		// so "1h 2m 5s"; 60 gives "1m " and 0 gives an empty string.
		var hours = curTime / 3600;
		var minutes = curTime / 60 % 60;
		var seconds = curTime % 60;
		return (hours <= 0 ? string.Empty : hours + "h ") +
							 	  (minutes <= 0 ? string.Empty : minutes + "m ") +
							 	  (seconds <= 0 ? string.Empty : seconds + "s");
	}
	
	public virtual void playButtonClickSound ()
	{
		// PlayOneShot lets rapid clicks overlap rather than cut each other off. Nothing plays when
		// sound effects are off.
		if(soundEnabled)
			GetComponent<AudioSource>().PlayOneShot(buttonClickSound);
	}
}
