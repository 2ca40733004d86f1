/*
 * Plays background music and effects through a pool of PlaySound children of this object.
 * GetPlaySound returns a free pooled instance or clones the prefab; PlayBGM keeps one as
 * sound_BGM, and PlayFx takes one per clip. Mute and volume come from LocalDataManager, queried
 * with true for music and false for effects. Init starts an endless loop playing a random wave
 * effect after each wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SoundManager : MonoSingleton<SoundManager>
{
	public PlaySound PlaySoundPrefab;
	public AudioClip[] BGMSounds;
	public AudioClip[] EffectSounds;
	PlaySound sound_BGM;
	/// <summary>
	/// Only grows, so its size equals the most sounds ever in use at once.
	/// </summary>
	List<PlaySound> AudioPool = new List<PlaySound>();



	/// <summary>
	/// Returns the first entry whose IsUse is false; only when none is free is a new child cloned,
	/// pooled and returned.
	/// </summary>
	PlaySound GetPlaySound()
	{
		for ( int i = 0 ; i < AudioPool.Count ; i++ )
		{
			if ( AudioPool[i].IsUse == false )
			{
				return AudioPool[i];
			}
		}
		
		GameObject pGameObject = NGUITools.AddChild( gameObject, PlaySoundPrefab.gameObject );
		if ( null != pGameObject )
		{
			PlaySound pPlaySound = pGameObject.GetComponent<PlaySound>();
			AudioPool.Add( pPlaySound );
			return pPlaySound;
		}
		
		return null;
	}
	public override void Init()
	{
		base.Init();

		StartCoroutine(WaveSound());
	}
	IEnumerator WaveSound() // 웨이브 소리 주기적으로 나도록
	{
		while( true )
		{
			yield return MonoSingleton<TimeManager>.instance.Wait5Sec;
			PlayWave();
		}
	}

	public void CheckMute_BGM()
	{
		if ( null != sound_BGM )
		{
			sound_BGM.Mute( !LocalDataManager.instance.Sound_Get(true) );
		}
	}
	public void CheckVolume_BGM()
	{
		if ( null != sound_BGM )
		{
			sound_BGM.Audio.volume = LocalDataManager.instance.Sound_BGM_Volum_Get();
		}
	}
	public void ForceMute()
	{
		if ( null != sound_BGM )
		{
			sound_BGM.Mute( true );
		}
		for ( int i = 0 ; i < AudioPool.Count ; i++ )
		{
			// Skipping sound_BGM leaves the music untouched by effect muting.
			if ( AudioPool[i].IsUse == true && AudioPool[i] != sound_BGM )
			{
				AudioPool[i].Mute(true);
			}
		}
	}
	public void CheckMute_Effect()
	{
		for ( int i = 0 ; i < AudioPool.Count ; i++ )
		{
			if ( AudioPool[i].IsUse == true && AudioPool[i] != sound_BGM )
			{
				AudioPool[i].Mute( !LocalDataManager.instance.Sound_Get(false) );
			}
		}
	}
	public void PlayBGM()
	{
		// Later calls do nothing while sound_BGM is set; the first BGM clip plays looped.
		if ( null == sound_BGM )
		{
			sound_BGM = GetPlaySound();
			if ( null != sound_BGM )
			{
				sound_BGM.Play( BGMSounds[0], true );
				CheckMute_BGM();
				CheckVolume_BGM();
			}
		}
	}
	public void PlayFx( Sound_Fx _type )
	{
		// The enum value is the array index, so Sound_Fx order must match EffectSounds.
		PlaySfx( EffectSounds[(int)_type], false );
	}
	void PlaySfx( AudioClip _audioclip, bool _loop = false )
	{
		PlaySound pPlaySound = GetPlaySound();
		if ( null != pPlaySound )
		{
			pPlaySound.Play( _audioclip, _loop );
			pPlaySound.Mute( !LocalDataManager.instance.Sound_Get(false) );
		}
	}
	public void PlayMeow()
	{
		// Integer Random.Range excludes the upper bound, so (0, 3) yields 0, 1 or 2.
		switch( UnityEngine.Random.Range( 0, 3 ) )
		{
			case 0:
				PlayFx( Sound_Fx.meow1 );
				break;
			case 1:
				PlayFx( Sound_Fx.meow2 );
				break;
			case 2:
				PlayFx( Sound_Fx.meow3 );
				break;
		}
	}
	public void PlayBubble()
	{
		switch( UnityEngine.Random.Range( 0, 4 ) )
		{
			case 0:
				PlayFx( Sound_Fx.bubble1 );
				break;
			case 1:
				PlayFx( Sound_Fx.bubble2 );
				break;
			case 2:
				PlayFx( Sound_Fx.bubble3 );
				break;
			case 3:
				PlayFx( Sound_Fx.bubble4 );
				break;

		}
	}
	public void PlayWave()
	{
		switch( UnityEngine.Random.Range( 0, 5 ) )
		{
		case 0:
			PlayFx( Sound_Fx.wave1 );
			break;
		case 1:
			PlayFx( Sound_Fx.wave2 );
			break;
		case 2:
			PlayFx( Sound_Fx.wave3 );
			break;
		case 3:
			PlayFx( Sound_Fx.wave4 );
			break;
		case 4:
			PlayFx( Sound_Fx.wave5 );
			break;
		}
	}
}
