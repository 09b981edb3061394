/*
 * Plays music and sound effects on one persistent object with two AudioSources: a looping one for
 * music and one for one-shot effects. Both are chosen by index into AudioArray.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	private static SoundManager Instance;
	
	public AudioClip[]  AudioArray;
	
	private bool        bIsMute;
	private AudioSource BGMSource;
	private AudioSource SESource;

	private SE          NowBGMIndex;

	public static SoundManager getInstance()
	{
		return Instance;
	}

	public bool isSEMute()
	{
		return SESource.mute;
	}
	
	public bool isBGMMute()
	{
		return bIsMute;
	}
	
	public SE getBGMIndex()
	{
		return NowBGMIndex;
	}

	public AudioSource getBGM()
	{
		return BGMSource;
	}
	
	public void StopBGM()
	{
		BGMSource.Stop();
	}

	void Awake()
	{
		Instance  = this;
		bIsMute   = false;
		BGMSource = gameObject.audio;

		DontDestroyOnLoad(this);

		// SE.MAX matches no real clip, so the first SetBGM call always loads and plays.
		NowBGMIndex = SE.MAX;
	    BGMSource = gameObject.AddComponent<AudioSource>();
		BGMSource.loop = true;

		SESource = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySE( SE Index )
	{
		SESource.PlayOneShot(AudioArray[(int)Index]);
	}

	public void SwitchBGMMute()
	{
		bIsMute = !bIsMute;
		SetBGMMute( bIsMute );
		// PlayBGM does nothing while muted, so unmuting restarts the music if it had stopped.
		if( !BGMSource.isPlaying )
		{
			PlayBGM();
		}
	}
	public void SetBGMMute( bool bMute )
	{
		BGMSource.mute = bMute;
	}

	public void SwitchSEMute()
	{
		SESource.mute = !SESource.mute;
	}
	
	public void SetBGM(SE Index)
	{
		// Repeating the current track does not restart it.
		if( Index == NowBGMIndex ){return;}

		NowBGMIndex = Index ;

		BGMSource.clip = AudioArray[(int)Index];
		
		PlayBGM();
	}

	public void PlayBGM()
	{
		if( bIsMute )
		{
			return;
		}
		BGMSource.Play();
	}
}
