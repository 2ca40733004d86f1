using UnityEngine;

/// <summary>
/// One pooled sound player of SoundManager. IsUse stays true from Play until a clip that does not
/// loop has ended, so a looping player is never handed out again.
/// </summary>
public class PlaySound : MonoBehaviour
{
	public AudioSource Audio;

	bool m_bPlay = false;

	public bool IsUse
	{
		get { return m_bPlay && ( Audio.loop || Audio.isPlaying ); }
	}

	public void Play( AudioClip _clip, bool _loop )
	{
		Audio.clip = _clip;
		Audio.loop = _loop;
		Audio.Play();

		m_bPlay = true;
	}

	public void Mute( bool _mute )
	{
		Audio.mute = _mute;
	}
}
