/*
 * Collects items that fall into its trigger and shows them one at a time. OnTriggerEnter hides
 * each item and queues it. When CatcherControl calls ActiveRigst, the game pauses and the item
 * lighting turns on. RegistItem then dequeues one item per request, starts its CEffect, records it
 * in GameManager and checks bingo lines. The effect sends OnEffectStartEvent, after which
 * releasing Fire1 ends it. OnEffectEndEvent destroys the item and then either requests the next
 * item or unpauses the game. Instance holds the last object to run Awake.
 */
using UnityEngine;
using System.Collections;

public class CatcherGet : CEffectEvent
{
	private static CatcherGet Instance;
	public GameObject GetFanEffect;
	private GetEffect GetTextEffect;
	GameObject Collider_Item;
	/// <summary>
	/// Set by OnEffectStartEvent; while true, releasing Fire1 dismisses the item on display.
	/// </summary>
	bool bCheckItem;
	public GameObject Particle;

	private SoundManager cSoundManager;

	Queue GetItemQueue;
	/// <summary>
	/// Request flag for RegistItem. ActiveRigst sets it, as does OnEffectEndEvent while items
	/// remain, and RegistItem clears it after showing one item.
	/// </summary>
	bool bReigstItem;
	private SceneManager scenemanager;

	public static CatcherGet getInstance()
	{
		return Instance;
	}

	void Awake()
	{
		Instance = this;
		GetItemQueue = new Queue();
		bReigstItem = false;
		GetTextEffect = GameManager.getInstance().getGetTextEffect();
	}
	
	void Start () 
	{
		scenemanager = GameObject.Find ("SceneManager").GetComponent<SceneManager> ();

		Reset ();
	}

	void Update () 
	{
		if( bCheckItem && Input.GetButtonUp("Fire1") )
		{
			bCheckItem = false;
			StartCoroutine( Collider_Item.GetComponent<CEffect>().EndEffect(gameObject) );
			GetTextEffect.OnDisableNewItemEffect();
			GetTextEffect.OnDisableBingoEffect();
			// The lighting, fan and rarity displays are turned off only after the last queued
			// item; otherwise they stay up for the next one.
			if( isRegist() == false )
			{
				LightManager.setLightMask(286331153);
				LightManager.CloseLightMask("Item");
				GetTextEffect.OnDisableEffect();

				GetFanEffect.SetActiveRecursively(false);
				GetTextEffect.OnDisableShowRarity();
			}
		}

		RegistItem();

		// In debug builds, pressing the a key runs the bingo check for indices 0 to 39.
		if (Debug.isDebugBuild && Input.GetKeyDown("a"))
		{
			for(int i = 0  ; i < 40 ; i++)
			{
				CheckBingo(i);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Collision") {
			return;
		}

		if(Collider_Item == other.transform.gameObject)
		{
			return;
		}

		// Collider_Item is non-null only while an item is on display, so items arriving then are
		// ignored. Otherwise the entrant is hidden, queued, and the field is cleared again at
		// once.
		if(Collider_Item == null ) 
		{
			Collider_Item = other.transform.gameObject;
			Collider_Item.SetActiveRecursively (false);
			GetItemQueue.Enqueue (Collider_Item);
			Collider_Item = null;
		}
	}

	public void ClearGetItemQueue()
	{
		GetItemQueue.Clear ();
	}

	public void Reset()
	{
		cSoundManager = GameManager.getInstance().getSoundManagerInstance();
		Collider_Item = null;
	}

	void OnEffectStartEvent()
	{
		bCheckItem = true;
	}

	void OnEffectEndEvent()
	{
		// Particle is parented back to this object and hidden before the item goes to DestroyItem.
		Particle.transform.parent = transform;
		Particle.SetActiveRecursively (false);
		
		scenemanager.DestroyItem (Collider_Item);
		Collider_Item = null;

		if (isRegist () == true) 
		{
			bReigstItem = true;
		} 
		else
		{
			GameManager.UnPause();
		}
	}

	void OnDisable()
	{
		GetTextEffect.OnDisableEffect();
		GetTextEffect.OnDisableNewItemEffect();
		GetTextEffect.OnDisableBingoEffect();
		GetTextEffect.OnDisableShowRarity();
	}

	public bool isRegist()
	{
		if (GetItemQueue.Count != 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Called by CatcherControl in PUT. With an empty queue only the failure sound plays, and
	/// REGIST ends on its next check.
	/// </summary>
	public void ActiveRigst()
	{
		if (isRegist ()) 
		{
			bReigstItem = true;
			GameManager.Pause ();
			GetTextEffect.OnEnableEffect ();
			GetFanEffect.SetActiveRecursively (true);

			LightManager.setLightMask(0);
			LightManager.OpenLightMask("Item");
			Particle.SetActiveRecursively(true);
		} 
		else
		{
			SoundManager.getInstance().PlaySE(SE.SE_FAILED);
		}
	}
		
	/// <summary>
	/// Runs every frame but acts only on request. Dequeue needs a non-empty queue, which both
	/// places that set the flag check through isRegist.
	/// </summary>
	private void RegistItem()
	{	
		if (bReigstItem == false) {
			return;
		}
		
		Collider_Item = (GameObject)GetItemQueue.Dequeue ();
		Collider_Item.SetActiveRecursively (true);
		StartCoroutine( Collider_Item.GetComponent<CEffect>().StartEffect(gameObject) );
		Particle.transform.position = Collider_Item.transform.position;
		Particle.transform.parent = Collider_Item.transform;
		int index = (int)Collider_Item.GetComponent<Item>().getItem();
		// A count of 0 before AddItemNumber means the player has not had this item before, so the
		// new-item effect is shown.
		if( GameManager.getInstance().GetItemNumber(index) == 0 )
		{
			GetTextEffect.OnEnableNewItemEffect();
		}

		GetTextEffect.OnEnableShowRarity(GameManager.getInstance().getRarity((ITEM)index));

		GameManager.getInstance().AddItemNumber(index);
		GameManager.cPlayerInfo.TotalGet++;
		GameManager.getInstance().UpdateItemIndex( index );

		cSoundManager.PlaySE(SE.SE_GET);
		bReigstItem = false;
		GameManager.getInstance().SavePlayerInfo();
		if( CheckBingo (index) == true)
		{
			GetTextEffect.OnEnableBingoEffect();
		}
	}

	/// <summary>
	/// Treats each 9 items as a 3 by 3 page with 5 bingo slots. Slots page*5 to page*5+3 are the
	/// top row (0,1,2), left column (0,3,6), bottom row (6,7,8) and right column (2,5,8), and
	/// page*5+4 is the center item. Returns true only when a slot unlocks for the first time.
	/// </summary>
	private bool CheckBingo( int index ) 
	{
		bool bnew = false;

		short iCount = 0;

		GameManager gamemanager = GameManager.getInstance();

		int page_index = index / 9;
		// Getting a center item, such as index 22 on page 2, unlocks slot 14 if it is still locked
		// and returns at once, skipping the line checks.
		if ((index % 9) == 4)
		{
			if( gamemanager.isUnLockBingo(page_index * 5 + 4) == false )
			{
				gamemanager.UnLockBingo( page_index * 5 + 4 );
				return true;
			}
		}

		index = page_index * 9;
		//(0,1,2)
		if (gamemanager.GetItemNumber (index + 0) != 0) 
		{
			if (gamemanager.GetItemNumber (index + 1) != 0)
			{
				if (gamemanager.GetItemNumber (index + 2) != 0)
				{
					iCount ++;
					if( gamemanager.isUnLockBingo(page_index * 5) == false )
					{
						gamemanager.UnLockBingo( page_index * 5 );
						bnew = true;
					}
				}
			}
		}
		
		//(0,3,6)

		if (gamemanager.GetItemNumber (index + 0) != 0) 
		{
			if (gamemanager.GetItemNumber (index + 3) != 0)
			{
				if (gamemanager.GetItemNumber (index + 6) != 0)
				{
					iCount ++;
				if( gamemanager.isUnLockBingo(page_index * 5 + 1) == false )
					{
						gamemanager.UnLockBingo( page_index * 5 + 1 );
						bnew = true;
					}
				}
			}
		}
		
		//(8,7,6)
		index += 8;
		
		if (gamemanager.GetItemNumber (index + 0) != 0) 
		{
			if (gamemanager.GetItemNumber (index - 1) != 0)
			{
				if (gamemanager.GetItemNumber (index - 2) != 0)
				{
					iCount ++;
					if( gamemanager.isUnLockBingo(page_index * 5 + 2) == false )
					{
						gamemanager.UnLockBingo( page_index * 5 + 2 );
						bnew = true;
					}
				}
			}
		}
		
		//(8,5,2)
		if (gamemanager.GetItemNumber (index + 0) != 0) 
		{
			if (gamemanager.GetItemNumber (index - 3) != 0)
			{
				if (gamemanager.GetItemNumber (index - 6) != 0)
				{
					iCount ++;
					if( gamemanager.isUnLockBingo(page_index * 5 + 3) == false )
					{
						gamemanager.UnLockBingo( page_index * 5 + 3);
						bnew = true;
					}
				}
			}
		}

		// When all four lines are owned, whether newly or earlier, the page's item lock opens.
		if (iCount == 4) 
		{
			GameManager.getInstance ().UnLockItemLock(page_index);
		}

		return bnew;
	}
			
}
