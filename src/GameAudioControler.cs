/*
 * Plays the game's background music and sound effects through Unity AudioSources assigned in the
 * inspector. On Start it loads the tunnel clip from Resources and applies saved volumes from
 * PlayerPrefs: the background value goes to the music source, and one shared effects value goes to
 * the effect sources. Each Play method picks a clip, usually at random from its inspector array,
 * and plays it on the matching source. The Resources-based variants instead load their clip by
 * path on each call.
 */
using UnityEngine;

public class GameAudioControler : MonoBehaviour {
	public AudioSource BackGroundMusic;
	public AudioSource GlideAudio;
	public AudioSource JumpAudio;
	public AudioSource HitGoldAudio;
	public AudioSource HitPropAudio;
	public AudioSource DeadAudio;
	public AudioSource PublicAudio;
	public AudioSource AttackAudio;
	public AudioSource VectoryAudio;
	public AudioSource EnterTunnelAudio;
	
	public AudioClip[] BackGroundAudioClip;
	public AudioClip[] GlideAudioClip;
	public AudioClip[] JumpAudioClip;
	public AudioClip[] VectoryAudioClip;
	public AudioClip[] HitGoldAudioClip;
	public AudioClip[] HitPropAudioClip;
	public AudioClip[] GirlDeathAudioClip;
	public AudioClip[] RobotDeathAudioClip;
	public AudioClip[] CatDeathAudioClip;
	public AudioClip[] BoyDeathAudioClip;
	public AudioClip[] UncleDeathAudioClip;
	public AudioClip[] AttackAudioClip;
	public AudioClip OpenDoor;
	public AudioClip[] EnterTunnelAudioClip;


	void Start () {
		// The tunnel clip is loaded here rather than taken from EnterTunnelAudioClip, so
		// PlayEnterConnectSound relies on Start having run first.
		this.EnterTunnelAudio.clip = (AudioClip)Resources.Load("Audio/EnterTunnel",typeof(AudioClip));
		if(PlayerPrefs.HasKey(GlobalVariables.BGAudioVolume)){
			this.BackGroundMusic.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.BGAudioVolume)[0];
		}
		// EnterTunnelAudio is not in this list, so it keeps its inspector volume. Each line reads
		// element 0 of the stored float array.
		if(PlayerPrefs.HasKey(GlobalVariables.EffectAudioVolume)){
			this.GlideAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.JumpAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.HitGoldAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.HitPropAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.DeadAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.AttackAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.PublicAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
			this.VectoryAudio.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
		}
	}
	public void PlayGlideSound(float glideTime){
		// The integer overload of Random.Range excludes its upper bound, so the index falls in
		// 0..Length-1. An empty array makes the indexing throw. The glideTime argument is not
		// used.
		int tempindex = UnityEngine.Random.Range(0,this.GlideAudioClip.Length);
		// PlayOneShot lets repeated calls overlap on the same source instead of cutting each other
		// off.
		this.GlideAudio.audio.PlayOneShot(GlideAudioClip[tempindex]);
	}
	public void PlayJumpSound(){
		int tempindex = UnityEngine.Random.Range(0,this.JumpAudioClip.Length);
		this.JumpAudio.audio.PlayOneShot(JumpAudioClip[tempindex]);
	}
	public void PlayVectorySound(){
		int tempindex = UnityEngine.Random.Range(0,this.VectoryAudioClip.Length);
		this.VectoryAudio.audio.PlayOneShot(VectoryAudioClip[tempindex]);
	}
	public void PlayHitGoldSound(){
		// Unlike the other effects, this method replaces the source's clip and calls Play, so a
		// new coin hit restarts the sound rather than stacking on it.
		this.HitGoldAudio.audio.clip = this.HitGoldAudioClip[0];
		this.HitGoldAudio.audio.Play();
	}
	public void PlayHitPropSound(){
		int tempindex = UnityEngine.Random.Range(0,this.HitPropAudioClip.Length);
		this.HitPropAudio.audio.PlayOneShot(HitPropAudioClip[tempindex]);
	}
	public void PlayAttackSound(){
		int tempindex = UnityEngine.Random.Range(0,this.AttackAudioClip.Length);
		this.AttackAudio.audio.PlayOneShot(AttackAudioClip[tempindex]);
	}
	public void PlayDeathSound(CharacterTypes CharacterType){
		AudioClip[] deathClips;
		if(CharacterType == CharacterTypes.Boy){
			deathClips = BoyDeathAudioClip;
		}else if(CharacterType == CharacterTypes.Girl){
			deathClips = GirlDeathAudioClip;
		}else if(CharacterType == CharacterTypes.Cat){
			deathClips = CatDeathAudioClip;
		}else if(CharacterType == CharacterTypes.Robot){
			deathClips = RobotDeathAudioClip;
		}else{
			deathClips = UncleDeathAudioClip;
		}
		int tempindex = UnityEngine.Random.Range(0,deathClips.Length);
		this.DeadAudio.audio.PlayOneShot(deathClips[tempindex]);
	}
	public void PlayJumpSounds(){
		// The loop loads jump_1 through jump_9 on every call. Random.Range(0,9) then picks index
		// 0..8, so an index of 3 plays jump_4.
		AudioClip[] JumpAudioClips = new AudioClip[9];
		for(int i = 1; i <= 9; i++){
			JumpAudioClips[i-1] = (AudioClip)Resources.Load("Audio/jump_"+i.ToString(),typeof(AudioClip));
		}
		int tempindex = UnityEngine.Random.Range(0,9);
		this.JumpAudio.clip = JumpAudioClips[tempindex];
		this.JumpAudio.Play();
	}
	public void PlayHitGoldSounds(){
		this.HitGoldAudio.clip = (AudioClip)Resources.Load("Audio/eatcoin",typeof(AudioClip));
		this.HitGoldAudio.Play();
	}
	public void PlayAttackNurses(){
		this.AttackAudio.clip = (AudioClip)Resources.Load("Audio/attack1",typeof(AudioClip));
		this.AttackAudio.Play();
	}
	public void PlayEnterConnectSound(){
		this.EnterTunnelAudio.Play();
	}
	public void StopEnterConnectSound(){
		this.EnterTunnelAudio.Stop();
	}

}
