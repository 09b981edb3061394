/*
 * Runs a horizontal carousel of catcher objects that the player drags between, shown through three
 * slots: left, middle and right. Start replaces each prefab entry with an inactive instance, then
 * shows index 0 in the middle slot and index 1 on the right. Each unpaused frame, CheckTouch turns
 * the previous frame's horizontal mouse delta into a direction, and MoveCatcher slides the visible
 * catchers. When the middle catcher passes half the spacing, the slots shift by one and the newly
 * exposed slot is filled from the list. A press and release at the same x counts as a tap and
 * starts the GameManager effect on this object.
 */
using UnityEngine;

public class Arcade : CEffectEvent {
	GameObject   go_GameManager;
	public GameObject[]   go_CatcherList;
	/// <summary>
	/// Slots indexed by CATCHER_CONTAINER. A slot is null where no catcher exists beyond either end
	/// of go_CatcherList.
	/// </summary>
	private GameObject[]  go_SelectList = new GameObject[3];
	public float       f_Catcher_Distance;
	public float       f_Catcher_SelectSpeed;	
	public int         n_CatcherIndex;
	
	float   f_EnterPos_X;
	
	enum CATCHER_CONTAINER
	{
		LEFT = 0,
		MIDDLE,
		RIGHT
	};
	
	enum CATCHER_MOVE
	{
		LEFT = 0,
		RIGHT,
		STOP,
		MAX
	};
	
	CATCHER_MOVE e_CatcherMove;
	/// <summary>
	/// Index in go_CatcherList of the catcher shown in the middle slot.
	/// </summary>
	int n_SelectIndex;
	/// <summary>
	/// Mouse X delta from the previous frame. CheckTouch picks the direction from this value before
	/// reading the new one, so a drag takes effect one frame late.
	/// </summary>
	float Prev_PosX = 0;
	// Use this for initialization
	void Start () {
		go_GameManager = GameObject.FindGameObjectWithTag("GameManager");
		e_CatcherMove  = CATCHER_MOVE.STOP;
		
		Prev_PosX = 0;

		for(int i = 0; i < go_CatcherList.Length; i++)
		{
			// Later activation calls act on these instances, not on the prefabs. The code below
			// needs at least two entries.
			go_CatcherList[i] = (GameObject)Instantiate(go_CatcherList[i]);
			go_CatcherList[i].SetActiveRecursively(false);
		}
		
		// go_SelectList is newly allocated, so the middle slot is empty here. The left slot stays
		// null because index 0 has no neighbour before it.
		if(go_SelectList[(int)CATCHER_CONTAINER.MIDDLE] == null)
		{
			go_CatcherList[0].SetActiveRecursively(true);
			go_SelectList[(int)CATCHER_CONTAINER.MIDDLE]  = go_CatcherList[0];
			
			go_CatcherList[1].SetActiveRecursively(true);			
			go_SelectList[(int)CATCHER_CONTAINER.RIGHT]  = go_CatcherList[1];
			
			n_SelectIndex = 0;
		}
		
		SetCatcherPosition(Vector3.zero);
		
		OnEffectStartEvent();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( GameManager.IsPause() ) return;
		
		CheckTouch();
		MoveCatcher();	
	}
	
	void SetCatcherPosition(Vector3 v3_Position)
	{
		// Lays the slots out left, middle, right around the given x. For example, x 0 with
		// distance 5 gives -5, 0 and 5. A null slot is skipped, but the x still advances.
		v3_Position.x -= f_Catcher_Distance;
		foreach(GameObject goSelect in go_SelectList)
		{
			if(goSelect != null) goSelect.transform.position = v3_Position;
			v3_Position.x += f_Catcher_Distance;
		}	
	}
	
	void MoveCatcher()
	{
	
		// Stops when the drag points past either end of the list. STOP gives direction 0, which
		// passes this check and moves by 0.
		if(n_SelectIndex + getDirection() < 0 || n_SelectIndex + getDirection() >= go_CatcherList.Length)
		{
			return;
		}

		foreach(GameObject goSelect in go_SelectList)
		{
			Vector3 v3_Pos;
			if(goSelect == null) continue;
			
			v3_Pos = goSelect.transform.position;
			// Direction 1 (LEFT) moves every catcher toward negative x by a fixed amount per
			// frame.
			v3_Pos.x -= f_Catcher_SelectSpeed * getDirection();
 			goSelect.transform.position = v3_Pos;
		}
		
		switch( e_CatcherMove)
		{
			case CATCHER_MOVE.LEFT :
				// Once the middle catcher is more than half a spacing to the left, the left
				// catcher is hidden, the slots shift, and the right slot is refilled.
				if( go_SelectList[(int)CATCHER_CONTAINER.MIDDLE].transform.position.x < -f_Catcher_Distance*0.5f)
				{
					if(go_SelectList[(int)CATCHER_CONTAINER.LEFT] != null)
					{
						go_SelectList[(int)CATCHER_CONTAINER.LEFT].SetActiveRecursively(false);	
						go_SelectList[(int)CATCHER_CONTAINER.LEFT] = null;
					}
					
					SwitchCatcher();
					AddCatcher2Container();
				}
				break;
			case CATCHER_MOVE.RIGHT :
				if( go_SelectList[(int)CATCHER_CONTAINER.MIDDLE].transform.position.x > f_Catcher_Distance*0.5f)
				{	
					
					if(go_SelectList[(int)CATCHER_CONTAINER.RIGHT] != null)
					{	
						go_SelectList[(int)CATCHER_CONTAINER.RIGHT].SetActiveRecursively(false);
						go_SelectList[(int)CATCHER_CONTAINER.RIGHT] = null;
					}
					
					SwitchCatcher();
					AddCatcher2Container();					
				}
				break;
		}
	}
	
	void CheckTouch()
	{
	 	// The press x is kept to recognise a tap on release.
	 	if( Input.GetButtonDown("Fire1") )
	    {
	        f_EnterPos_X = Input.mousePosition.x;
	    }
	    if( Input.GetButton("Fire1") )
	    {
	        if( Prev_PosX < 0 ) 
	        {
		        e_CatcherMove = CATCHER_MOVE.LEFT;
	        }
	        else if( Prev_PosX > 0 )	
	        {
		        e_CatcherMove = CATCHER_MOVE.RIGHT;
	        }
	        else
	        {
		        e_CatcherMove = CATCHER_MOVE.STOP;
	        }
	        Prev_PosX = Input.GetAxis("Mouse X");
	    }
		if( Input.GetButtonUp("Fire1") ) 
		{
	    	// A release at exactly the press x counts as a tap.
	    	if( f_EnterPos_X == Input.mousePosition.x )
			{
					go_GameManager.GetComponent<GameManager>().StartEffect(this.gameObject);
			}
	    	// Cleared so the next press starts as STOP.
	    	Prev_PosX = 0;
		}
	}
	
	//좌표스위칭
	void SwitchCatcher()
	{
		int midindex = (int)CATCHER_CONTAINER.MIDDLE;
		
		// With LEFT (direction 1), the old middle moves to slot 0, the old right becomes the
		// middle, and n_SelectIndex rises by 1. Slot 2 still refers to the moved object until
		// AddCatcher2Container overwrites it.
		go_SelectList[ midindex - getDirection() ] = go_SelectList[midindex];
		go_SelectList[ midindex ]                  = go_SelectList[ midindex + getDirection() ];
		
		n_SelectIndex += getDirection();
	}
	
	/// <summary>
	/// Hides and clears the trailing slot, but only when a catcher exists two steps ahead in the
	/// current direction.
	/// </summary>
	void DeleteCatcher2Continer()
	{
		int direction = getDirection();
		int midindex  = (int)CATCHER_CONTAINER.MIDDLE;
		int n_tempindex = n_SelectIndex + 2*direction;
		
		if(n_tempindex < 0 || n_tempindex >= go_CatcherList.Length)
		{		
			return;
		}
		
		if(go_SelectList[midindex - direction] != null)
		{
			go_SelectList[ midindex - direction ].SetActiveRecursively(false);
			go_SelectList[ midindex - direction ]  = null;
		}
	}
	
	void AddCatcher2Container()
	{
		int direction = getDirection();
	
		// Set Position - Catcher_m_RIGHT(m_LEFT)
		int n_tempindex = n_SelectIndex+direction;
		// Past either end of the list the leading slot is left empty.
		if(n_tempindex >= go_CatcherList.Length || n_tempindex < 0 )
		{		
			go_SelectList[(int)CATCHER_CONTAINER.MIDDLE + direction] = null;
		}
		else
		{
			go_SelectList[(int)CATCHER_CONTAINER.MIDDLE + direction] = go_CatcherList[n_tempindex];		
			go_SelectList[(int)CATCHER_CONTAINER.MIDDLE + direction].SetActiveRecursively(true);		
		}
		
		// Realigns the slots around the middle catcher's current x rather than 0, so the slide
		// continues without a jump.
		SetCatcherPosition(go_SelectList[(int)CATCHER_CONTAINER.MIDDLE].transform.position);
	}
	
	int getDirection()
	{
		// A leftward drag gives +1, which moves the selection toward higher list indices.
		if(e_CatcherMove == CATCHER_MOVE.LEFT) return 1;
		else if( e_CatcherMove == CATCHER_MOVE.RIGHT) return -1;
			
		return 0;
	}
	
	int getCatcherIndex()
	{
		// Shifts n_CatcherIndex by the direction only when the index two steps ahead falls outside
		// the list. Otherwise it returns n_CatcherIndex unchanged.
		int n_tempindex = n_SelectIndex + 2*getDirection();
		
		if(n_tempindex < 0 || n_tempindex >= go_CatcherList.Length)
		{		
			return n_CatcherIndex + getDirection();
		}
		
		return n_CatcherIndex;
	}
	
	// 이펙트 시작
	void OnEffectStartEvent()
	{
	}
}
