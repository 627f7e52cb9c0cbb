/*
 * A scene singleton that plays music on one AudioSource and sound effects on a growing set of
 * AudioSources. Pools holds idle sources and Spawns holds sources handed out to play. PlaySound
 * takes an idle source if one exists. Otherwise it sweeps Spawns for finished sources and moves
 * them back to Pools, and it adds a new AudioSource only when none has finished. The static
 * helpers all go through Instance, so they need Awake to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {
    public static SoundController Instance;

    [HideInInspector]
    public AudioSource BackgroundSound;
    [HideInInspector]
    public List<AudioSource> Pools;
    [HideInInspector]
    public List<AudioSource> Spawns;
    /// <summary>
    /// The clip is stored even when music is off, so the last requested track stays recorded.
    /// </summary>
    public static AudioClip CurrentBgClip;

    [Header("Background music")]
    public SoundInfor Menu;
    public SoundInfor GamePlay;

    [Header("Button sounds")]
    public SoundInfor Click;
    public SoundInfor Shooting;         
    public SoundInfor LaserShoot;       
    public SoundInfor PlayerDie;        
    public SoundInfor CoinEat;          
    public SoundInfor PowerUpSuper;     
    public SoundInfor LaserE6;          
    public SoundInfor EnemyShoot;       
    public SoundInfor EnemyHit;         
    public SoundInfor EnemyDie;         
    public SoundInfor Enemy6Explosive;   
    public SoundInfor Win;              
    public SoundInfor Lose;
    public SoundInfor LaserTrap;
    public SoundInfor Missiles;
    public SoundInfor Warning;
    public SoundInfor Buy;
    public SoundInfor ClaimCoin;          
    public SoundInfor ShieldHit;          
    public SoundInfor ShieldBounce;
    public SoundInfor Frozen;             
    public SoundInfor IceBreak;           
    public SoundInfor BossShoot;          
    public SoundInfor BossDie;            
    public SoundInfor Punch1;             
    public SoundInfor Punch2;             
    public SoundInfor ShieldHit2;         
    public SoundInfor SwordSpin;          
    public SoundInfor Shieldhit1;         
    public SoundInfor Pulllever;          
    public SoundInfor Spin;               
    public SoundInfor Reward;             
    public SoundInfor S5Explosive;        
    public SoundInfor Slash6S1;           
    public SoundInfor Slash6S2;           
    public SoundInfor LoadingDoor;        
    public SoundInfor Ready;              
    public SoundInfor ThunderStom;        
    public SoundInfor HamerSpin;          
    public SoundInfor LightingShoot;      
    public SoundInfor Sumon;              
    public SoundInfor BubblePop;          
    public SoundInfor PortalSpawn;        
    public SoundInfor PortalDie;          
    public SoundInfor EnemySpawn;


    public bool OnSound = true;
    public bool OnMusic = true;

    private void Awake() {
        Instance = this;
        BackgroundSound = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBg(AudioClip clip, float volume = 1.0f, bool loop = true) {
        CurrentBgClip = clip;
        // With music off nothing else changes, so the clip that was already playing keeps its
        // previous state.
        if (OnMusic == false) return;
        BackgroundSound.Stop();
        BackgroundSound.clip = clip;
        BackgroundSound.volume = volume;
        BackgroundSound.loop = loop;
        BackgroundSound.Play();
    }

    public static void PlayBackgroundSound(AudioClip clip, float volume = 1.0f, bool loop = true) {
        Instance.PlayBg(clip, volume, loop);
    }

    public static void PlayBackgroundSound(SoundInfor infor = null, bool loop = true) {
        // Calling with no argument only restores the volume to 1, which undoes StopBackgroundSound
        // without changing the clip.
        if (infor == null) {
            Instance.BackgroundSound.volume = 1.0f;
            return;
        }
        float actualVolume = Instance.OnMusic ? infor.Volume  : 0;
        Instance.PlayBg(infor.Clip, actualVolume, loop);
    }

    public static void StopBackgroundSound() {
        // This mutes the track instead of stopping it, so playback position keeps advancing while
        // silent.
        Instance.BackgroundSound.volume = 0;
    }

    public void PlaySound(AudioClip clip, float volume = 1.0f) {
        if (OnSound == false) return;
        // Taking index 0 and moving it to Spawns keeps each source in exactly one of the two
        // lists.
        if (Pools.Count > 0) {
            Pools[0].clip = clip;
            Pools[0].volume = volume;
            Pools[0].Play();
            Spawns.Add(Pools[0]);
            Pools.RemoveAt(0);

        } else {
            // The sweep removes finished sources in place and decrements kRealSource instead of
            // advancing i. For example, with three spawned sources where the first two have
            // finished, both move to Pools and only the third stays in Spawns.
            int kRealSource = Spawns.Count;
            bool playerSoundEffect = false;
            int i = 0;
            while (i < kRealSource) {
                if (Spawns[i].isPlaying == false) {
                    playerSoundEffect = true;
                    Pools.Add(Spawns[i]);
                    Spawns.RemoveAt(i);
                    --kRealSource;
                } else {
                    ++i;
                }
            }

            if (playerSoundEffect) {
                // The call goes back through PlaySound, which now finds Pools non-empty and uses
                // the first reclaimed source.
                PlaySoundEffect(clip, volume);
            } else {
                var soundSouce = gameObject.AddComponent<AudioSource>();
                soundSouce.clip = clip;
                soundSouce.volume = volume;
                soundSouce.Play();
                Spawns.Add(soundSouce);
            }
        }
    }

    public static void PlaySoundEffect(SoundInfor infor) {
        if (infor.Clip == null)
            return;
        Instance.PlaySound(infor.Clip, infor.Volume);
    }

    public static void PlaySoundEffect(AudioClip clip, float volume = 1.0f) {
        Instance.PlaySound(clip, volume);
    }

    public static void StopSoundEffect() {
        // c is taken before the loop and index 0 is used each time, because RemoveAt shifts the
        // list; every spawned source is stopped and returned to Pools.
        for (int i = 0, c = Instance.Spawns.Count; i < c; ++i) {
            Instance.Spawns[0].Stop();
            Instance.Pools.Add(Instance.Spawns[0]);
            Instance.Spawns.RemoveAt(0);
        }
    }

    public static void StopAll() {
        StopBackgroundSound();
        StopSoundEffect();
    }

    public void SoundButtonClick() {
        PlaySoundEffect(Click.Clip, Click.Volume);
    }

    IEnumerator SoundBtnClick() {
        SoundButtonClick();
        yield return null;
    }


}


/// <summary>
/// Pairs a clip with its volume. The Range attribute limits the Inspector slider to 0 through 1,
/// and the default of 1 means full volume.
/// </summary>
[System.Serializable]
public class SoundInfor {
    public AudioClip Clip;
    [Range(0, 1)]
    public float Volume = 1.0f;
}
