/*
 * Base for animations that are found and triggered by name: the static Play runs every SimpleAnim
 * under a GameObject, inactive ones included, whose animName matches exactly.
 */
using UnityEngine; 

public abstract class SimpleAnim : MonoBehaviour { 
	public string animName = "";  
	public float delay;  
	public float easeTime = 0.5f; 
	public bool endWithInActive = false; 
	public bool startWithActive = true;

	public static void Play(GameObject go, string animName) { 
		var anims = go.GetComponentsInChildren<SimpleAnim>(true);
		for (var i = 0; i < anims.Length; i++) { 
			var anim = anims[i];
			if (anim.animName.Equals(animName)) {
				anim.Play();
			} 
		} 
	} 
	public abstract void Play(); 

	/// <summary>
	/// Returns the largest delay plus easeTime under the object; delays 0.2 and 0 with easeTimes
	/// 0.5 and 0.6 give 0.7.
	/// </summary>
	internal static float CalAnimationTime(GameObject _anim) { 
		SimpleAnim[] anims = _anim.transform.GetComponentsInChildren<SimpleAnim>(true); 
		float l = 0;  
		for (int j = 0; j < anims.Length; j++) {  
			float _l = anims[j].delay + anims[j].easeTime; 
			if (_l > l) {  
				l = _l;  
			}  
		} 
		return l; 
	}

	public abstract void Stop();
}
