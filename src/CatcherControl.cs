/*
 * Runs the claw game as a static CATCHERSTATE machine that FixedCatcher advances once per frame
 * from Update, while OnGUI draws the coin, shuffle, direction and grab buttons that choose the
 * next state. A play goes from DISABLE through COIN to STANDBY. Held direction buttons then move
 * Position in x and z, and GET runs DOWN, WAIT, GET, GETMOTION, UP, ADDFORCE, BACK and PUT. REGIST
 * then hands the caught items to CatcherGet before the machine returns to DISABLE. byte_MoveState
 * is a bitmask of the visible direction buttons; it is rotated when the camera page changes and
 * edited by range triggers.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class CatcherControl : MonoBehaviour 
{
	/// <summary>
	/// The first four values must stay 0 to 3 in the order UP, RIGHT, DOWN, LEFT, because
	/// FixedCatcher adds the camera page to them and wraps the sum inside that range.
	/// </summary>
	public enum CATCHERSTATE
	{
		MOVE_UP, 
		MOVE_RIGHT,
		MOVE_DOWN,
		MOVE_LEFT,
		STOP,
		STANDBY,
		DOWN,
		WAIT,
		GET,
		GETMOTION,
		UP,
		ADDFORCE,
		BACK,
		PUT,
		REGIST,
		WAITFORRESTART,
		DISABLE,
		COIN,
		SHUFFLE,
		SHUFFLE_EFFECT,
		MAX,
	}

	/// <summary>
	/// Each value is a bit index into byte_MoveState. INIT (15) is instead the whole mask, with the
	/// four direction bits set and AUTO clear. OnTriggerExit relies on UP and DOWN, and on RIGHT
	/// and LEFT, differing only in bit 1.
	/// </summary>
	public enum MOVESTATE
	{
		UP,
		RIGHT,
		DOWN,
		LEFT,
		AUTO,
		INIT = 15
	}

	public GameObject[] Prefab;

	public  Rect GUIRect_START;
	public  GUIStyle Style_START;

	public  Rect GUIRect_UP;
	public  GUIStyle Style_UP;

	public  Rect GUIRect_DOWN;
	public  GUIStyle Style_DOWN;

	public  Rect GUIRect_LEFT;
	public  GUIStyle Style_LEFT;

	public  Rect GUIRect_RIGHT;
	public  GUIStyle Style_RIGHT;

	public  Rect GUIRect_GET;
	public  GUIStyle Style_GET;

	public Rect GUIRect_MSG;

	public Rect GUIRect_Shuffle;
	public GUIStyle Style_Shuffle;

	public SceneManager go_SceneManager;
	public SoundManager cSoundManager;
	public GameObject go_Claw;
	public GameObject go_CatcherBody;
	public float f_DownTime;
	/// <summary>
	/// DOWN also ends when this fires after f_DownTime seconds, even if nothing was touched. Repeat
	/// rearms it at the end of each play.
	/// </summary>
	private CTimer DownTimeer;
	public float f_MoveSpeed;

	public GameObject go_Lightline;

	public GameObject go_Particle;
	public ParticleEmitter shuffleeffect;


	/// <summary>
	/// Static, so getCatcherState can serve CameraControl without a reference; every CatcherControl
	/// shares it.
	/// </summary>
	private static CATCHERSTATE e_CatcherState;
	private static MOVESTATE e_MoveState;
	/// <summary>
	/// Bits 0 to 3 show the matching direction buttons. Bit 4 (AUTO) marks the automatic sequence,
	/// which hides all controls and stops page turning.
	/// </summary>
	private byte byte_MoveState;

	/// <summary>
	/// Start position of the claw. UP rises to its y, and BACK returns to it before the prize is
	/// dropped.
	/// </summary>
	private Vector3 LandingPoint;
	private Vector3 Position;

	private bool weakcraw = true;
	public float f_AnimationSpeed;
	/// <summary>
	/// Grab clip time saved so UP can resume it and PUT can play it backward from there. A value of
	/// 0 means play back from the clip's end.
	/// </summary>
	private float f_AnimationTime;

	private int NowPage;

	/// <summary>
	/// Shared by WAIT, ADDFORCE, PUT, WAITFORRESTART and SHUFFLE_EFFECT. Each transition sets the
	/// interval the next state waits for: 0.5 from DOWN, 1.5 from BACK (also used by
	/// WAITFORRESTART), and 4 for a shuffle.
	/// </summary>
	private CTimer Timer;
	private CameraControl cameraInstance;

	public GameObject ClawEffect1;
	public GameObject ClawEffect2;

	public GameObject[] ClawList;
	public GameObject[] ClawList2;

	private Texture2D[] StartBox;
	public Rect[] Rect_StartBox;

	private Texture2D MSG_NoMoney;

	/// <summary>
	/// Coin that flies into the start box during COIN and SHUFFLE.
	/// </summary>
	private CMoveEffect MoveCoin;
	public float Theta;
	public float FirstSpeed;
	public float TimeScale;

	private CTimer CoinTimer;

	public static CATCHERSTATE getCatcherState()
	{
		return e_CatcherState;
	}

	public static MOVESTATE getMoveState()
	{
		return e_MoveState;
	}

	/// <summary>
	/// Builds the button styles from GameManager textures and sets up the coin effect;
	/// Style_Shuffle is not assigned here.
	/// </summary>
	void Awake()
	{
		GameManager gamemanager = GameManager.getInstance ();
		MSG_NoMoney = gamemanager.getTexture ( TEXTURE.MSG_NOMONEY );

		Style_START.normal.background = gamemanager.getTexture( TEXTURE.TEX_START );
		Style_START.active.background = gamemanager.getTexture( TEXTURE.TEX_STARTDOWN );

		Style_UP.normal.background    = gamemanager.getTexture( TEXTURE.BTN_UP );
		Style_UP.active.background    = gamemanager.getTexture( TEXTURE.BTN_UPDOWN );
		
		Style_DOWN.normal.background  = gamemanager.getTexture( TEXTURE.BTN_DOWN );
		Style_DOWN.active.background  = gamemanager.getTexture( TEXTURE.BTN_DOWNDOWN );
		
		Style_LEFT.normal.background  = gamemanager.getTexture( TEXTURE.BTN_LEFT );
		Style_LEFT.active.background  = gamemanager.getTexture( TEXTURE.BTN_LEFTDOWN );
		
		Style_RIGHT.normal.background = gamemanager.getTexture( TEXTURE.BTN_RIGHT );
		Style_RIGHT.active.background = gamemanager.getTexture( TEXTURE.BTN_RIGHTDOWN );

		Style_GET.normal.background   = gamemanager.getTexture( TEXTURE.BTN_GET );
		Style_GET.active.background   = gamemanager.getTexture( TEXTURE.BTN_GETDOWN );


		StartBox = new Texture2D[2]{gamemanager.getTexture (TEXTURE.TEX_STARTBOX_I)
			,gamemanager.getTexture (TEXTURE.TEX_STARTBOX_II) };

		Timer = new CTimer (0.5f, true);
		CoinTimer = new CTimer (0.5f, true);
		MoveCoin = new CMoveEffect (new Vector2 (15, 15), 
		                gamemanager.getTexture ( TEXTURE.TEX_MONEY ) );
		MoveCoin.setFirstSpeed (FirstSpeed);
		MoveCoin.setTheta (Theta);
		MoveCoin.setTimeScale (TimeScale);

	}

	/// <summary>
	/// Resets to DISABLE with all four direction buttons on, makes the collider a trigger so only
	/// range entry and exit are reported, and records the current spot as LandingPoint.
	/// </summary>
	void Start () 
	{
		GameManager gamemanager = GameManager.getInstance ();
		Prefab = gamemanager.getItemList();

		e_MoveState = CatcherControl.MOVESTATE.INIT;
		byte_MoveState = (byte)CatcherControl.MOVESTATE.INIT;
		e_CatcherState = CATCHERSTATE.DISABLE;

		go_SceneManager = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		collider.isTrigger = true;
		Position = transform.position;
		LandingPoint = Position;
		go_Claw.animation["Take 001"].speed = f_AnimationSpeed;
		f_AnimationTime = 0;
		DownTimeer = new CTimer (f_DownTime, true);

		cameraInstance = Camera.mainCamera.GetComponent<CameraControl>();
		cSoundManager = gamemanager.getSoundManagerInstance();

		NowPage = TouchMove.getPage();
	}
			 
	void Update () 
	{
		// Reverse playback in PUT can run the clip time below zero; stopping here lets PUT see
		// isPlaying as false.
		if (go_Claw.animation ["Take 001"].time < 0)
		{
			go_Claw.animation.Stop();
		}

		if ( GameManager.IsPause() == true )
		{
			return;
		}

		// COIN and SHUFFLE only run the coin flight; the claw neither moves nor reacts to page
		// changes.
		if (e_CatcherState == CATCHERSTATE.COIN)
		{
			Coin();
			return;
		}


		if (e_CatcherState == CATCHERSTATE.SHUFFLE)
		{
			Shuffle();
			return;
		}

		// FixedCatcher reads the state that OnGUI set on the previous frame, so a held direction
		// button moves the claw one step per frame.
		FixedCatcher ();
		TouchEffect ();
		transform.position = Position;

		if (((byte_MoveState >> (int)MOVESTATE.AUTO) & 0x01) != 0) 
		{
			return;
		}

		// A page decrease (for example 1 to 0) calls TurnRight and an increase calls TurnLeft.
		// NowPage is then updated so each change rotates the mask once.
		if ( NowPage != TouchMove.getPage() )
		{
			if ( NowPage - TouchMove.getPage() > 0 )
			{
				TurnRight();
			}
			else
			if ( NowPage - TouchMove.getPage() < 0)
			{
				TurnLeft();
			}
			else
			{
				return;
			}
			NowPage = TouchMove.getPage();
		}
	}

	private void Shuffle()
	{
		// The coin counts as arrived once its fit-screen y reaches the front box's y. Until then
		// only MoveCoin.Update runs.
		if( CFitScreen.GetFitY(MoveCoin.getPosition ().y) >= CFitScreen.GetFitY( Rect_StartBox[1].y ) )
		{
			// 0.5 seconds after arrival the shuffle cost is charged, particles and
			// SceneManager.Shuffle start, and Timer gets 4 seconds for SHUFFLE_EFFECT.
			if( CoinTimer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.SHUFFLE_EFFECT;
				GameManager.Money -= GameManager.getInstance().getShuffleCoin();
				shuffleeffect.Emit(50);
				StartCoroutine( go_SceneManager.Shuffle() );
				Timer.setIntervalTime(4);
			}
			if( MoveCoin.isEnable() ) 
			{
				MoveCoin.Sleep();
				cSoundManager.PlaySE( SE.SE_BILLING );
			}
		}
		else
		{
			MoveCoin.Update();
		}
	}

	/// <summary>
	/// Same flight as Shuffle for one coin. On arrival plus 0.5 seconds it charges one coin, counts
	/// a play in Total, enters STANDBY and unpauses TouchMove.
	/// </summary>
	private void Coin()
	{
		if( CFitScreen.GetFitY(MoveCoin.getPosition ().y) >= CFitScreen.GetFitY( Rect_StartBox[1].y ) )
		{
			if( CoinTimer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.STANDBY;
				GameManager.Money--;
				GameManager.cPlayerInfo.Total++;
				TouchMove.UnPause();
			}
			if( MoveCoin.isEnable() ) 
			{
				MoveCoin.Sleep();
				cSoundManager.PlaySE( SE.SE_BILLING );
			}
		}
		else
		{
			MoveCoin.Update();
		}
	}

	/// <summary>
	/// Rotates the four direction bits up by one. LEFT's bit is saved and cleared so it cannot
	/// shift into AUTO, the mask is shifted left, and the saved bit goes into UP. Example: 0101
	/// (UP, DOWN) becomes 1010 (RIGHT, LEFT).
	/// </summary>
	private void TurnRight()
	{
		bool up = ((byte_MoveState >> (int) MOVESTATE.LEFT) & 0x01) == 0x01;
		UISwitch(MOVESTATE.LEFT, false);
		byte_MoveState = (byte)(byte_MoveState << 1);
		UISwitch(MOVESTATE.UP, up);
	}

	/// <summary>
	/// Inverse rotation: UP's bit is saved and cleared, the mask is shifted right, and the saved
	/// bit goes into LEFT. Example: 0011 (UP, RIGHT) becomes 1001 (UP, LEFT).
	/// </summary>
	private void TurnLeft()
	{
		bool up = ((byte_MoveState >> (int)MOVESTATE.UP)&0x01) == 0x01;
		UISwitch(MOVESTATE.UP, false);
		byte_MoveState = (byte)(byte_MoveState >> 1);
		UISwitch(MOVESTATE.LEFT, up);
	}

	void OnGUI()
	{
		if ( GameManager.IsPause() == true )
		{
			return;
		}

		if (e_CatcherState == CATCHERSTATE.SHUFFLE_EFFECT)
		{
			// SHUFFLE_EFFECT ends here after Timer's 4 seconds, restoring the 0.5-second interval
			// and returning to DISABLE.
			if (Timer.UpdateTime())
			{
				Timer.setIntervalTime(0.5f);
				e_CatcherState = CATCHERSTATE.DISABLE;
				TouchMove.UnPause();
			}
			return;
		}

		if (( ( byte_MoveState >> (int)MOVESTATE.AUTO ) & 0x01 ) != 0 )
		{
			return;
		}


		if (e_CatcherState == CATCHERSTATE.COIN ||
		    e_CatcherState == CATCHERSTATE.SHUFFLE)
		{
			GUI.enabled = false;
			// The coin is drawn between the back and front box textures, so it appears to drop
			// inside the box.
			GUI.DrawTexture( CFitScreen.GetFitScreen(Rect_StartBox[0], false), StartBox[0] );
			MoveCoin.Darw();
			GUI.DrawTexture( CFitScreen.GetFitScreen(Rect_StartBox[1], false), StartBox[1] );
			GUI.DrawTexture(CFitScreen.GetFitScreen(GUIRect_START, false), Style_START.normal.background );
			GUI.DrawTexture(CFitScreen.GetFitScreen(GUIRect_Shuffle, false), Style_Shuffle.normal.background);
		}
		else
		if (e_CatcherState == CATCHERSTATE.DISABLE )
		{
			Button_Requiremoney();
		}
		else
		{
			Button_Move ();
		}
	}

	private void Button_Shuffle()
	{
		// Money is only checked here; it is charged in Shuffle after three coins, spaced 40 apart
		// in y, have landed.
		if (GUI.Button (CFitScreen.GetFitScreen(GUIRect_Shuffle, false), string.Empty, Style_Shuffle)) 
		{
			if( GameManager.Money >= GameManager.getInstance().getShuffleCoin() )
			{
				e_CatcherState = CATCHERSTATE.SHUFFLE;
				MoveCoin.setNumber(3);
				MoveCoin.setDistance(new Vector2(0, -40));
				MoveCoin.Active();
				TouchMove.UnPause();
			}
		}
	}

	/// <summary>
	/// With money, shows the coin box, the start button and the shuffle button. With none, shows
	/// the no-money message plus a second texture at its own pixel size, offset 50 right and 100
	/// down from GUIRect_MSG.
	/// </summary>
	private void Button_Requiremoney()
	{
		if ( GameManager.Money > 0) 
		{
			for (int i = 0; i < StartBox.Length; i++) 
			{
				GUI.DrawTexture( CFitScreen.GetFitScreen(Rect_StartBox[i], false), StartBox[i] );
			}

			if( GUI.Button (CFitScreen.GetFitScreen(GUIRect_START, false), string.Empty, Style_START ) )
			{
				e_CatcherState = CATCHERSTATE.COIN;
				MoveCoin.setNumber(1);
				MoveCoin.setDistance(Vector2.zero);
				MoveCoin.Active();
				TouchMove.UnPause();
			}
			Button_Shuffle ();
		}
		else
		if ( GameManager.Money <= 0) 
		{
			GUI.DrawTexture( CFitScreen.GetFitScreen(GUIRect_MSG, false), MSG_NoMoney );

			GameManager.Temp_Rect = GUIRect_MSG;
			Texture2D tex_NoCoinNSG = GameManager.getInstance().getTexture( TEXTURE.TEX_NOMONEYMSG );
			GameManager.Temp_Rect.width = tex_NoCoinNSG.width;
			GameManager.Temp_Rect.height = tex_NoCoinNSG.height;
			GameManager.Temp_Rect.x += 50;
			GameManager.Temp_Rect.y += 100;
			GUI.DrawTexture( CFitScreen.GetFitScreen(GameManager.Temp_Rect, false), tex_NoCoinNSG);
		}
	}

	private void Button_Move()
	{
		// Only buttons whose bit is set are drawn. RepeatButton returns true on every frame it is
		// held, queueing one step per frame.
		if ( ((byte_MoveState >> (int)MOVESTATE.LEFT)&0x01) != 0 )
		{
			if( GUI.RepeatButton (CFitScreen.GetFitScreen(GUIRect_LEFT, false), string.Empty, Style_LEFT) )
			{
				e_CatcherState = CATCHERSTATE.MOVE_LEFT;
				e_MoveState = MOVESTATE.LEFT;
			}
		}

		if ( ((byte_MoveState >> (int)MOVESTATE.RIGHT)&0x01) != 0 )
		{
			
			if( GUI.RepeatButton (CFitScreen.GetFitScreen(GUIRect_RIGHT, false), string.Empty, Style_RIGHT) )
			{
				e_CatcherState = CATCHERSTATE.MOVE_RIGHT;
				e_MoveState = MOVESTATE.RIGHT;
			}

		}

		if ( ((byte_MoveState >> (int)MOVESTATE.UP)&0x01) != 0 )
		{
			if( GUI.RepeatButton (CFitScreen.GetFitScreen( GUIRect_UP, false), string.Empty, Style_UP) )
			{
				e_CatcherState = CATCHERSTATE.MOVE_UP;
				e_MoveState = MOVESTATE.UP;
			}
		}

		if ( ((byte_MoveState >> (int)MOVESTATE.DOWN)&0x01) != 0 )
		{
			if( GUI.RepeatButton (CFitScreen.GetFitScreen(GUIRect_DOWN, false), string.Empty, Style_DOWN) )
			{
				e_CatcherState = CATCHERSTATE.MOVE_DOWN;
				e_MoveState = MOVESTATE.DOWN;
			}
		}

		// GET starts the automatic sequence: the AUTO bit hides the controls, the camera zooms
		// toward the claw, and TouchMove stays paused until WAITFORRESTART.
		if ( GUI.Button (CFitScreen.GetFitScreen(GUIRect_GET, false), string.Empty, Style_GET ) )
		{
			UISwitch(MOVESTATE.AUTO, true);
			cameraInstance.CameraEffectStart(transform.position);
			e_CatcherState = CATCHERSTATE.DOWN;
			e_MoveState = MOVESTATE.AUTO;
			TouchMove.Pause();
		}
	}

	/// <summary>
	/// Runs every active frame. With any matching claw contact it highlights the body and plays the
	/// effects; otherwise it turns them off and restarts the effect clips in Mix mode.
	/// </summary>
	private void TouchEffect()
	{
		if (ClawColl2ObjTest(1) == true)
		{
			go_Particle.particleEmitter.emit = true;
			go_CatcherBody.SendMessage("OnEnableEffect");
			ClawEffect1.animation.Play();
			ClawEffect2.animation.Play();
		}
		else
		{
			go_Particle.particleEmitter.emit = false;
			go_CatcherBody.SendMessage("OnDisableEffect");
			ClawEffect1.animation.Stop();
			ClawEffect2.animation.Stop();
			ClawEffect1.animation.Play(AnimationPlayMode.Mix);
			ClawEffect2.animation.Play(AnimationPlayMode.Mix);
		}
	}

	private void FixedCatcher()
	{

		// Turns the pressed screen direction into a world direction by adding the camera page and
		// wrapping. MOVE_LEFT (3) on page 1 gives 4, which wraps to 0 (MOVE_UP); MOVE_UP on page
		// -1 gives -1, which wraps to 3 (MOVE_LEFT).
		if( e_CatcherState <= CATCHERSTATE.MOVE_LEFT )
		{
			int iPage = (int)e_CatcherState + TouchMove.getPage();
			if( iPage > 3 )
			{
				iPage = 0;
			}
			else
			if( iPage < 0 )
			{
				iPage = 3;
			}

			e_CatcherState = (CATCHERSTATE)iPage;
		}

		switch (e_CatcherState) 
		{
		case CATCHERSTATE.MOVE_UP:
			// f_MoveSpeed is the distance per 0.03 seconds: with a speed of 0.1 and a 0.015-second
			// frame, the claw moves 0.05. Dropping to STOP means movement continues only while the
			// button keeps re-setting the state.
			Position.z += ( f_MoveSpeed * Time.deltaTime ) / 0.03f; 
			e_CatcherState = CATCHERSTATE.STOP;
			break;

		case CATCHERSTATE.MOVE_RIGHT:
			Position.x += ( f_MoveSpeed * Time.deltaTime ) / 0.03f; 
			e_CatcherState = CATCHERSTATE.STOP;
			break;

		case CATCHERSTATE.MOVE_DOWN:
			Position.z -= ( f_MoveSpeed * Time.deltaTime ) / 0.03f; 
			e_CatcherState = CATCHERSTATE.STOP;
			break;

		case CATCHERSTATE.MOVE_LEFT:
			Position.x -= ( f_MoveSpeed * Time.deltaTime ) / 0.03f; 
			e_CatcherState = CATCHERSTATE.STOP;
			break;

		case CATCHERSTATE.STOP:
			e_CatcherState = CATCHERSTATE.STANDBY;
			break;

		case CATCHERSTATE.DOWN:
		
			// Ends on the first frame the claw body touches an item or DownTimeer fires; the claw
			// still moves down on that frame.
			if( go_Claw.GetComponent<ClawBodyTrigger>().IsCollision() == true || DownTimeer.UpdateTime() == true )
			{
				Timer.setIntervalTime(0.5f);
				e_CatcherState = CATCHERSTATE.WAIT;
			}
			go_Lightline.active = false;
			Position.y -= f_MoveSpeed * (Time.smoothDeltaTime / 0.03f); 
			break;
		
		case CATCHERSTATE.WAIT:
			if( Timer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.GET;
			}
			break;
		
		case CATCHERSTATE.GET:
			PlayAnimation(false);
			e_CatcherState = CATCHERSTATE.GETMOTION;
			break;
		
		case CATCHERSTATE.GETMOTION:
			// The grab ends when the clip finishes or two matching contacts are found. The time
			// reached is saved for UP and PUT.
			if( go_Claw.animation.isPlaying == false || ClawColl2ObjTest(2) == true)
			{
				if( go_Claw.animation.isPlaying == false)
				{
					f_AnimationTime = go_Claw.animation["Take 001"].length;
				}
				else
				{
					f_AnimationTime = go_Claw.animation["Take 001"].time;
				}
				go_Claw.animation.Stop();
				e_CatcherState = CATCHERSTATE.UP;
				cSoundManager.PlaySE( SE.SE_CCATCHERUP );
			}
			break;
		
		// On reaching LandingPoint.y, every ClawList2 claw pushes its item upward. While still
		// rising, two matching contacts hold the clip stopped, a clip that stopped otherwise
		// resumes from the saved time, and a playing clip has its time tracked.
		case CATCHERSTATE.UP:
			if ( CatcherUp() == true )
			{
				e_CatcherState = CATCHERSTATE.ADDFORCE;
				foreach(GameObject Arr in ClawList2)
				{
					Arr.GetComponent<ClawTrigger> ().AddForce();
				}

				if( weakcraw == true && ClawColl2ObjTest(1) == true )
				{
					go_Claw.animation["Take 001"].time = f_AnimationTime - 0.08f;
					go_Claw.animation.Play("Take 001");
				}
			}
			else
				if( ClawColl2ObjTest(2) == true )
			{
				go_Claw.animation.Stop();
			}
			else
				if( go_Claw.animation["Take 001"].enabled == false )
			{
				go_Claw.animation["Take 001"].time = f_AnimationTime;
				go_Claw.animation.Play();
			}
			else
			{
				f_AnimationTime = go_Claw.animation["Take 001"].time;
			}
			
			break;
		
		case CATCHERSTATE.ADDFORCE:
			if( Timer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.BACK;
			}
			break;
		
		case CATCHERSTATE.BACK:
			if( Move2LandingPoint() )
			{
				e_CatcherState = CATCHERSTATE.PUT;
				PlayAnimation(true);
				Timer.setIntervalTime(1.5f);
			}
			break;
		
		case CATCHERSTATE.PUT:
			// Because && short-circuits, Timer only accumulates after the reverse clip has
			// stopped, so the 1.5 seconds count from then.
			if( go_Claw.animation.isPlaying == false && Timer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.REGIST;
				CatcherGet.getInstance().ActiveRigst();
			}
			break;
		
		case CATCHERSTATE.REGIST:
			// Waits until CatcherGet has emptied its queue.
			if( CatcherGet.getInstance().isRegist() == false )
			{
				e_CatcherState = CATCHERSTATE.WAITFORRESTART;
				Timer.setAutoRepeat(true);
			}
			break;
		
		case CATCHERSTATE.WAITFORRESTART:
			// After another 1.5 seconds the machine returns to DISABLE with all direction buttons,
			// a rearmed DownTimeer and cleared claw contacts.
			if( Timer.UpdateTime() )
			{
				e_CatcherState = CATCHERSTATE.DISABLE;
				e_MoveState = CatcherControl.MOVESTATE.INIT;
				byte_MoveState = (byte)CatcherControl.MOVESTATE.INIT;
				TouchMove.UnPause();
				DownTimeer.Repeat(true);
				ResetClaw();
			}
			break;

		default:
			break;
		}
	}
	
	/// <summary>
	/// Forward playback starts 0.1 seconds into the clip. Backward playback starts at the saved
	/// time, or at the clip's end when the saved time is 0.
	/// </summary>
	private void PlayAnimation(bool b_Reverse)
	{
		if( b_Reverse )
		{
			go_Claw.animation["Take 001"].speed = -f_AnimationSpeed;
			if( f_AnimationTime == 0 )
			{
				go_Claw.animation["Take 001"].time = go_Claw.animation["Take 001"].length;
			}
			else
			{
				go_Claw.animation["Take 001"].time = f_AnimationTime;
			}
		}
		else
		{
			go_Claw.animation["Take 001"].speed = f_AnimationSpeed;
			go_Claw.animation["Take 001"].time = 0.1f;
		}

		go_Claw.animation.Play("Take 001");
	}

	/// <summary>
	/// Climbs at the same per-0.03-second rate and clamps to LandingPoint.y, returning true on the
	/// frame it arrives.
	/// </summary>
	private bool CatcherUp()
	{
		Position.y += f_MoveSpeed * Time.smoothDeltaTime / 0.03f;
			
		if ( Position.y > LandingPoint.y )
		{
			Position.y = LandingPoint.y;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Steps straight toward LandingPoint and reports arrival once within 0.03 units.
	/// </summary>
	private bool Move2LandingPoint()
	{
		Position += (LandingPoint - Position).normalized * f_MoveSpeed * Time.smoothDeltaTime / 0.03f;
		
		float fDis = Vector3.Distance (Position, LandingPoint);
				
		if ( fDis < 0.03f )
		{
			return true;
		}
		return false;	
	}
	
	private bool ClawColl2ObjTest(int Number)
	{			
		if (CheckClawColl2Obj (ClawList) + CheckClawColl2Obj (ClawList2) >= Number) 
		{
			return true;
		} 
		return false;	
	}
		
	/// <summary>
	/// Takes the first claw value as the reference, though leading claws that report nothing keep
	/// it empty until a claw reports an object. It then counts later claws that report that same
	/// object. Examples: X, X, X gives 2; nothing, X, X gives 1; X, Y, Y gives 0.
	/// </summary>
	private int CheckClawColl2Obj(GameObject[] go_List)
	{
		int Num = 0;
		
		GameObject go_Comapre = null;
		
		foreach (GameObject Arr in go_List) 
		{
			GameObject temp = Arr.GetComponent<ClawTrigger>().IsColl2Object();
			
			if (go_Comapre == null)
			{
				go_Comapre = temp;
			}
			else
			if(go_Comapre == temp)
			{
				Num ++;
			}	
		}
		
		return Num;
	}

	private void ResetClaw()
	{
		foreach(GameObject Arr in ClawList)
		{
			Arr.GetComponent<ClawTrigger>().Reste();
		}
		
		foreach(GameObject Arr in ClawList2)
		{
			Arr.GetComponent<ClawTrigger>().Reste();
		}
	}

	/// <summary>
	/// The mask is cast to byte, so a bit above 7, such as INIT's 1 &lt;&lt; 15, has no effect when
	/// set or cleared.
	/// </summary>
	private void UISwitch( MOVESTATE MoveState , bool b_On)
	{
		if (b_On == true) {
			byte_MoveState |= (byte)(1 << (int)MoveState);
		} else {
			byte_MoveState &= (byte)~(1 << (int)MoveState);
		}
	}

	/// <summary>
	/// Leaving a CatcherRange collider turns on the button opposite the last move. Values 0 and 1
	/// gain bit 1 (UP becomes DOWN, RIGHT becomes LEFT), and values 2 and 3 lose it (DOWN becomes
	/// UP, LEFT becomes RIGHT).
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "CatcherRange" )
		{
			byte opposite = (byte)e_MoveState;
			if((int)e_MoveState >> 1 == 0)
			{
				opposite |= 2;
			}
			else
			{
				opposite &= 253;
			}
			UISwitch((MOVESTATE)opposite, true);
		}
	}
	
	/// <summary>
	/// Entering a CatcherRange collider hides the button for the last move direction.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "CatcherRange" )
		{
			UISwitch (e_MoveState, false);
		}
	}

}
