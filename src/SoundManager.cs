/*
 * Plays all game audio through two AudioSources that Awake adds to this persistent object: sound
 * for button and effect clips, music for background tracks. Awake must run before any play call,
 * because the sources don't exist until then. Awake also applies the saved volume to the global
 * AudioListener.volume, while the VolumeSound setter only saves the value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unicorn
{
    public class SoundManager : ManualSingletonMonoDontDestroyOnLoad<SoundManager>
    {
        public AudioClip button;
        public AudioClip fairy;
        public AudioClip bgBoss;
        public List<AudioClip> listSoundBg;

        private const string KEY_VOLUME = "KEY_VOLUME";
        private AudioSource sound;
        private AudioSource music;

        public float VolumeSound
        {
            get { return PlayerPrefs.GetFloat(KEY_VOLUME, 1); }
            set { PlayerPrefs.SetFloat(KEY_VOLUME, value); }
        }

        public override void Awake()
        {
            base.Awake();
            sound = gameObject.AddComponent<AudioSource>();
            music = gameObject.AddComponent<AudioSource>();
            AudioListener.volume = VolumeSound;
        }

        public void PlaySound(AudioClip clip, bool oneShot, float volume = 1)
        {
            // One-shots overlap whatever sound is already playing. The other path replaces the
            // clip and leaves sound.volume changed, which then also scales later one-shots.
            if (oneShot)
            {
                sound.PlayOneShot(clip, volume);
            }
            else
            {
                sound.clip = clip;
                sound.volume = volume;
                sound.Play();
            }
        }

        public void PlayMusic(AudioClip clip, bool loop)
        {
            music.clip = clip;
            music.loop = loop;
            music.Play();
        }

        public void StopMusic()
        {
            music.Stop();
        }

        public void ToggleMute()
        {
            // Mutes only effects; music has its own toggle.
            sound.mute = !sound.mute;
        }

        public void ToggleMusic()
        {
            music.mute = !music.mute;
        }
    }
}
