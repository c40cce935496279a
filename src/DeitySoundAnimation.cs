/*
 * Exposes SoundBase.Play by index through the static _DSA instance set in Awake.
 */
using UnityEngine;

public class DeitySoundAnimation : SoundBase {

	public static DeitySoundAnimation _DSA;


	void Awake(){
		_DSA = this;
	}

	public void PlayAnimationSound(int no){
		Play (no);
	}
}
